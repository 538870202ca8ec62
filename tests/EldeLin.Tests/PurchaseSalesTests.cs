using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Nodes;
using Bunit;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Purchase;
using EldeLin.Blazor.Shared.Purchase.Reports;
using EldeLin.Blazor.Shared.Purchase.Setup;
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

    private BunitContext SignedIn() => host.SignedIn();

    private static IRenderedComponent<Error> Screen<TScreen>(BunitContext context, Action<ComponentParameterCollectionBuilder<TScreen>> parameters = null) where TScreen : IComponent =>
        context.Render<Error>(p => p.AddChildContent<TScreen>(parameters ?? (_ => { })));

    private JsonArray Stored(string route)
    {
        // Read off the renderer's context: the wait helpers run their checks on it.
        var node = JsonNode.Parse(Task.Run(() => host.CreateClient().GetStringAsync(route)).Result)!;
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

    private void Store(string route, object record) =>
        Assert.True(Task.Run(() => host.CreateClient().PostAsJsonAsync(route, record)).Result.IsSuccessStatusCode);

    [Fact]
    public void The_purchase_orders_list_shows_a_stored_order()
    {
        Store("api/PurchaseOrder/CreatDocumentHeaderWithDetails", new { documentTypeId = 2, referenceNumber = "PO-T-0007", documentDescription = "Rice for the shop", documentDate = DateTime.Today });
        using var context = SignedIn();

        var list = Screen<PurchasesPO>(context);

        list.WaitForAssertion(() => Assert.Contains("PO-T-0007", list.Markup), TimeSpan.FromSeconds(10));
    }

    [Fact]
    public void The_sales_orders_list_shows_a_stored_order_and_not_a_purchase_order()
    {
        Store("api/PurchaseOrder/CreatDocumentHeaderWithDetails", new { documentTypeId = 25, referenceNumber = "SO-T-0011", documentDate = DateTime.Today });
        Store("api/PurchaseOrder/CreatDocumentHeaderWithDetails", new { documentTypeId = 2, referenceNumber = "PO-T-0012", documentDate = DateTime.Today });
        using var context = SignedIn();

        var list = Screen<SaleOrder>(context);

        list.WaitForAssertion(() => Assert.Contains("SO-T-0011", list.Markup), TimeSpan.FromSeconds(10));
        Assert.DoesNotContain("PO-T-0012", list.Markup);
    }

    [Fact]
    public async Task A_new_purchase_order_keeps_the_supplier_chosen_for_it()
    {
        using var context = SignedIn();
        var order = Screen<PurchaseOrdersDetailsForPurchase>(context);
        order.WaitForAssertion(() => Assert.NotEmpty(order.FindAll("input[placeholder='Search Suppliers By Name/Code']")), TimeSpan.FromSeconds(10));

        await order.Find("input[placeholder='Search Suppliers By Name/Code']").InputAsync(new ChangeEventArgs { Value = "Desert" });
        order.WaitForAssertion(() => Assert.NotEmpty(order.FindAll("li.e-list-item")), TimeSpan.FromSeconds(10));
        await order.FindAll("li.e-list-item").First(li => li.TextContent.Contains("Desert Foods Supply")).MouseDownAsync(new MouseEventArgs());

        var batch = order.FindComponent<EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases.PurchaseOrdersDetailsBatch>();
        order.WaitForAssertion(() => Assert.Equal(3, batch.Instance.Header.SupplierId), TimeSpan.FromSeconds(10));
    }

    [Fact]
    public void The_purchase_reorder_screen_lists_the_stored_reorder_levels()
    {
        Store("api/ProductReorder", new { companyId = 1, productId = 2, productName = "Olive Oil 1L", locationId = 1, minQty = 4, maxQty = 40, isActive = true });
        using var context = SignedIn();

        var reorder = Screen<PurProductReorder>(context);

        reorder.WaitForAssertion(() => Assert.Contains("Olive Oil 1L", reorder.Markup), TimeSpan.FromSeconds(10));
        Assert.Contains("Product Reorder", reorder.Markup);
    }

    [Fact]
    public void The_purchase_report_of_prices_opens_with_its_search()
    {
        using var context = SignedIn();

        var report = Screen<MovementOfProductAccordingToPrices>(context);

        report.WaitForAssertion(() => Assert.Contains("Comparative Price", report.Markup), TimeSpan.FromSeconds(10));
        Assert.Contains("Movement Of Product According To Prices", report.Markup);
    }

    [Fact]
    public void The_purchase_suppliers_list_shows_the_stored_suppliers()
    {
        using var context = SignedIn();

        var suppliers = Screen<Suppliers>(context);

        suppliers.WaitForAssertion(() => Assert.Contains("Desert Foods Supply", suppliers.Markup), TimeSpan.FromSeconds(10));
        Assert.Contains("Global Packaging Ltd", suppliers.Markup);
    }
}
