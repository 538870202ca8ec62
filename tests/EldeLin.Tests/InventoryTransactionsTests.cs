using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Nodes;
using Bunit;
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Inventory;
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases;
using EldeLin.Blazor.Shared.Shared;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;

namespace EldeLin.Tests;

/// <summary>
/// Inventory stock and asset transactions: adjustments, transfers and the asset documents, signed in
/// as the stand-in's user.
/// </summary>
public class InventoryTransactionsTests : IClassFixture<StandInHost>
{
    private readonly StandInHost host;

    public InventoryTransactionsTests(StandInHost host) => this.host = host;

    private Task<BunitContext> SignedIn() => Task.FromResult(host.SignedIn());

    private static IRenderedComponent<Error> Screen<TScreen>(BunitContext context, Action<ComponentParameterCollectionBuilder<TScreen>> parameters = null) where TScreen : IComponent =>
        context.Render<Error>(p => p.AddChildContent<TScreen>(parameters ?? (_ => { })));

    [Fact]
    public async Task An_adjustment_with_a_product_line_is_saved_and_stored()
    {
        using var context = await SignedIn();
        var page = Screen<AdjustmentDetailsNew>(context);
        page.WaitForAssertion(() => Assert.NotEmpty(page.FindAll("button#Grid-14-IIA_add")), TimeSpan.FromSeconds(15));

        // The page finishes loading its lookups before the grid's toolbar settles.
        page.WaitForAssertion(() => Assert.Contains("Stock count difference", page.Markup), TimeSpan.FromSeconds(10));
        page.Act("button#Grid-14-IIA_add", b => b.Click());
        page.Act("#ProductCode_1", i => i.Change("CUP-50"));
        page.Act("#ProductCode_1", i => i.Blur());
        // The line takes the product's name (in the culture's language: "Paper Cups (50)").
        page.WaitForAssertion(() => Assert.Contains("(50)", page.Markup), TimeSpan.FromSeconds(10));
        page.Act("#Qty_1", i => i.Change("45"));
        await page.ActAsync(() => page.FindAll("button").First(b => b.TextContent.Trim() == "Save"), b => b.ClickAsync(new MouseEventArgs()));

        var navigation = context.Services.GetRequiredService<NavigationManager>();
        page.WaitForAssertion(() => Assert.Matches(@"/Adjustments/\d+", navigation.Uri), TimeSpan.FromSeconds(10));
        string stored = await host.CreateClient().GetStringAsync("api/Grn/Header/" + navigation.Uri.Split('/').Last());
        var header = JsonNode.Parse(stored)!;
        Assert.Equal(14, (int)header["documentTypeId"]!);
        var line = header["stockDetails"]!.AsArray().Single()!;
        Assert.Equal("CUP-50", (string)line["productCode"]!);
        Assert.Equal(45, (double)line["qty"]!);
        }

    [Fact]
    public async Task A_transfer_sent_to_another_location_is_stored_with_its_line()
    {
        using var context = await SignedIn();
        var page = Screen<GrnDetailsTransferSend>(context);
        page.WaitForAssertion(() => Assert.Equal(2, page.FindAll("input.e-dropdownlist").Count), TimeSpan.FromSeconds(15));

        // From stays at the user's default location (Main Warehouse); To is chosen.
        page.Act(() => page.FindAll("input.e-dropdownlist")[1], i => i.Click());
        page.Act(() => page.FindAll("li.e-list-item").First(li => li.TextContent.Contains("City Shop")), li => li.MouseDown());
        page.Act("button#Grid-11-IIT_add", b => b.Click());
        page.Act("#ProductCode_1", i => i.Change("CUP-50"));
        page.Act("#ProductCode_1", i => i.Blur());
        page.WaitForAssertion(() => Assert.Contains("(50)", page.Markup), TimeSpan.FromSeconds(10));
        page.Act("#Qty_1", i => i.Change("5"));
        page.Act(() => page.FindAll("button").First(b => b.TextContent.Trim() == "Save"), b => b.Click());

        var navigation = context.Services.GetRequiredService<NavigationManager>();
        page.WaitForAssertion(() => Assert.Matches(@"/TransfersSend/\d+", navigation.Uri), TimeSpan.FromSeconds(10));
        var transfer = JsonNode.Parse(await host.CreateClient().GetStringAsync("api/Transfer/" + navigation.Uri.Split('/').Last()))!;
        Assert.Equal(1, (int)transfer["sourceId"]!);
        Assert.Equal(2, (int)transfer["destinationId"]!);
        var line = transfer["stockDetails"]!.AsArray().Single()!;
        Assert.Equal("CUP-50", (string)line["productCode"]!);
        Assert.Equal(5, (double)line["qty"]!);
        }

    [Fact]
    public async Task A_stored_asset_transfer_is_listed_on_the_asset_transfers_screen()
    {
        var saved = await host.CreateClient().PostAsJsonAsync("api/AssetGrn/V2", new
        {
            ReferenceNumber = "ATR-0007", DocumentTypeId = (byte)EldeLin.Application.Shared.Helpers.DocumentTypes.TransfersAssets,
            DocumentStatusId = 1, TargetLocationId = 1, DocumentDate = DateTime.Today, ItemCounts = 1,
        });
        saved.EnsureSuccessStatusCode();
        using var context = await SignedIn();

        var list = Screen<AssetsTransfers>(context);

        list.WaitForAssertion(() => Assert.Contains("ATR-0007", list.Markup), TimeSpan.FromSeconds(15));
    }
}
