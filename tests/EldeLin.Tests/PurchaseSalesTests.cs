/*
 * Covers the purchase and sales screens through bUnit against the shared StandInHost fixture:
 * dashboards, lists, documents entered through Syncfusion grids, and the redirect of a signed-out
 * user. The records a test needs are often posted first through the host's API. The screen is then
 * rendered inside the Error component, and the test waits for their text to appear. Grid lines are
 * entered by adding a row, finding the new empty one and changing its fields one by one. The
 * outcome is read back through Stored.
 */
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Nodes;
using Bunit;
using Blazored.Toast;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.Components;
using SalesOrderPage = EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Sales.SaleOrderDetails;
using EldeLin.Blazor.Shared.Purchase;
using EldeLin.Blazor.Shared.Purchase.Reports;
using EldeLin.Blazor.Shared.Purchase.Setup;
using EldeLin.Blazor.Shared.Sales;
using EldeLin.Blazor.Shared.Shared;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;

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
        // Routes that answer with a bare array return it directly. Paged routes answer with an
        // object whose list holds the rows.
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

        // Typing "Desert" into the supplier search fills the list, and the supplier is then chosen
        // by mouse-down.
        await voucher.ActAsync(() => voucher.Find("input[placeholder='Search Suppliers By Name/Code']"), i => i.InputAsync(new ChangeEventArgs { Value = "Desert" }));
        await voucher.ActAsync(() => voucher.FindAll("li.e-list-item").First(li => li.TextContent.Contains("Desert Foods Supply")), li => li.MouseDownAsync(new MouseEventArgs()));
        // The amount box is the input in the first row whose text holds "Amount".
        await voucher.ActAsync(() => voucher.FindAll("tr").First(tr => tr.TextContent.Contains("Amount")).QuerySelector("input"), i => i.ChangeAsync(new ChangeEventArgs { Value = "75" }));
        await Press(voucher, "Save");

        Steps.Eventually(() => Assert.Contains(Stored("api/DiscountVoucher"), v => (string)v!["partnerName"] == "Desert Foods Supply" && (double)v["amount"]! == 75));
    }

    /// <summary>
    /// Fails the test at once if the post isn't answered with a success status.
    /// </summary>
    private void Store(string route, object record) =>
        Assert.True(Task.Run(() => host.CreateClient().PostAsJsonAsync(route, record)).Result.IsSuccessStatusCode);

    [Fact]
    public void The_purchase_orders_list_shows_a_stored_order()
    {
        // The order is stored as a type 2 document with today's date.
        Store("api/PurchaseOrder/CreatDocumentHeaderWithDetails", new { documentTypeId = 2, referenceNumber = "PO-T-0007", documentDescription = "Rice for the shop", documentDate = DateTime.Today });
        using var context = SignedIn();

        var list = Screen<PurchasesPO>(context);

        list.WaitForAssertion(() => Assert.Contains("PO-T-0007", list.Markup), TimeSpan.FromSeconds(10));
    }

    [Fact]
    public void The_sales_orders_list_shows_a_stored_order_and_not_a_purchase_order()
    {
        // The type 25 order must appear in the sales orders list; the type 2 order must stay out
        // of it.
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

        await order.ActAsync(() => order.Find("input[placeholder='Search Suppliers By Name/Code']"), i => i.InputAsync(new ChangeEventArgs { Value = "Desert" }));
        await order.ActAsync(() => order.FindAll("li.e-list-item").First(li => li.TextContent.Contains("Desert Foods Supply")), li => li.MouseDownAsync(new MouseEventArgs()));

        var batch = order.FindComponent<EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases.PurchaseOrdersDetailsBatch>();
        // The chosen supplier is read from the batch component's header and must be SupplierId 3.
        order.WaitForAssertion(() => Assert.Equal(3, batch.Instance.Header.SupplierId), TimeSpan.FromSeconds(10));
    }

    [Fact]
    public void A_purchase_order_with_tax_included_opens_with_the_rate_and_tax_it_was_saved_with()
    {
        Store("api/PurchaseOrder/CreatDocumentHeaderWithDetails", new { documentTypeId = 2, referenceNumber = "PO-T-0031", taxType = 1, supplierId = 3, targetLocationId = 1, documentDate = DateTime.Today,
            documentDetails = new[] { new { productId = 1, productCode = "RICE-5", qty = 1, unitCost = 115, amount = 115, taxPercentage = 15, taxAmount = 15, lineNumber = 1 } } });
        // The new header's id is found by its reference among the type 2 headers, then passed as
        // POId to open it.
        int id = (int)Stored("api/PurchaseOrder/ListDocumentHeaders?typeId=2").Single(h => (string)h!["referenceNumber"] == "PO-T-0031")!["id"]!;
        using var context = SignedIn();

        var order = Screen<PurchaseOrdersDetailsForPurchase>(context, p => p.Add(x => x.POId, id));

        // 115 with 15% included holds 15 of tax, however often the lines are worked out again.
        var batch = order.FindComponent<EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases.PurchaseOrdersDetailsBatch>();
        order.WaitForAssertion(() => Assert.Equal("RICE-5", batch.Instance.Header.DocumentDetails.Single().ProductCode), TimeSpan.FromSeconds(10));
        var line = batch.Instance.Header.DocumentDetails.Single();
        // Both values are compared to two decimal places.
        Assert.Equal(15, line.TaxPercentage!.Value, 2);
        Assert.Equal(15, line.TaxAmount!.Value, 2);
    }

    [Fact]
    public void The_purchase_reorder_screen_lists_the_stored_reorder_levels()
    {
        // The reorder level is stored through the API before the screen opens.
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

    /// <summary>Adds a line to the document's grid and types its values, each as its input's change.</summary>
    private static async Task AddLine<TDetail>(IRenderedComponent<Error> screen, params (string Field, string Value)[] values)
    {
        // The grid is found by its row type, so TDetail must match the screen's grid.
        var grid = screen.FindComponent<Syncfusion.Blazor.Grids.SfGrid<TDetail>>();
        // Only an enabled Add button is clicked.
        await grid.ActAsync(() => grid.Find("button[title=Add]:not([disabled])"), b => b.ClickAsync(new MouseEventArgs()));
        int row = -1;
        // The new row is the first one whose ProductCode input has no value or an empty one, so
        // rows filled by earlier calls are passed over. The index is assigned inside the wait, so
        // its last value is kept.
        grid.WaitForAssertion(() => Assert.True((row = grid.FindAll("tbody tr.e-row").ToList()
            .FindIndex(r => r.QuerySelector("input[id^='ProductCode_']")?.GetAttribute("value") is null or "")) >= 0), TimeSpan.FromSeconds(10));
        foreach (var (field, value) in values)
        {
            // Each input is found by its id prefix (the field name, then an underscore) and must
            // be enabled. The row is looked up again for each field.
            await grid.ActAsync(() => grid.FindAll("tbody tr.e-row")[row].QuerySelector($"input[id^='{field}_']:not([disabled])"), i => i.ChangeAsync(new ChangeEventArgs { Value = value }));
        }
    }

    private static Task Press(IRenderedComponent<Error> screen, string text) =>
        screen.ActAsync(() => screen.FindAll("button").First(b => b.TextContent.Trim() == text), b => b.ClickAsync(new MouseEventArgs()));

    [Fact]
    public async Task A_pricing_entry_saves_two_products_and_once_approved_refuses_to_delete_a_line()
    {
        using var context = SignedIn();
        // The toasts are rendered separately so that the refusal toast can be read.
        var toasts = context.Render<BlazoredToasts>();
        // POId 0 opens a new entry.
        var entry = Screen<SalePricineEntryDetails>(context, p => p.Add(x => x.POId, 0));
        entry.WaitForElement("button[title=Add]", TimeSpan.FromSeconds(10));
        await AddLine<PricingEntryDetail>(entry, ("ProductCode", "RICE-5"), ("Price", "35"));
        await AddLine<PricingEntryDetail>(entry, ("ProductCode", "OIL-1"), ("Price", "24.5"));
        await Press(entry, "Save");

        JsonNode saved = null;
        // The saved entry is the single type 20 header holding two lines.
        Steps.Eventually(() => saved = Assert.Single(Stored("api/PricingEntry/ListDocumentHeaders?typeId=20"), h => h!["documentDetails"]!.AsArray().Count == 2));
        Assert.Equal(new[] { 35.0, 24.5 }, saved!["documentDetails"]!.AsArray().Select(l => (double)l!["price"]!));

        var opened = Screen<SalePricineEntryDetails>(context, p => p.Add(x => x.POId, (int)saved["id"]!));
        await Press(opened, "Approve");
        // Approving turns the button into UnApprove.
        opened.WaitForAssertion(() => Assert.Contains("UnApprove", opened.Markup), TimeSpan.FromSeconds(10));
        // The first row is selected, then its delete is requested through the Actions menu and
        // confirmed.
        await opened.ActAsync(() => opened.Find("tbody tr.e-row"), r => r.ClickAsync(new MouseEventArgs()));
        await Press(opened, "Actions");
        await opened.ActAsync(() => opened.FindAll(".e-tooltip-wrap button").First(b => b.TextContent.Contains("Delete")), b => b.ClickAsync(new MouseEventArgs()));
        await Press(opened, "Yes");

        // The delete is refused with a toast.
        toasts.WaitForAssertion(() => Assert.Contains("PO Is Approved", toasts.Markup), TimeSpan.FromSeconds(10));
        Assert.Equal(2, opened.FindAll("tbody tr.e-row").Count);
        // Both rows must remain on screen, and the stored header's documentStatusId must be 2.
        Assert.Equal(2, (int)Stored("api/PricingEntry/ListDocumentHeaders?typeId=20").Single(h => (int)h!["id"]! == (int)saved["id"]!)!["documentStatusId"]!);
    }

    [Fact]
    public void A_signed_out_user_opening_a_new_sales_order_is_sent_to_sign_in()
    {
        using var context = host.CreateContext();
        // The app's own authorization service in place of bUnit's placeholder.
        context.Services.RemoveAll<Microsoft.AspNetCore.Authorization.IAuthorizationService>();
        // The app's own authorization is registered so that the redirect to sign-in runs.
        context.Services.AddAuthorizationCore();
        var navigation = context.Services.GetRequiredService<NavigationManager>();
        navigation.NavigateTo("/SalesOrders/New");

        var app = context.Render<EldeLin.Blazor.Shared.App>();

        app.WaitForAssertion(() => Assert.StartsWith(navigation.BaseUri + "Login", navigation.Uri), TimeSpan.FromSeconds(10));
    }

    [Fact]
    public async Task A_new_sales_order_saves_its_two_lines()
    {
        using var context = SignedIn();
        // POId 0 opens a new sales order.
        var order = Screen<SalesOrderPage>(context, p => p.Add(x => x.POId, 0));
        await order.ActAsync(() => order.Find("input[placeholder='Search Customers By Name/Code']"), i => i.InputAsync(new ChangeEventArgs { Value = "Blue" }));
        await order.ActAsync(() => order.FindAll("li.e-list-item").First(li => li.TextContent.Contains("Blue Sea Restaurants")), li => li.MouseDownAsync(new MouseEventArgs()));

        await AddLine<PurchaseOrderDetail>(order, ("ProductCode", "RICE-5"), ("Qty", "3"), ("Price", "40"));
        await AddLine<PurchaseOrderDetail>(order, ("ProductCode", "OIL-1"), ("Qty", "2"), ("Price", "26"));
        // The footer's net is the lines' total: 3 x 40 + 2 x 26.
        order.WaitForAssertion(() => Assert.Matches(new System.Text.RegularExpressions.Regex(@"Net Inc\. Tax</td>(?:(?!</tr>).)*\b172\b", System.Text.RegularExpressions.RegexOptions.Singleline), order.Markup), TimeSpan.FromSeconds(10));
        await Press(order, "Save");

        // The orders another test stores hold no customer.
        Steps.Eventually(() => Assert.Contains(Stored("api/PurchaseOrder/ListDocumentHeaders?typeId=25"), h => (int?)h!["supplierId"] == 2
            && h["documentDetails"]!.AsArray().Select(l => ((string)l!["productCode"], (double)l["qty"]!, (double)l["price"]!)).OrderBy(l => l.Item1)
                .SequenceEqual(new[] { ("OIL-1", 2.0, 26.0), ("RICE-5", 3.0, 40.0) })));
    }
}
