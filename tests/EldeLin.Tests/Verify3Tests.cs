using System.Net.Http.Json;
using System.Text.Json.Nodes;
using Bunit;
using EldeLin.Blazor.Shared.Inventory_Pages;
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases;
using EldeLin.Blazor.Shared.Shared;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;

namespace EldeLin.Tests;

/// <summary>A transfer made on /NewAddNew from a delivery order's reference, signed in as the stand-in's user.</summary>
public class Verify3Tests : IClassFixture<StandInHost>
{
    private static readonly TimeSpan Wait = TimeSpan.FromSeconds(15);
    private readonly StandInHost host;

    public Verify3Tests(StandInHost host) => this.host = host;

    [Fact]
    public async Task A_transfer_made_from_a_delivery_order_opens_on_the_transfer_page_between_its_locations()
    {
        var unit = new { Id = 10, UnitOfMeasure = new { Id = 3, UnitRatio = 1, UnitTypeId = 1 } };
        var reply = await host.CreateClient().PostAsJsonAsync("api/PurchaseOrder/CreatDocumentHeaderWithDetails", new
        {
            DocumentTypeId = 34, SourceType = 1, SupplierId = 2, TargetLocationId = 3, CurrencyId = 1, DocumentDate = DateTime.Today,
            DocumentDetails = new[] { new { ProductId = 1, ProductCode = "RICE-5", ProductName = "Basmati Rice 5kg", Qty = 3, UnitOfMeasuresId = 3, Products = new { Id = 1, ProductUnits = new[] { unit } } } },
        });
        reply.EnsureSuccessStatusCode();
        string order = (string)JsonNode.Parse(await reply.Content.ReadAsStringAsync())!["referenceNumber"]!;
        using var context = host.SignedIn();
        var page = context.Render<Error>(p => p.AddChildContent<NewAddNewTransfer>());
        page.WaitForAssertion(() => Assert.NotEmpty(page.FindAll("input[type=radio][value='2']")), Wait);

        page.Act("input[type=radio][value='2']", i => i.Change(true));
        page.Act("input.e-textbox", i => i.Change(order));
        await page.ActAsync(() => page.Find("button.Add-Button:not([disabled])"), b => b.ClickAsync(new MouseEventArgs()));

        var navigation = context.Services.GetRequiredService<NavigationManager>();
        page.WaitForAssertion(() => Assert.Matches(@"/Transfers/\d+$", navigation.Uri), Wait);
        int id = int.Parse(navigation.Uri.Split('/').Last());
        var transfer = JsonNode.Parse(await host.CreateClient().GetStringAsync($"api/Transfer/{id}"))!;
        Assert.Equal(2, (int)transfer["sourceId"]!);
        Assert.Equal(3, (int)transfer["destinationId"]!);
        Assert.Equal(order, (string)transfer["documentRefNumber"]!);
        var opened = context.Render<Error>(p => p.AddChildContent<GrnDetailsTransferSend>(q => q.Add(x => x.POId, id)));
        opened.WaitForAssertion(() => Assert.Equal("RICE-5", opened.Find("input[id^='ProductCode_']").GetAttribute("value")), Wait);
        Assert.Contains((string)transfer["referenceNumber"]!, opened.Markup);
    }
}
