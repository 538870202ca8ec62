/*
 * Drives the inventory and asset transaction screens end to end. Each test renders a Blazor page
 * through bUnit inside the Error wrapper, using a context signed in by the shared host fixture. It
 * types and clicks in the rendered markup, then reads back what the server stored through the
 * host's HTTP client. Records a test needs beforehand are posted directly through Store, and
 * Screen, Press and Upload keep the repeated steps short. The fixture is shared by the class, so
 * records from other tests stay visible, and assertions look for the exact reference or id just
 * created rather than counting rows. Most checks poll with WaitForAssertion because the pages load
 * lookups and call the server asynchronously.
 */
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Nodes;
using Bunit;
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Application.Shared.Helpers;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Inventory_Pages;
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Inventory;
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases;
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.QuickTransfers;
using EldeLin.Blazor.Shared.Shared;
using Blazored.Toast;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;
using NPOI.XSSF.UserModel;

namespace EldeLin.Tests;

/// <summary>
/// Inventory stock and asset transactions: adjustments, transfers, delivery orders, bill settlements
/// and the asset documents, signed in as the stand-in's user.
/// </summary>
public class InventoryTransactionsTests : IClassFixture<StandInHost>
{
    /// <summary>
    /// The class fixture that xUnit shares across every test here. It supplies the signed-in bUnit
    /// contexts, HTTP clients to the server, and, in the approval test, the server's handler and
    /// base address.
    /// </summary>
    private readonly StandInHost host;

    /// <summary>
    /// xUnit passes in the single fixture instance it created for this class.
    /// </summary>
    public InventoryTransactionsTests(StandInHost host) => this.host = host;

    /// <summary>
    /// Wraps the synchronous host.SignedIn in a completed task so every test can await it the same
    /// way. Callers own the context and dispose it with using.
    /// </summary>
    private Task<BunitContext> SignedIn() => Task.FromResult(host.SignedIn());

    /// <summary>
    /// Renders the screen as child content of the Error component, so every Find searches the
    /// wrapper's whole markup. When no parameters are given, an empty builder is used, so the page
    /// renders with its defaults.
    /// </summary>
    private static IRenderedComponent<Error> Screen<TScreen>(BunitContext context, Action<ComponentParameterCollectionBuilder<TScreen>> parameters = null) where TScreen : IComponent =>
        context.Render<Error>(p => p.AddChildContent<TScreen>(parameters ?? (_ => { })));

    [Fact]
    public async Task An_adjustment_with_a_product_line_is_saved_and_stored()
    {
        using var context = await SignedIn();
        var page = Screen<AdjustmentDetailsNew>(context);
        // Waits up to 15 seconds for the line grid's add button before anything is clicked. Until
        // the page has rendered its grid, the button is absent.
        page.WaitForAssertion(() => Assert.NotEmpty(page.FindAll("button#Grid-14-IIA_add")), TimeSpan.FromSeconds(15));

        // The page finishes loading its lookups before the grid's toolbar settles.
        page.WaitForAssertion(() => Assert.Contains("Stock count difference", page.Markup), TimeSpan.FromSeconds(10));
        // Adds a new line. Its inputs carry the suffix _1, which the selectors below rely on.
        page.Act("button#Grid-14-IIA_add", b => b.Click());
        page.Act("#ProductCode_1", i => i.Change("CUP-50"));
        // The blur follows the change so the field leaves focus as a user's would. The next wait
        // then confirms that the code resolved to a product.
        page.Act("#ProductCode_1", i => i.Blur());
        // The line takes the product's name (in the culture's language: "Paper Cups (50)").
        page.WaitForAssertion(() => Assert.Contains("(50)", page.Markup), TimeSpan.FromSeconds(10));
        page.Act("#Qty_1", i => i.Change("45"));
        // Save is found by its trimmed text. ActAsync awaits the click handler, so the save
        // request has started before the navigation check.
        await page.ActAsync(() => page.FindAll("button").First(b => b.TextContent.Trim() == "Save"), b => b.ClickAsync(new MouseEventArgs()));

        // After a successful save the page navigates to the stored document's address, whose last
        // segment is the new id.
        var navigation = context.Services.GetRequiredService<NavigationManager>();
        page.WaitForAssertion(() => Assert.Matches(@"/Adjustments/\d+", navigation.Uri), TimeSpan.FromSeconds(10));
        // For example, a URI ending in /Adjustments/42 gives "42", which is appended to the header
        // route to read the stored record.
        string stored = await host.CreateClient().GetStringAsync("api/Grn/Header/" + navigation.Uri.Split('/').Last());
        var header = JsonNode.Parse(stored)!;
        // The stored header must have document type 14 and exactly one line (Single throws
        // otherwise), with the typed code and quantity 45.
        Assert.Equal(14, (int)header["documentTypeId"]!);
        var line = header["stockDetails"]!.AsArray().Single()!;
        Assert.Equal("CUP-50", (string)line["productCode"]!);
        Assert.Equal(45, (double)line["qty"]!);
        }

    [Fact]
    public async Task A_saved_adjustments_lines_can_be_added_to_only_once_edit_is_pressed()
    {
        // The adjustment is stored through the API first, so the page opens an existing document
        // rather than a new one.
        var saved = await Store("api/Grn/v2", new
        {
            DocumentTypeId = 14, TargetLocationId = 1, CurrencyId = 1, ReasonTypeId = 1, DocumentDate = DateTime.Today,
            StockDetails = new[] { new { ProductId = 3, ProductCode = "CUP-50", Qty = 4, UnitCost = 5, LocationId = 1 } },
        });
        using var context = await SignedIn();
        // Passing POId makes the page load the stored document by the id the server returned.
        var page = Screen<AdjustmentDetailsNew>(context, p => p.Add(x => x.POId, (int)saved["id"]!));
        // An Edit button showing means the document loaded in view mode.
        page.WaitForAssertion(() => Assert.NotNull(page.FindAll("button").FirstOrDefault(b => b.TextContent.Trim() == "Edit")), Wait);
        // In view mode the grid's Add button is disabled, so no line can be added yet.
        Assert.True(page.Find("button[title=Add]").HasAttribute("disabled"));

        await Press(page, "Edit");

        // After Edit, the same button loses its disabled attribute.
        page.WaitForAssertion(() => Assert.False(page.Find("button[title=Add]").HasAttribute("disabled")), Wait);
    }

    [Fact]
    public async Task A_goods_received_notes_line_shows_its_amount_and_the_note_is_stored_with_its_total()
    {
        using var context = await SignedIn();
        var page = Screen<GrnDetails>(context);
        // Typing "Desert" raises the input event, which lists the matching suppliers.
        await page.ActAsync(() => page.Find("input[placeholder='Search Suppliers By Name/Code']"), i => i.InputAsync(new ChangeEventArgs { Value = "Desert" }));
        // The list item is picked with a mouse-down, as the tests do for every dropdown item.
        await page.ActAsync(() => page.FindAll("li.e-list-item").First(li => li.TextContent.Contains("Desert Foods Supply")), li => li.MouseDownAsync(new MouseEventArgs()));
        // The line grid's add button is enabled only once a supplier is chosen, so the test waits
        // for that before adding a line.
        page.WaitForAssertion(() => Assert.False(page.Find("button#Grid-3-PGRN_add").HasAttribute("disabled")), TimeSpan.FromSeconds(10));
        page.Act("button#Grid-3-PGRN_add", b => b.Click());
        page.Act("#ProductCode_1", i => i.Change("CUP-50"));
        // The line takes the product's latest cost (5.2) before the user types the price.
        page.WaitForAssertion(() => Assert.Equal("5.2", page.Find("#UnitCost_1").GetAttribute("value")), TimeSpan.FromSeconds(10));
        // The quantity and unit price typed next replace the latest cost of 5.2 that was filled
        // in.
        page.Act("#Qty_1", i => i.Change("10"));
        page.Act("#UnitCost_1", i => i.Change("2"));
        // The discount is by invoice, so the discount columns that also work out the line are hidden.
        page.WaitForAssertion(() => Assert.Equal("20", page.Find("#Amount_1").GetAttribute("value")), TimeSpan.FromSeconds(10));
        await page.ActAsync(() => page.FindAll("button").First(b => b.TextContent.Trim() == "Save"), b => b.ClickAsync(new MouseEventArgs()));

        var navigation = context.Services.GetRequiredService<NavigationManager>();
        page.WaitForAssertion(() => Assert.Matches(@"/Grns/\d+", navigation.Uri), TimeSpan.FromSeconds(10));
        var header = JsonNode.Parse(await host.CreateClient().GetStringAsync("api/Grn/Header/" + navigation.Uri.Split('/').Last()))!;
        // With one line of 20, the stored header's total is 20 as well.
        Assert.Equal(20, (double)header["totalAmount"]!);
    }

    [Fact]
    public async Task A_planned_order_last_retrieved_longer_ago_than_its_frequency_is_retrieved_into_a_goods_received_note()
    {
        // Retrieved ten days ago, every seven days: due again.
        var unit = new { Id = 30, UnitOfMeasureId = 1, PackUnits = 1, UnitOfMeasure = new { Id = 1, UnitName = "Piece", UnitTypeId = 1 } };
        var order = await Store("api/PurchaseOrder/CreatDocumentHeaderWithDetails", new { DocumentTypeId = 28, DocumentStatusId = 2, TargetLocationId = 1, SupplierId = 1, CurrencyId = 1,
            DocumentDate = DateTime.Today.AddDays(-10), RetrieveDate = DateTime.Today.AddDays(-10), Frequency = 7,
            DocumentDetails = new[] { new { ProductId = 3, ProductCode = "CUP-50", ProductName = "Paper Cups (50)", Qty = 4, UnitCost = 5.2, ProductUnitId = 30, Products = new { Id = 3, ProductUnits = new[] { unit } } } } });
        using var context = await SignedIn();
        var page = Screen<GrnDetails>(context);
        // The retrieve box's download button shows once the page has loaded.
        page.WaitForAssertion(() => Assert.NotEmpty(page.FindAll(".retreive-div button i.fa-download")), Wait);

        // The order is found by the reference number the server assigned when storing it.
        page.Act(() => page.Find(".retreive-div input"), i => i.Change((string)order["referenceNumber"]!));
        // The download icon sits inside the button, so the click goes to its parent element.
        await page.ActAsync(() => page.Find(".retreive-div i.fa-download").ParentElement, b => b.ClickAsync(new MouseEventArgs()));
        // The retrieved order's product name appearing in the grid body shows that its line was
        // copied into the note.
        page.WaitForAssertion(() => Assert.Contains("Paper Cups (50)", page.Find(".e-grid tbody").TextContent), Wait);
    }

    [Fact]
    public async Task A_transfer_sent_to_another_location_is_stored_with_its_line()
    {
        using var context = await SignedIn();
        var page = Screen<GrnDetailsTransferSend>(context);
        // Two dropdowns, From and To, must be present before a location is picked.
        page.WaitForAssertion(() => Assert.Equal(2, page.FindAll("input.e-dropdownlist").Count), TimeSpan.FromSeconds(15));

        // From stays at the user's default location (Main Warehouse); To is chosen.
        page.Act(() => page.FindAll("input.e-dropdownlist")[1], i => i.Click());
        // Picking City Shop in To leaves From at its default.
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
        // Source 1 is the default location left in From, and destination 2 is City Shop, picked in
        // To.
        Assert.Equal(1, (int)transfer["sourceId"]!);
        Assert.Equal(2, (int)transfer["destinationId"]!);
        // Single requires exactly one stored line, the one added above with quantity 5.
        var line = transfer["stockDetails"]!.AsArray().Single()!;
        Assert.Equal("CUP-50", (string)line["productCode"]!);
        Assert.Equal(5, (double)line["qty"]!);
        }

    [Fact]
    public async Task A_stored_asset_transfer_is_listed_on_the_asset_transfers_screen()
    {
        // Posted directly rather than through Store, because only the success status matters here
        // and the reply body is not read.
        var saved = await host.CreateClient().PostAsJsonAsync("api/AssetGrn/V2", new
        {
            ReferenceNumber = "ATR-0007", DocumentTypeId = (byte)EldeLin.Application.Shared.Helpers.DocumentTypes.TransfersAssets,
            DocumentStatusId = 1, TargetLocationId = 1, DocumentDate = DateTime.Today, ItemCounts = 1,
        });
        saved.EnsureSuccessStatusCode();
        using var context = await SignedIn();

        var list = Screen<AssetsTransfers>(context);

        // The list shows stored asset transfers. The fixed reference ATR-0007 is what the test
        // looks for in its markup.
        list.WaitForAssertion(() => Assert.Contains("ATR-0007", list.Markup), TimeSpan.FromSeconds(15));
    }

    /// <summary>
    /// The shared 15-second limit used by most waits in the tests below it.
    /// </summary>
    private static readonly TimeSpan Wait = TimeSpan.FromSeconds(15);

    [Fact]
    public async Task A_transfer_made_from_a_delivery_order_opens_on_the_transfer_page_between_its_locations()
    {
        // The unit of measure id 3 matches the line's UnitOfMeasuresId, so the line's unit
        // resolves.
        var unit = new { Id = 10, UnitOfMeasure = new { Id = 3, UnitRatio = 1, UnitTypeId = 1 } };
        var reply = await host.CreateClient().PostAsJsonAsync("api/PurchaseOrder/CreatDocumentHeaderWithDetails", new
        {
            DocumentTypeId = 34, SourceType = 1, SupplierId = 2, TargetLocationId = 3, CurrencyId = 1, DocumentDate = DateTime.Today,
            DocumentDetails = new[] { new { ProductId = 1, ProductCode = "RICE-5", ProductName = "Basmati Rice 5kg", Qty = 3, UnitOfMeasuresId = 3, Products = new { Id = 1, ProductUnits = new[] { unit } } } },
        });
        reply.EnsureSuccessStatusCode();
        // Only the reference number is kept. The transfer page takes the order by that reference,
        // not by id.
        string order = (string)JsonNode.Parse(await reply.Content.ReadAsStringAsync())!["referenceNumber"]!;
        using var context = await SignedIn();
        var page = Screen<EldeLin.Blazor.Shared.Inventory_Pages.NewAddNewTransfer>(context);
        // The radio buttons render once the page has loaded.
        page.WaitForAssertion(() => Assert.NotEmpty(page.FindAll("input[type=radio][value='2']")), Wait);

        // Choosing the radio option with value 2 sets the text box up to take the delivery order's
        // reference.
        page.Act("input[type=radio][value='2']", i => i.Change(true));
        page.Act("input.e-textbox", i => i.Change(order));
        // The :not([disabled]) filter matches only an enabled Add button.
        await page.ActAsync(() => page.Find("button.Add-Button:not([disabled])"), b => b.ClickAsync(new MouseEventArgs()));

        var navigation = context.Services.GetRequiredService<NavigationManager>();
        // The $ anchor requires the id to be the last segment of the URI.
        page.WaitForAssertion(() => Assert.Matches(@"/Transfers/\d+$", navigation.Uri), Wait);
        int id = int.Parse(navigation.Uri.Split('/').Last());
        var transfer = JsonNode.Parse(await host.CreateClient().GetStringAsync($"api/Transfer/{id}"))!;
        // The transfer runs from the order's supplier (2) to its target location (3), and keeps
        // the order's reference as its document reference.
        Assert.Equal(2, (int)transfer["sourceId"]!);
        Assert.Equal(3, (int)transfer["destinationId"]!);
        Assert.Equal(order, (string)transfer["documentRefNumber"]!);
        // Rendered in the same context with the new id, so the send page opens the stored
        // transfer.
        var opened = context.Render<Error>(p => p.AddChildContent<GrnDetailsTransferSend>(q => q.Add(x => x.POId, id)));
        // The prefix selector finds the product code input whatever row suffix the grid gave it.
        opened.WaitForAssertion(() => Assert.Equal("RICE-5", opened.Find("input[id^='ProductCode_']").GetAttribute("value")), Wait);
        Assert.Contains((string)transfer["referenceNumber"]!, opened.Markup);
    }


    [Fact]
    public async Task A_stored_sales_return_is_listed_on_the_accounting_returns_list_with_its_customer_and_lines()
    {
        // SupplierName is sent as null. The list must then show the customer's name through
        // SupplierId 1, which the later assertion expects to be Al Noor Supermarket.
        var saved = await Store("api/Grn/v2", new
        {
            DocumentTypeId = 30, SupplierId = 1, SupplierName = (string)null, TargetLocationId = 1, CurrencyId = 1, DocumentDate = DateTime.Today,
            StockDetails = new[] { new { ProductId = 3, ProductCode = "CUP-50", Qty = 2, UnitPrice = 7 }, new { ProductId = 1, ProductCode = "RICE-5", Qty = 3, UnitPrice = 45 } },
        });
        using var context = await SignedIn();

        var list = Screen<EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Sales.SalesReturnsACC>(context);

        // The list must show the stored return's reference, which the server assigned.
        list.WaitForAssertion(() => Assert.Contains((string)saved["referenceNumber"]!, list.Markup), Wait);
        Assert.Contains("Al Noor Supermarket", list.Markup);
    }


    [Fact]
    public async Task A_point_of_sale_invoice_opens_from_the_inventory_list_with_its_lines()
    {
        var invoice = await Store("api/Grn/v2", new
        {
            DocumentTypeId = 44, TargetLocationId = 1, CurrencyId = 1, DocumentDate = DateTime.Today,
            StockDetails = new[] { new { ProductId = 3, ProductCode = "CUP-50", ProductName = "Paper Cups (50)", Qty = 4, UnitCost = 5, LocationId = 1 } },
        });
        using var context = await SignedIn();
        // Opens the screen by its route rather than by rendering a component type.
        var page = context.Open("/PoSInvoices");

        // Double-clicking the row that holds the stored reference opens that invoice.
        page.Act(() => page.FindAll("tr.e-row").FirstOrDefault(r => r.TextContent.Contains((string)invoice["referenceNumber"]!)), r => r.DoubleClick());

        page.WaitForAssertion(() => Assert.Contains("CUP-50", page.Markup), Wait);
        // The opened invoice must show its line's code and the POS Adjustment text.
        Assert.Contains("POS Adjustment", page.Markup);
    }

    [Fact]
    public async Task A_point_of_sale_invoice_line_discounted_to_nothing_opens_with_no_tax()
    {
        // The line's price of 7 less its discount of 7 leaves a net of 0, so 15% tax on it is 0.
        var invoice = await Store("api/Grn/v2", new
        {
            DocumentTypeId = 44, TaxType = 2, TargetLocationId = 1, CurrencyId = 1, DocumentDate = DateTime.Today,
            StockDetails = new[] { new { ProductId = 3, ProductCode = "CUP-50", ProductName = "Paper Cups (50)", Qty = 1, Price = 7, DiscountAmount = 7, TaxPercentage = 15, TaxAmount = 0, LocationId = 1 } },
        });
        using var context = await SignedIn();

        // The invoice is opened directly by the id the server returned.
        var page = context.Open("/PoSInvoices/" + invoice["id"]);

        page.WaitForAssertion(() => Assert.Contains("CUP-50", page.Markup), Wait);
        // The page must work out every figure from the zero net amount without rendering NaN.
        Assert.DoesNotContain("NaN", page.Markup);
    }

    [Fact]
    public async Task An_asset_sales_order_opens_from_the_sales_orders_assets_tab()
    {
        var order = await Store("api/AssetsDocument/CreatDocumentHeaderWithDetails", new
        {
            DocumentTypeId = 25, SupplierId = 1, TargetLocationId = 1, CurrencyId = 1, DocumentDate = DateTime.Today,
            DocumentDetails = new[] { new { ProductId = 2, ProductCode = "AST-DSK", ProductName = "Office Desk", Qty = 3, UnitCost = 650, Price = 800 } },
        });
        using var context = await SignedIn();
        // The list opens on another tab, so the Assets tab is selected before rows are searched.
        var page = context.Open("/SAL/AssetsSalesOrders");
        page.Act(() => page.FindAll("[role=tab]").FirstOrDefault(t => t.TextContent.Trim() == "Assets"), t => t.Click());

        page.Act(() => page.FindAll("tr.e-row").FirstOrDefault(r => r.TextContent.Contains((string)order["referenceNumber"]!)), r => r.DoubleClick());

        var navigation = context.Services.GetRequiredService<NavigationManager>();
        // Split('?')[0] drops any query string, so only the path must end with the order's id.
        page.WaitForAssertion(() => Assert.EndsWith($"/SAL/AssetsSalesOrders/{order["id"]}", navigation.Uri.Split('?')[0]), Wait);
        page.WaitForAssertion(() => Assert.Contains("Office Desk", page.Find(".e-grid tbody").TextContent), Wait);
    }

    [Fact]
    public async Task A_reopened_asset_sales_order_shows_the_line_nets_and_total_it_was_saved_with()
    {
        // As the page saves it: exclusive tax of 10% on each line's price, cost below the price.
        var order = await Store("api/AssetsDocument/CreatDocumentHeaderWithDetails", new
        {
            DocumentTypeId = 25, SupplierId = 1, TargetLocationId = 1, CurrencyId = 1, DocumentDate = DateTime.Today, TaxType = 2,
            DocumentDetails = new[]
            {
                new { ProductId = 1, ProductCode = "AST-LAP", Qty = 2, UnitCost = 2400, Price = 2600, Amount = 5200, TaxPercentage = 10, TaxAmount = 520 },
                new { ProductId = 2, ProductCode = "AST-DSK", Qty = 3, UnitCost = 650, Price = 800, Amount = 2400, TaxPercentage = 10, TaxAmount = 240 },
            },
        });
        using var context = await SignedIn();
        var page = context.Open($"/SAL/AssetsSalesOrders/{order["id"]}");

        page.WaitForAssertion(() => Assert.Contains("AST-DSK", page.Find(".e-grid tbody").TextContent), Wait);
        // All grid cells' trimmed texts are collected so the exact values can be matched.
        var cells = page.FindAll(".e-grid td").Select(c => c.TextContent.Trim()).ToList();
        // Each line's amount with tax is 5200 + 520 = 5720 and 2400 + 240 = 2640, and the total is
        // 5720 + 2640 = 8360.
        Assert.Contains("5720", cells);
        Assert.Contains("2640", cells);
        Assert.Contains("8360", cells);
    }

    [Fact]
    public async Task An_asset_sales_order_whose_approval_the_server_refuses_stays_a_draft()
    {
        var order = await Store("api/AssetsDocument/CreatDocumentHeaderWithDetails", new
        {
            DocumentTypeId = 25, SupplierId = 1, TargetLocationId = 1, CurrencyId = 1, DocumentDate = DateTime.Today, TaxType = 2,
            DocumentDetails = new[]
            {
                new { ProductId = 1, ProductCode = "AST-LAP", ProductName = "Laptop", Qty = 2, UnitCost = 2400, Price = 2600, PrevStock = 5 },
                new { ProductId = 2, ProductCode = "AST-DSK", ProductName = "Office Desk", Qty = 3, UnitCost = 650, Price = 800, PrevStock = 8 },
            },
        });
        // The context gets its own scoped HttpClient, which routes through Wire around the test
        // server's handler and is given the update route and PUT. Passing false keeps the client
        // from disposing that handler.
        using var context = host.SignedIn(services => services.AddScoped(_ => new HttpClient(new Wire(host.Server.CreateHandler(), "api/AssetsDocument/updateHeaderAndDetails", "PUT"), false) { BaseAddress = host.Server.BaseAddress }));
        var page = context.Open($"/SAL/AssetsSalesOrders/{order["id"]}");
        // Approval is pressed only once the stored lines are shown.
        page.WaitForAssertion(() => Assert.Contains("AST-DSK", page.Find(".e-grid tbody").TextContent), Wait);

        await Press(page, "Approve");

        // Still a draft: offered for approval again, not for unapproval.
        page.WaitForAssertion(() => Assert.DoesNotContain(page.FindAll("button"), b => b.TextContent.Trim() == "UnApprove"), Wait);
        Assert.Contains(page.FindAll("button"), b => b.TextContent.Trim() == "Approve");
    }

    [Fact]
    public async Task A_reorder_from_an_asset_sale_quotation_takes_each_line_less_its_own_stock()
    {
        // The same asset in two units; the second line has no stock recorded.
        var quotation = await Store("api/AssetsDocument/CreatDocumentHeaderWithDetails", new
        {
            DocumentTypeId = 21, SupplierId = 1, TargetLocationId = 1, CurrencyId = 1, DocumentDate = DateTime.Today, TaxType = 2,
            DocumentDetails = new object[]
            {
                new { ProductId = 1, ProductCode = "AST-LAP", ProductName = "Laptop", UnitOfMeasuresId = 1, Qty = 2, UnitCost = 2400, Price = 2600, PrevStock = 5 },
                new { ProductId = 1, ProductCode = "AST-LAP", ProductName = "Laptop", UnitOfMeasuresId = 2, Qty = 1, UnitCost = 2400, Price = 2600 },
            },
        });
        using var context = await SignedIn();
        var page = context.Open($"/SAL/AssetsSaleQoutation/{quotation["id"]}");
        page.WaitForAssertion(() => Assert.Contains("AST-LAP", page.Find(".e-grid tbody").TextContent), Wait);
        // Finds the first data row's fourth visible cell, skipping columns hidden with e-hide. The
        // cell is found again on each call because the grid re-renders while it is edited.
        AngleSharp.Dom.IElement QtyCell() => page.FindAll(".e-grid tbody tr.e-row").First(r => r.QuerySelector("td.e-rowcell") != null).QuerySelectorAll("td.e-rowcell:not(.e-hide)")[3];

        // More than the stock of 5 is refused first, then the first line is saved at 5 and approved.
        foreach (var qty in new[] { "9", "5" })
        {
            // The cell is clicked first so its editor input appears.
            page.Act(QtyCell, c => c.Click());
            page.Act(() => QtyCell().QuerySelector("input"), i => i.Change(qty));
            // The note changes on each pass, so each Save carries an edit.
            page.Act("textarea", t => t.Change("For the client " + qty));
            await Press(page, "Save");
        }
        await Press(page, "Approve");
        // RE-ORDER is pressed only after approval and navigates to the new purchase order.
        await Press(page, "RE-ORDER");

        var navigation = context.Services.GetRequiredService<NavigationManager>();
        page.WaitForAssertion(() => Assert.Matches(@"/PurchaseOrders/\d+", navigation.Uri), Wait);
        var reorder = JsonNode.Parse(await host.CreateClient().GetStringAsync("api/AssetsDocument/Header/" + navigation.Uri.Split('/').Last()))!;
        // Each line is reordered less its own stock. The first takes 5 − 5 = 0, and the second,
        // with no stock recorded, keeps 1 − 0 = 1.
        Assert.Equal(new[] { 0.0, 1.0 }, reorder["documentDetails"]!.AsArray().Select(l => (double)l!["qty"]!));
    }

    /// <summary>
    /// Posts the record as JSON with a fresh client and throws on any non-success status. It
    /// returns the parsed reply, from which tests read id and referenceNumber.
    /// </summary>
    private async Task<JsonNode> Store(string route, object record)
    {
        var reply = await host.CreateClient().PostAsJsonAsync(route, record);
        reply.EnsureSuccessStatusCode();
        return JsonNode.Parse(await reply.Content.ReadAsStringAsync())!;
    }

    /// <summary>
    /// Clicks the first button whose trimmed text matches exactly. The lookup runs inside ActAsync
    /// and the click handler is awaited.
    /// </summary>
    private static Task Press(IRenderedComponent<Error> page, string text) =>
        page.ActAsync(() => page.FindAll("button").FirstOrDefault(b => b.TextContent.Trim() == text), b => b.ClickAsync(new MouseEventArgs()));

    [Fact]
    public async Task A_delivery_order_from_an_internal_location_is_stored_with_that_location_as_its_source()
    {
        using var context = await SignedIn();
        var page = Screen<DeliveryOrderDetails>(context);
        // The radio button choosing an internal location as the source appears once the page has
        // loaded.
        page.WaitForAssertion(() => Assert.NotEmpty(page.FindAll("input[name=Source][value=true]")), Wait);

        page.Find("input[name=Source][value=true]").Change(true);

        // The supplier's field gives way to the source location's, under its own name.
        AngleSharp.Dom.IElement Source() => page.FindAll(".grid-item").First(g => g.QuerySelector(".field-name")!.TextContent.Trim() == "Source" && g.QuerySelector("input.e-dropdownlist") != null);
        page.WaitForAssertion(() => Source(), Wait);
        // Once the source is a location, no field label mentions Supplier.
        Assert.DoesNotContain(page.FindAll(".field-name"), f => f.TextContent.Contains("Supplier"));
        page.Act(() => Source().QuerySelector("input.e-dropdownlist"), i => i.Click());
        page.Act(() => page.FindAll("li.e-list-item").FirstOrDefault(li => li.TextContent.Contains("City Shop")), li => li.MouseDown());
        // The enabled-only selector adds a line only after a source is chosen.
        page.Act("button[title=Add]:not([disabled])", b => b.Click());
        page.Act("input[id^='ProductCode_']", i => i.Change("CUP-50"));
        page.Act("input[id^='Qty_']:not([disabled])", i => i.Change("4"));
        await Press(page, "Save");

        var navigation = context.Services.GetRequiredService<NavigationManager>();
        page.WaitForAssertion(() => Assert.Matches(@"/DeliveryOrders/\d+", navigation.Uri), Wait);
        var order = JsonNode.Parse(await host.CreateClient().GetStringAsync("api/PurchaseOrder/Header/" + navigation.Uri.Split('/').Last()))!;
        // The chosen location is stored in the order's supplier fields: City Shop's id 2 and its
        // name.
        Assert.Equal(2, (int)order["supplierId"]!);
        Assert.Equal("City Shop", (string)order["supplierName"]!);
        Assert.Equal("CUP-50", (string)order["documentDetails"]![0]!["productCode"]!);
    }

    [Fact]
    public async Task A_bill_settlement_takes_the_lines_of_the_goods_received_note_it_references()
    {
        var grn = await Store("api/Grn/v2", new
        {
            DocumentTypeId = 3, SupplierId = 3, TargetLocationId = 1, CurrencyId = 1, DocumentDate = DateTime.Today,
            StockDetails = new[] { new { ProductId = 3, ProductCode = "CUP-50", ProductName = "Paper Cups (50)", Qty = 6, UnitCost = 5, UnitOfMeasuresId = 1, LocationId = 1 } },
        });
        using var context = await SignedIn();
        var page = Screen<BillsSettlementDetails>(context);
        // Finds the grid item labelled GRN Reference. The ?. step skips grid items that have no
        // field-name label.
        AngleSharp.Dom.IElement Reference() => page.FindAll(".grid-item").First(g => g.QuerySelector(".field-name")?.TextContent.Trim() == "GRN Reference");
        // The wait ends once the reference box's buttons have rendered.
        page.WaitForAssertion(() => Assert.NotEmpty(Reference().QuerySelectorAll("button")), Wait);

        // The reference is typed and fetched with the box's last button (the first one browses).
        page.Act(() => Reference().QuerySelector("input"), i => i.Change((string)grn["referenceNumber"]!));
        // The last button of the box fetches the typed reference.
        await page.ActAsync(() => Reference().QuerySelectorAll("button").Last(), b => b.ClickAsync(new MouseEventArgs()));
        page.WaitForAssertion(() => Assert.Contains("CUP-50", page.Find(".e-grid tbody").TextContent), Wait);
        await Press(page, "Save");

        var navigation = context.Services.GetRequiredService<NavigationManager>();
        page.WaitForAssertion(() => Assert.Matches(@"/BillSettlement/\d+", navigation.Uri), Wait);
        var settlement = JsonNode.Parse(await host.CreateClient().GetStringAsync("api/Grn/Header/" + navigation.Uri.Split('/').Last()))!;
        // The settlement is stored as document type 38 with a BST- reference. It keeps the note's
        // reference and takes its line's quantity of 6.
        Assert.Equal(38, (int)settlement["documentTypeId"]!);
        Assert.StartsWith("BST-", (string)settlement["referenceNumber"]!);
        Assert.Equal((string)grn["referenceNumber"], (string)settlement["documentRefNumber"]!);
        Assert.Equal(6, (double)settlement["stockDetails"]![0]!["qty"]!);
    }

    [Fact]
    public async Task A_transfer_received_from_a_sent_ones_reference_is_stored_and_listed()
    {
        // A second sent transfer, with a different product and destination, is stored so that the
        // reference must pick out the right one.
        await Store("api/Transfer", new { DocumentTypeId = 11, SourceId = 1, DestinationId = 3, DocumentDate = DateTime.Today, StockDetails = new[] { new { ProductId = 1, ProductCode = "RICE-5", Qty = 2 } } });
        var sent = await Store("api/Transfer", new { DocumentTypeId = 11, SourceId = 1, DestinationId = 2, DocumentDate = DateTime.Today, StockDetails = new[] { new { ProductId = 3, ProductCode = "CUP-50", Qty = 5 } } });
        using var context = await SignedIn();
        var page = Screen<GrnDetailsTransferReceive>(context);
        // Two retrieve boxes render. The second, at index 1, takes transfer references.
        page.WaitForAssertion(() => Assert.Equal(2, page.FindAll(".retreive-div").Count), Wait);

        // The reference is taken in the page's own retrieve box, the one for transfers.
        page.Act(() => page.FindAll(".retreive-div")[1].QuerySelector("input"), i => i.Change((string)sent["referenceNumber"]!));
        await page.ActAsync(() => page.FindAll(".retreive-div")[1].QuerySelector("button"), b => b.ClickAsync(new MouseEventArgs()));
        page.WaitForAssertion(() => Assert.Contains("CUP-50", page.Find(".e-grid tbody").TextContent), Wait);
        await Press(page, "Save");

        var navigation = context.Services.GetRequiredService<NavigationManager>();
        page.WaitForAssertion(() => Assert.Matches(@"/TransfersReceive/\d+", navigation.Uri), Wait);
        var received = JsonNode.Parse(await host.CreateClient().GetStringAsync("api/Transfer/" + navigation.Uri.Split('/').Last()))!;
        // The receipt is document type 15, refers to the sent transfer, and keeps that transfer's
        // destination, 2.
        Assert.Equal(15, (int)received["documentTypeId"]!);
        Assert.Equal((string)sent["referenceNumber"], (string)received["documentRefNumber"]!);
        Assert.Equal(2, (int)received["destinationId"]!);
        // The receipts list is rendered in the same context and must show the new receipt's
        // reference.
        var list = Screen<GrnsTransferReceive>(context);
        list.WaitForAssertion(() => Assert.Contains((string)received["referenceNumber"]!, list.Markup), Wait);
    }

    [Fact]
    public async Task A_sent_transfer_already_delivered_is_not_taken_into_a_new_receipt()
    {
        // Delivered (17): the transfer has left transit, received once already.
        var sent = await Store("api/Transfer", new { DocumentTypeId = 11, DocumentStatusId = 17, SourceId = 1, DestinationId = 2, DocumentDate = DateTime.Today, StockDetails = new[] { new { ProductId = 3, ProductCode = "CUP-50", Qty = 5 } } });
        using var context = await SignedIn();
        var page = Screen<GrnDetailsTransferReceive>(context);
        page.WaitForAssertion(() => Assert.Equal(2, page.FindAll(".retreive-div").Count), Wait);

        // The delivered transfer's reference is entered in the transfer retrieve box, as in the
        // previous test.
        page.Act(() => page.FindAll(".retreive-div")[1].QuerySelector("input"), i => i.Change((string)sent["referenceNumber"]!));
        await page.ActAsync(() => page.FindAll(".retreive-div")[1].QuerySelector("button"), b => b.ClickAsync(new MouseEventArgs()));

        // The receipt stays empty, its retrieve box still offered.
        Assert.Equal(2, page.FindAll(".retreive-div").Count);
        Assert.Empty(page.FindAll(".e-grid tbody"));
    }

    [Fact]
    public async Task A_quick_transfer_takes_two_scanned_products_into_its_draft()
    {
        using var context = await SignedIn();
        var page = Screen<QuickTransfer>(context);
        // The page has loaded today's drafts once it knows the user's default location.
        page.WaitForAssertion(() => Assert.NotEqual(0, page.FindComponent<QuickTransfer>().Instance.DefaultLocation), Wait);
        // Another test's draft of today may be open; a new transfer starts clear (the button waits for a saved one).
        if (page.FindAll("h3").All(h => h.TextContent.Trim() != "New Transfer"))
        {
            await Press(page, "New Transfer");
        }
        // Both location dropdowns must be enabled before picking.
        page.WaitForAssertion(() => Assert.Equal(2, page.FindAll("input.e-dropdownlist:not([disabled])").Count), Wait);

        // The first box gets City Shop and the second gets Main Warehouse.
        foreach (var (box, location) in new[] { (0, "City Shop"), (1, "Main Warehouse") })
        {
            page.Act(() => page.FindAll("input.e-dropdownlist")[box], i => i.Click());
            page.Act(() => page.FindAll("li.e-list-item").FirstOrDefault(li => li.TextContent.Contains(location)), li => li.MouseDown());
        }
        foreach (var (barcode, name) in new[] { ("6280000000028", "Olive Oil 1L"), ("6280000000035", "Paper Cups (50)") })
        {
            // The barcode input is used only while enabled. After each scan the product card must
            // show the expected name before the line is saved.
            page.Act("input[placeholder=Barcode]:not([disabled])", i => i.Change(barcode));
            page.WaitForAssertion(() => Assert.Contains(name, page.Find(".Product-info-Card").TextContent), Wait);
            await Press(page, "Save");
        }

        // The saved draft keeps its two locations, so the second product joins the first.
        Steps.Eventually(() => Assert.Contains(JsonNode.Parse(host.CreateClient().GetStringAsync("api/Transfer").GetAwaiter().GetResult())!.AsArray(),
            t => (int)t!["sourceId"]! == 2 && (int)t["destinationId"]! == 1 && t["stockDetails"]!.AsArray().Count == 2));
    }

    [Fact]
    public async Task The_document_browse_of_a_goods_received_note_shows_a_tab_with_its_list_for_each_source_type()
    {
        using var context = await SignedIn();
        // The browse is given the DeliveryNote document type, which decides the tabs it offers.
        var browse = Screen<TransactionListBrowse>(context, p => p.Add(b => b.DocumentTypeId, DocumentTypes.DeliveryNote));
        // The magnifying-glass button opens the browse.
        browse.Act(() => browse.FindAll("button").First(b => b.QuerySelector("i.fa-magnifying-glass") != null), b => b.Click());

        // The tab titles must match exactly and in this order. The active tab then lists documents
        // with a Reference Number column.
        browse.WaitForAssertion(() => Assert.Equal(new[] { "Purchase order", "Planned purchase order" },
            browse.FindAll(".e-tab-header .e-toolbar-item").Select(t => t.TextContent.Trim())), TimeSpan.FromSeconds(10));
        browse.WaitForAssertion(() => Assert.Contains("Reference Number", browse.Find(".e-tab .e-item.e-active").TextContent), TimeSpan.FromSeconds(10));
    }

    [Fact]
    public async Task An_opening_balance_takes_a_sheets_two_lines_and_refuses_a_sheet_without_the_product_column()
    {
        using var context = await SignedIn();
        // The toast container is rendered in the same context, so the error message can be read
        // from its markup.
        var toasts = context.Render<BlazoredToasts>();
        var page = Screen<OpeningBalanceDetail>(context);
        // Import Excel sits under the Actions menu.
        await Press(page, "Actions");
        await Press(page, "Import Excel");

        // Read by position, a sheet of quantities and costs leaves the third column, the cost, empty.
        Upload(page, new object[] { 10, 5.2 }, new object[] { 4, 3.75 });
        await Press(page, "Save Items");
        // The refusal is shown as a toast, not in the page.
        toasts.WaitForAssertion(() => Assert.Contains("Missing column: Cost", toasts.Markup), Wait);

        Upload(page, new object[] { "CUP-50", 10, 5.2 }, new object[] { "PLT-20", 4, 3.75 });
        await Press(page, "Save Items");
        // The imported lines must appear in the sheet's row order.
        page.WaitForAssertion(() => Assert.Equal(new[] { "CUP-50", "PLT-20" }, page.FindAll("input[id^='ProductCode_']").Select(i => i.GetAttribute("value"))), Wait);
        await Press(page, "Save");

        // Polls the stored documents of type 13 until one has exactly the two imported lines, with
        // their codes, quantities and costs in order.
        Steps.Eventually(() => Assert.Contains(JsonNode.Parse(host.CreateClient().GetStringAsync("api/Grn/ListDocumentHeaders?typeId=13").Result)!["Items"]!.AsArray(),
            h => h!["stockDetails"]!.AsArray().Select(l => ((string)l!["productCode"], (double)l["qty"]!, (double)l["unitCost"]!))
                .SequenceEqual(new[] { ("CUP-50", 10.0, 5.2), ("PLT-20", 4.0, 3.75) })));
    }

    /// <summary>Gives the import dialog a sheet of these rows.</summary>
    private static void Upload(IRenderedComponent<Error> page, params object[][] rows)
    {
        // Builds an .xlsx workbook in memory with NPOI, one sheet row per given row.
        var workbook = new XSSFWorkbook();
        var sheet = workbook.CreateSheet("Lines");
        for (int r = 0; r < rows.Length; r++)
        {
            var row = sheet.CreateRow(r);
            for (int c = 0; c < rows[r].Length; c++)
            {
                // Strings become text cells. Every other value is converted to double, so 10 and
                // 5.2 are both numeric cells.
                if (rows[r][c] is string text) row.CreateCell(c).SetCellValue(text); else row.CreateCell(c).SetCellValue(Convert.ToDouble(rows[r][c]));
            }
        }
        using var file = new MemoryStream();
        // The true argument leaves the stream open, so ToArray can still read it.
        workbook.Write(file, true);
        // The upload waits for the dialog's file input. It then waits for the Save Items button,
        // which shows that the file was taken.
        page.WaitForAssertion(() => Assert.NotEmpty(page.FindComponents<InputFile>()), Wait);
        page.FindComponent<InputFile>().UploadFiles(InputFileContent.CreateFromBinary(file.ToArray(), "lines.xlsx"));
        page.WaitForAssertion(() => Assert.Contains(page.FindAll("button"), b => b.TextContent.Trim() == "Save Items"), Wait);
    }

    [Fact]
    public async Task Moving_a_routes_source_past_the_chosen_destination_clears_the_destination()
    {
        using var context = await SignedIn();
        var page = Screen<NewAddNewTransfer>(context);
        // Choosing the first radio option brings up three location dropdowns. The route uses the
        // second and third.
        page.Act(() => page.FindAll("input.e-radio")[0], r => r.Change(true));
        page.WaitForAssertion(() => Assert.Equal(3, page.FindAll("input.e-dropdownlist").Count), Wait);
        // Opens the given dropdown by index and picks the first item whose text contains the
        // location.
        void Pick(int list, string location)
        {
            page.Act(() => page.FindAll("input.e-dropdownlist")[list], i => i.Click());
            page.Act(() => page.FindAll("li.e-list-item").First(li => li.TextContent.Contains(location)), li => li.MouseDown());
        }

        // Route: Main Warehouse, City Shop, Harbour Store.
        Pick(1, "Main Warehouse");
        Pick(2, "City Shop");
        Pick(1, "City Shop");

        // A missing value attribute is treated as empty.
        page.WaitForAssertion(() => Assert.Equal("", page.FindAll("input.e-dropdownlist")[2].GetAttribute("value") ?? ""), Wait);
    }

    [Fact]
    public async Task An_asset_its_location_holds_none_of_yet_is_taken_onto_an_asset_purchase_orders_line()
    {
        using var context = await SignedIn();
        var page = Screen<AssetsPODetails>(context);
        await page.ActAsync(() => page.Find("input[placeholder='Search Suppliers By Name/Code']"), i => i.InputAsync(new ChangeEventArgs { Value = "Desert" }));
        await page.ActAsync(() => page.FindAll("li.e-list-item").First(li => li.TextContent.Contains("Desert Foods Supply")), li => li.MouseDownAsync(new MouseEventArgs()));
        // The City Shop has received no laptop yet, so it has no latest price for one.
        page.Act(() => page.FindAll("input.e-dropdownlist").FirstOrDefault(i => i.GetAttribute("value") == "Main Warehouse"), i => i.Click());
        page.Act(() => page.FindAll("li.e-list-item").First(li => li.TextContent.Contains("City Shop")), li => li.MouseDown());
        page.Act("button[title=Add]", b => b.Click());
        // Clicking the sixth cell of the inserted row puts it into edit so that the product browse
        // button appears.
        page.Act(() => page.FindAll("tr.e-insertedrow td")[5], c => c.Click());
        page.Act(() => page.FindAll("button.blue-button").FirstOrDefault(b => b.QuerySelector("i.fa-magnifying-glass") != null), b => b.Click());
        // Double-clicking the AST-LAP row in the browse puts that asset on the line.
        page.Act(() => page.FindAll("tr").FirstOrDefault(r => r.TextContent.Contains("AST-LAP")), r => r.DoubleClick());

        // The line must show the laptop's name even though City Shop holds none yet.
        page.WaitForAssertion(() => Assert.Contains("Laptop 14in", page.Find("tr.e-insertedrow").TextContent), Wait);
    }
}
