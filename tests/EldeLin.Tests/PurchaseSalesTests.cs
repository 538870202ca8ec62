using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Nodes;
using Bunit;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Purchase;
using EldeLin.Blazor.Shared.Sales;
using EldeLin.Blazor.Shared.Shared;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;

namespace EldeLin.Tests;

/// <summary>
/// Purchase and sales: the module dashboards and the documents of the purchase and sales screens,
/// signed in as the stand-in's user.
/// </summary>
public class PurchaseSalesTests : IClassFixture<StandInHost>
{
    private readonly StandInHost host;

    public PurchaseSalesTests(StandInHost host) => this.host = host;

    private BunitContext SignedIn()
    {
        var context = host.CreateContext();
        var reply = host.CreateClient().PostAsJsonAsync("api/Auth/Login", new { Email = "admin", Password = "Admin@123" }).Result;
        var tokens = JsonNode.Parse(reply.Content.ReadAsStringAsync().Result)!;
        string token = (string)(tokens["token"] ?? tokens["Token"])!;
        context.JSInterop.Setup<string>("localStorage.getItem", "token").SetResult(JsonSerializer.Serialize(token));
        context.Services.GetRequiredService<HttpClient>().DefaultRequestHeaders.Add("token", token);
        context.JSInterop.Setup<ScreenExplantionComp.WindowDimension>("getWindowDimensions").SetResult(new ScreenExplantionComp.WindowDimension());
        return context;
    }

    private static IRenderedComponent<Error> Screen<TScreen>(BunitContext context, Action<ComponentParameterCollectionBuilder<TScreen>> parameters = null) where TScreen : IComponent =>
        context.Render<Error>(p => p.AddChildContent<TScreen>(parameters ?? (_ => { })));

    private JsonArray Stored(string route)
    {
        var node = JsonNode.Parse(host.CreateClient().GetStringAsync(route).Result)!;
        return node as JsonArray ?? node["list"]!.AsArray();
    }

    [Fact]
    public void The_purchase_dashboard_shows_its_panels()
    {
        using var context = SignedIn();

        var dashboard = Screen<PurchaseDashboard>(context);

        dashboard.WaitForAssertion(() => Assert.Contains("Latest Purchase Orders", dashboard.Markup), TimeSpan.FromSeconds(10));
        Assert.Contains("Top Purchase Products", dashboard.Markup);
    }

    [Fact]
    public void The_sales_dashboard_shows_its_panels()
    {
        using var context = SignedIn();

        var dashboard = Screen<SalesDashboard>(context);

        dashboard.WaitForAssertion(() => Assert.Contains("Top Sold Products", dashboard.Markup), TimeSpan.FromSeconds(10));
        Assert.Contains("Latest Updated Prices", dashboard.Markup);
    }

    [Fact]
    public async Task A_discount_voucher_saved_for_a_supplier_is_stored_with_its_amount()
    {
        using var context = SignedIn();
        var voucher = Screen<AllowedDiscountVoucher>(context);
        voucher.WaitForAssertion(() => Assert.NotEmpty(voucher.FindAll("input[placeholder='Search Suppliers By Name/Code']")), TimeSpan.FromSeconds(10));

        await voucher.Find("input[placeholder='Search Suppliers By Name/Code']").InputAsync(new ChangeEventArgs { Value = "Desert" });
        voucher.WaitForAssertion(() => Assert.NotEmpty(voucher.FindAll("li.e-list-item")), TimeSpan.FromSeconds(10));
        await voucher.FindAll("li.e-list-item").First(li => li.TextContent.Contains("Desert Foods Supply")).MouseDownAsync(new MouseEventArgs());
        var amount = voucher.FindAll("tr").First(tr => tr.TextContent.Contains("Amount")).QuerySelector("input")!;
        await amount.ChangeAsync(new ChangeEventArgs { Value = "75" });
        await voucher.FindAll("button").First(b => b.TextContent.Trim() == "Save").ClickAsync(new MouseEventArgs());

        voucher.WaitForAssertion(() => Assert.Contains(Stored("api/DiscountVoucher"), v => (string)v!["partnerName"] == "Desert Foods Supply" && (double)v["amount"]! == 75), TimeSpan.FromSeconds(10));
    }
}
