/*
 * Exercises the accounting pages end to end through bUnit against a shared in-memory host fixture,
 * which both serves the HTTP API the pages call and is read back by the tests to check what was
 * stored. Each test renders a page inside the Error component, drives it through its markup or by
 * calling its component methods on the renderer's dispatcher, and then asserts on the markup and
 * on the records the API returns. Tests that need exact totals or ids make their own host with
 * `new StandInHost()`, so rows added by other tests sharing the class fixture cannot change their
 * sums. Some records are created first through the HTTP client or the client-side services, and
 * the page is rendered only afterwards so that it loads them.
 */
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Nodes;
using Blazored.Toast.Services;
using Bunit;
using EldeLin.Blazor.Shared.AccountingPages;
using EldeLin.Blazor.Shared.AccountingPages.Components;
using EldeLin.Blazor.Shared.AccountingPages.Customers;
using EldeLin.Blazor.Shared.AccountingPages.Payroll;
using EldeLin.Blazor.Shared.AccountingPages.Point_of_sale;
using EldeLin.Blazor.Shared.AccountingPages.Products;
using EldeLin.Blazor.Shared.AccountingPages.Suppliers;
using EldeLin.Blazor.Shared.Areas.Accounting;
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.FixedAssets;
using EldeLin.Blazor.Shared.FixedAssets.AssetsInformation;
using EldeLin.Blazor.Shared.FixedAssets.AssetsInformation.Components;
using EldeLin.Blazor.Shared.FixedAssets.Reports;
using EldeLin.Blazor.Shared.Pages;
using EldeLin.Blazor.Shared.Pages.HR;
using EldeLin.Blazor.Shared.Services.InventoryServices;
using EldeLin.Blazor.Shared.Shared;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.ViewModels.Accounting.Payroll;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using Syncfusion.Blazor.Grids;

namespace EldeLin.Tests;

/// <summary>
/// Accounting II: customers, suppliers, vouchers and payments, payroll and HR, point of sale and
/// assets in accounting, signed in as the stand-in's user.
/// </summary>
public class Accounting2Tests : IClassFixture<StandInHost>
{
    /// <summary>
    /// Upper bound for every WaitForAssertion and WaitForState here; pages load their data
    /// asynchronously from the host, so their first render is usually incomplete.
    /// </summary>
    private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);
    /// <summary>
    /// The class fixture is shared by all tests in this class, so data one test stores can be seen
    /// by the next; assertions on it look for specific names rather than exact counts.
    /// </summary>
    private readonly StandInHost host;

    /// <summary>
    /// xUnit passes in the single StandInHost instance created for IClassFixture.
    /// </summary>
    public Accounting2Tests(StandInHost host) => this.host = host;

    /// <summary>
    /// Each call gives a new bUnit context whose services reach the host as the signed-in user; the
    /// callers dispose it with using.
    /// </summary>
    private BunitContext SignedIn() => host.SignedIn();

    /// <summary>
    /// Renders Error with TScreen as its child content, so errors the screen raises go through the
    /// same wrapper as in the app; a null parameters builder is replaced with one that adds
    /// nothing.
    /// </summary>
    private static IRenderedComponent<Error> Screen<TScreen>(BunitContext context, Action<ComponentParameterCollectionBuilder<TScreen>> parameters = null) where TScreen : IComponent =>
        context.Render<Error>(p => p.AddChildContent(parameters ?? (_ => { })));

    /// <summary>The stand-in's records, read off the renderer's context (a check inside WaitFor runs on it).</summary>
    private JsonNode Stored(string route) => JsonNode.Parse(Task.Run(() => host.CreateClient().GetStringAsync(route)).Result)!;

    /// <summary>
    /// Adds a customer through the dialog's own name input and footer button, then checks both the
    /// list markup and the stored record.
    /// </summary>
    [Fact]
    public void A_customer_added_through_the_customers_dialog_is_listed_and_stored()
    {
        // Disposed at the end so the renderer and its services do not leak into later tests.
        using var context = SignedIn();
        // The customers list and its add dialog are rendered together; the dialog is found as a
        // child component below.
        var screen = Screen<CustomersComp>(context);
        screen.WaitForAssertion(() => Assert.Contains("Al Noor Supermarket", screen.Markup), Wait);
        // The dialog instance is held so that Open can be called on it and its model can be set
        // directly.
        var dialog = screen.FindComponent<AddCustomerDialog>();
        // The dialog draws its contacts' columns with the words it loads itself.
        dialog.WaitForState(() => dialog.Instance.CDictionary.Count > 0, Wait);

        // Open changes component state, so it runs through InvokeAsync on the renderer's
        // dispatcher and is waited on before the input is touched.
        screen.InvokeAsync(() => dialog.Instance.Open(0, true, true)).Wait();
        // Change raises the input's change event, which puts the name into the dialog's Customer
        // model.
        dialog.Act("#CustomerName", i => i.Change("Palm Bakery"));
        // The currency is set on the model directly instead of through its dropdown, which keeps
        // the test on the save path.
        dialog.Instance.Customer.CurrencyId = 1;
        // The Act overload that takes a Func looks the button up when it runs; First throws if no
        // footer button reads Add.
        screen.Act(() => screen.FindAll(".e-footer-content button").First(b => b.TextContent.Trim() == "Add"), b => b.Click());

        // The list shows the new customer once the save has completed and the list has redrawn.
        screen.WaitForAssertion(() => Assert.Contains("Palm Bakery", screen.Markup), Wait);
        // The stored record must carry both the name and currency 1, which shows that the value
        // set directly on the model reached the request.
        Steps.Eventually(() => Assert.Contains(Stored("api/Customer").AsArray(), c => (string)c!["customerName"] == "Palm Bakery" && (int)c["currencyId"]! == 1));
    }

    /// <summary>
    /// Checks that a second save of the same new grid row, started while the first is still waiting
    /// on the server, does not store a second group.
    /// </summary>
    [Fact]
    public void A_partner_group_saved_twice_before_the_server_answers_is_stored_once()
    {
        // A fresh context so this grid's state starts empty of edits.
        using var context = SignedIn();
        // PartnerTypeId 1 is the only parameter; the grid is expected to list a group of that type
        // before editing begins.
        var screen = Screen<PartnerGroupAcc>(context, p => p.Add(g => g.PartnerTypeId, 1));
        screen.WaitForAssertion(() => Assert.Contains("Wholesale clients", screen.Markup), Wait);
        // The grid's toolbar add button; its id is the grid ID "Groups" followed by "_add".
        screen.Act("#Groups_add", b => b.Click());
        // Fills the first input of the added row, which the test expects to hold the group name.
        screen.Act("#Groups tr.e-addedrow input", i => i.Change("Harbour Traders"));

        // Enter pressed twice on the new row in one turn: the second press comes while the first save waits for the server.
        screen.InvokeAsync(() =>
        {
            // Both presses run inside one dispatcher call, so no render or server reply can come
            // between them.
            screen.Find("#Groups tr.e-addedrow").KeyDown(Key.Enter);
            // Found again rather than reused, since the first press may already have changed the
            // row.
            screen.Find("#Groups tr.e-addedrow").KeyDown(Key.Enter);
        }).Wait();

        // The row only reaches the tbody once a save has finished.
        screen.WaitForAssertion(() => Assert.Contains("Harbour Traders", screen.Find("#Groups tbody").TextContent), Wait);
        // Gives any second save time to reach the server before the stored records are counted.
        Thread.Sleep(1000);
        // Single fails on zero or two matches, so one stored group is the only passing case.
        Assert.Single(Stored("api/PartnerGroup").AsArray(), g => (string)g!["partnerGroupName"] == "Harbour Traders");
    }

    /// <summary>
    /// A save without a currency must leave the stored count unchanged, and the same dialog must
    /// then save once a currency is set.
    /// </summary>
    [Fact]
    public void A_supplier_is_not_saved_without_a_currency()
    {
        using var context = SignedIn();
        // The suppliers list and its dialog render together; the dialog is looked up as a child
        // below.
        var screen = Screen<SuppliersComp>(context);
        screen.WaitForAssertion(() => Assert.Contains("Desert Foods Supply", screen.Markup), Wait);
        var dialog = screen.FindComponent<AddSupplierDialog>();
        // The dialog loads its own words for its contacts' columns; it is not used until they are
        // there.
        dialog.WaitForState(() => dialog.Instance.CDictionary.Count > 0, Wait);
        // Counted before the dialog is opened, so the first save can be compared against it
        // exactly.
        int before = Stored("api/Supplier").AsArray().Count;

        // Opened on the dispatcher because Open changes the dialog's state.
        screen.InvokeAsync(() => dialog.Instance.Open(0, true)).Wait();
        dialog.Act("#SupplierName", i => i.Change("Harbor Metals"));
        // Save is awaited through InvokeAsync and Wait, so the store can be read straight after
        // without retrying.
        screen.InvokeAsync(dialog.Instance.Save).Wait();
        // The count is unchanged because the missing currency stops the save.
        Assert.Equal(before, Stored("api/Supplier").AsArray().Count);

        // Currency 2 is set on the same model, and the test expects it to be stored with the name
        // USD.
        dialog.Instance.Supplier.CurrencyId = 2;
        // The second save reuses the name already typed, so only the currency differs from the
        // refused attempt.
        screen.InvokeAsync(dialog.Instance.Save).Wait();
        screen.WaitForAssertion(() => Assert.Contains("Harbor Metals", screen.Markup), Wait);
        // The stored supplier carries the currency's name as well as the name it was given.
        Assert.Contains(Stored("api/Supplier").AsArray(), s => (string)s!["supplierName"] == "Harbor Metals" && (string)s["currencyName"] == "USD");
    }

    /// <summary>
    /// Extra currencies picked for a new supplier are stored on saving; for an existing supplier
    /// each pick or removal is stored straight away.
    /// </summary>
    [Fact]
    public void The_supplier_dialogs_currency_list_stores_a_new_suppliers_currencies_on_saving_and_an_existing_ones_at_once()
    {
        // A fresh context, so the multiselect starts with no chips from an earlier test.
        using var context = SignedIn();
        var screen = Screen<SuppliersComp>(context);
        screen.WaitForAssertion(() => Assert.Contains("Global Packaging Ltd", screen.Markup), Wait);
        // The dialog is looked up so that Open and Save can be called on it.
        var dialog = screen.FindComponent<AddSupplierDialog>();
        dialog.WaitForState(() => dialog.Instance.CDictionary.Count > 0, Wait);
        // Opens the multiselect popup with a click on its input, then picks the list item whose
        // data-value is the currency id; a mousedown is what selects an item.
        void Pick(string currencyId)
        {
            dialog.Act(".e-multiselect input", i => i.Click());
            dialog.Act($"li.e-list-item[data-value='{currencyId}']", li => li.MouseDown());
        }
        // Reads a supplier's stored extra currencies through the host's route.
        JsonArray Currencies(int supplierId) => Stored($"api/Supplier/{supplierId}/Currencies").AsArray();

        // Supplier id 0 opens the dialog for a new supplier.
        screen.InvokeAsync(() => dialog.Instance.Open(0, true)).Wait();
        dialog.Act("#SupplierName", i => i.Change("Coastal Steel"));
        // The main currency is set on the model directly; the two picks below are the extra
        // currencies.
        dialog.Instance.Supplier.CurrencyId = 1;
        // Picks are made before the save, while the new supplier has no id yet.
        Pick("2");
        Pick("3");
        // Saving stores the supplier first; the currencies picked earlier are expected to be
        // stored with it.
        screen.InvokeAsync(dialog.Instance.Save).Wait();
        // The new supplier's id is taken from the store, since the dialog does not return it;
        // Single fails if the name was stored twice.
        int added = (int)Stored("api/Supplier").AsArray().Single(s => (string)s!["supplierName"] == "Coastal Steel")!["id"]!;
        // Sorted before comparing, so the order in which currencies were stored does not matter:
        // picks 2 and 3 give [2, 3].
        Assert.Equal(new[] { 2, 3 }, Currencies(added).Select(c => (int)c!["CurrencyId"]!).Order());

        // Global Packaging trades in SAR besides its USD: EUR is added and SAR taken off as they are picked.
        screen.InvokeAsync(() => dialog.Instance.Open(4, true)).Wait();
        // The existing currency chips arrive with the supplier's data, so the test waits for SAR
        // before making any change.
        dialog.WaitForAssertion(() => Assert.Contains("SAR", dialog.Find(".e-multiselect").TextContent), Wait);
        // Adds currency 3 to the existing supplier.
        Pick("3");
        // Removes the SAR chip with a mousedown on its close icon; Single fails if more than one
        // chip shows SAR.
        dialog.Act(() => dialog.FindAll(".e-multiselect .e-chips").Single(c => c.TextContent.Contains("SAR")).QuerySelector(".e-chips-close"), x => x.MouseDown());
        // Only currency 3 is left: it was added, SAR was taken off, and no save was called.
        Steps.Eventually(() => Assert.Equal(new[] { 3 }, Currencies(4).Select(c => (int)c!["CurrencyId"]!)));
    }

    /// <summary>
    /// A bill made from a goods receipt takes its stock, service and additional cost lines from the
    /// receipt, while a bill posted directly shows only the lines it was given.
    /// </summary>
    [Fact]
    public void A_bill_made_from_a_goods_receipt_totals_its_net_and_shows_its_service_and_cost_lines_and_a_bill_entered_in_accounting_its_own()
    {
        // A plain HTTP client on the shared host, used to set data up before any page renders.
        var client = host.CreateClient();
        // Creates a "Customs" cost setup and reads back its id, so the receipt's additional cost
        // below points at an existing setup.
        int setup = (int)JsonNode.Parse(client.PostAsJsonAsync("api/AdditionalCostSetup", new { CostsName = "Customs" }).Result.Content.ReadAsStringAsync().Result)!["id"]!;
        using var context = SignedIn();
        // The client-side goods receipt service from the signed-in context, so the receipt and
        // bill are made through the same calls the pages use.
        var notes = context.Services.GetRequiredService<IGrnService>();
        // One stock line of 6 × 5 = 30 with 4.5 tax, one 40 service line and a 25 additional cost.
        var grn = new GrnHeader
        {
            DocumentTypeId = 3, SupplierId = 3, TargetLocationId = 1, CurrencyId = 1, DocumentDate = DateTime.Today, DocumentStatusId = 8,
            StockDetails = { new GrnDetail { ProductId = 3, ProductCode = "CUP-50", ProductName = "Paper Cups (50)", Qty = 6, UnitCost = 5, Amount = 30, TaxAmount = 4.5 } },
            StockServiceDetails = { new Blazor.Shared.ViewModels.StockServiceDetailView { ServiceId = 1, Description = "Forklift unloading", Qty = 1, Price = 40, TotalAmount = 40 } },
            AdditionalCosts = { new Blazor.Shared.ViewModels.AdditionalCostView { AdditionalCostSetupId = (byte)setup, CurrencyId = 1, CurrencyRate = 1, FxAmount = 25 } },
        };
        // The header is created first and its id is kept on the same object, since
        // CreateGrnVoucher works from that id.
        grn.Id = notes.CreateGrnHeader(grn).Result.Id;
        // Returns the id of the bill made from the receipt; the page below opens it by that id.
        int billId = notes.CreateGrnVoucher(grn).Result;
        // Clicks the first div whose text starts with the tab's caption; the captions carry a
        // count, such as "Service Lines (1)".
        void Open(IRenderedComponent<Error> screen, string tab) =>
            screen.Act(() => screen.FindAll("div").First(d => d.TextContent.StartsWith(tab)), d => d.Click());

        // The bill opens by Id and loads its lines from the host.
        var bill = Screen<BillEntry>(context, p => p.Add(b => b.Id, billId));
        // The tab captions only show counts once the lines have loaded, so this wait also covers
        // the total checked below.
        bill.WaitForAssertion(() => Assert.Contains("Service Lines (1)", bill.Markup), Wait);
        Assert.Contains("Additional Cost Lines (1)", bill.Markup);
        // Its lines are the receipt's, so its total is the net the receipt's page shows (Net Inc. Tax: 34.5 + 25 + 40).
        Assert.Contains($"{grn.TotalAmount + grn.AdditionalCharges + grn.ServiceSum} SAR", bill.Find(".voucher-totals").TextContent);
        // Lines under a tab are only in the markup once that tab is opened.
        Open(bill, "Service Lines");
        bill.WaitForAssertion(() => Assert.Contains("Forklift unloading", bill.Markup), Wait);
        Open(bill, "Additional Cost Lines");
        bill.WaitForAssertion(() => Assert.Contains("Customs", bill.Markup), Wait);

        // A bill posted directly over HTTP with one line of item type 4, which the test expects to
        // find under Service Lines.
        var native = JsonNode.Parse(client.PostAsJsonAsync("api/Bill", new
        {
            DocumentTypeId = 8, DocumentBranchId = 1, PartnerId = 3, CurrencyId = 1, CurrencyName = "SAR", VoucherDate = DateTime.Today,
            VoucherItems = new[] { new { VouhcreItemTypeId = 4, AccountId = 9, AccountName = "Rent", Description = "Window cleaning", Qty = 1, UnitCost = 90, Amount = 90 } },
        }).Result.Content.ReadAsStringAsync().Result)!;
        // The id comes from the host's response to the post.
        var own = Screen<BillEntry>(context, p => p.Add(b => b.Id, (int)native["id"]!));
        own.WaitForAssertion(() => Assert.Contains("Service Lines (1)", own.Markup), Wait);
        // Opening the tab shows this bill's own line, not any line from a receipt.
        Open(own, "Service Lines");
        own.WaitForAssertion(() => Assert.Contains("Window cleaning", own.Markup), Wait);
    }

    /// <summary>
    /// An asset bill made from an asset receipt lists the receipt's assets and their total.
    /// </summary>
    [Fact]
    public void An_asset_bill_made_from_an_asset_receipt_shows_the_receipts_asset_lines()
    {
        var client = host.CreateClient();
        // A receipt of 2 laptops at 3500 each, created over HTTP before signing in.
        var receipt = JsonNode.Parse(client.PostAsJsonAsync("api/AssetGrn/V2", new
        {
            DocumentTypeId = 3, SupplierId = 4, TargetLocationId = 1, CurrencyId = 1, DocumentDate = DateTime.Today,
            StockDetails = new[] { new { ProductId = 1, ProductCode = "AST-LAP", ProductName = "Laptop 14in", Qty = 2, UnitCost = 3500 } },
        }).Result.Content.ReadAsStringAsync().Result)!;
        // The endpoint answers with the new bill's id as plain text, which is parsed for the
        // page's Id.
        string billId = client.GetStringAsync($"api/AssetsGrn/CreateGrnVoucher?headerId={receipt["id"]}&voucherDocumentTypeId=8").Result;
        using var context = SignedIn();

        // int.Parse throws if the response is not a number, so a failed bill creation stops the
        // test here.
        var bill = Screen<AssetBillEntry>(context, p => p.Add(b => b.Id, int.Parse(billId)));

        bill.WaitForAssertion(() => Assert.Contains("Laptop 14in", bill.Markup), Wait);
        // The total is 2 × 3500 = 7000, with the currency name after it.
        Assert.Contains("7000 SAR", bill.Markup);
    }

    /// <summary>
    /// A bill saved from a new page debits its expense account and credits account 12, which the
    /// test name calls the supplier's payable account, and then appears in the bills list.
    /// </summary>
    [Fact]
    public void A_saved_bill_books_its_expense_lines_against_the_suppliers_payable_account_and_is_listed()
    {
        using var context = SignedIn();
        // Id 0 opens the page for a new bill.
        var screen = Screen<BillEntry>(context, p => p.Add(b => b.Id, 0));
        screen.WaitForAssertion(() => Assert.Contains("Expense Lines", screen.Markup), Wait);
        // The page instance handles the supplier choice, while the AdvancedVoucher child holds the
        // header and the lines.
        var page = screen.FindComponent<BillEntry>().Instance;
        var voucher = screen.FindComponent<AdvancedVoucher>().Instance;

        // Every step runs in one dispatcher call, so the header, the line and the save see a
        // consistent state.
        screen.InvokeAsync(async () =>
        {
            // PartnerId is set before SupplierChosen, which receives the same header.
            voucher.voucherHeader.PartnerId = 3;
            await page.SupplierChosen(new SearchSuppliers.SupplierDTO { Id = 3, SupplierName = "Desert Foods Supply", CurrencyId = 1, DefaultTax = 3, PaymentTerms = new List<Blazor.Shared.ViewModels.PaymentTermView>() }, voucher.voucherHeader);
            // A new line of 2 × 750; TempKey gives it an identity before it has an id from the
            // server.
            var line = new VoucherItem { TempKey = Guid.NewGuid(), VouhcreItemTypeId = 1, AccountId = 9, AccountName = "Rent", Qty = 2, UnitCost = 750 };
            // CalculatePrice is called before the line is added, so its amounts are filled in when
            // Save reads it; the test expects 1500.
            voucher.CalculatePrice(line);
            voucher.ExpenseLines.Add(line);
            // Awaited within the dispatcher call, so the store can be read as soon as Wait
            // returns.
            await voucher.Save();
        }).Wait();

        // The bills route answers with an object that holds a list; the bill just saved is
        // expected to be the last entry.
        var bill = Stored("api/Bill").AsObject()["list"]!.AsArray().Last()!;
        var details = bill["voucherDetails"]!.AsArray();
        // 2 × 750 = 1500 debited to account 9.
        Assert.Contains(details, d => (int)d!["accountId"]! == 9 && (decimal)d["debit"]! == 1500);
        // The same 1500 credited to account 12 balances the entry.
        Assert.Contains(details, d => (int)d!["accountId"]! == 12 && (decimal)d["credit"]! == 1500);
        // Nothing is paid on it yet: the list reads it with the others, by the code and total the page sends none of.
        var list = Screen<BillEntries>(context);
        list.WaitForAssertion(() => Assert.Contains("Desert Foods Supply", list.Markup), Wait);
        // A bill already held by the host is listed beside the new one.
        Assert.Contains("BIL-0004", list.Markup);
        // The new bill's row is matched by the code the server gave it together with its 1500
        // total.
        Assert.Contains(list.FindAll("tr"), r => r.TextContent.Contains((string)bill["voucherCode"]!) && r.TextContent.Contains("1500"));
    }

    /// <summary>
    /// An invoice made from a delivery note is made only once for the note and shows the note's
    /// lines, and a bill made from a receipt shows only its own receipt's lines.
    /// </summary>
    [Fact]
    public void An_invoice_made_from_a_delivery_note_opens_with_the_notes_lines_and_is_made_once_and_bills_made_from_receipts_with_theirs()
    {
        // A host of its own, so the ids compared in the loop below are not shifted by documents
        // other tests create.
        using var own = new StandInHost();
        // Posts a receipt of the given document type with one line of 4 × 9 = 36 and returns its
        // id.
        int Receipt(int type, int productId, string product) => (int)JsonNode.Parse(own.CreateClient().PostAsJsonAsync("api/Grn/v2", new
        {
            DocumentTypeId = type, SupplierId = 2, TargetLocationId = 1, CurrencyId = 1, DocumentDate = DateTime.Today, DocumentStatusId = 8,
            StockDetails = new[] { new { ProductId = productId, ProductName = product, Qty = 4, Price = 9, Net = 36 } },
        }).Result.Content.ReadAsStringAsync().Result)!["id"]!;
        // Only Id is set on the header, and the voucher calls below work from that id.
        var header = new GrnHeader { Id = Receipt(27, 3, "Paper Cups (50)") };
        using var context = own.SignedIn();
        var notes = context.Services.GetRequiredService<IGrnService>();

        // Makes the invoice from the delivery note.
        int invoiceId = notes.CreateDeliveryNoteVoucher(header).Result;
        // A second call for the same note returns the same id instead of making another invoice.
        Assert.Equal(invoiceId, notes.CreateDeliveryNoteVoucher(header).Result);
        // The bills made from goods receipts are numbered past it, and each shows its own receipt's lines.
        int billId;
        // Receipts and their bills are made until a bill's id is no lower than the invoice's, so
        // the two documents' ids meet or overlap.
        do
        {
            billId = notes.CreateGrnVoucher(new GrnHeader { Id = Receipt(3, 2, "Olive Oil 1L") }).Result;
        }
        while (billId < invoiceId);
        // The bill must show its own receipt's line and not the delivery note's.
        var bill = Screen<BillEntry>(context, p => p.Add(b => b.Id, billId));
        bill.WaitForAssertion(() => Assert.Contains("Olive Oil 1L", bill.Markup), Wait);
        Assert.DoesNotContain("Paper Cups (50)", bill.Markup);

        // The invoice must show the delivery note's line and not any bill's.
        var invoice = Screen<InvoiceEntry>(context, p => p.Add(i => i.Id, invoiceId));
        invoice.WaitForAssertion(() => Assert.Contains("Paper Cups (50)", invoice.Markup), Wait);
        Assert.Contains("Blue Sea Restaurants", invoice.Markup);
        Assert.Contains("Stock Lines (1)", invoice.Markup);
        // The unit price of 9 with its currency.
        Assert.Contains("9 SAR", invoice.Markup);
        // The row holding the note's product also holds its 4 × 9 = 36 total.
        Assert.Contains(invoice.FindAll("tr"), r => r.TextContent.Contains("Paper Cups (50)") && r.TextContent.Contains("36 SAR"));
        Assert.DoesNotContain("Olive Oil 1L", invoice.Markup);
    }

    /// <summary>
    /// Returning an invoice from its page makes a draft that is listed among the invoice returns.
    /// </summary>
    [Fact]
    public void An_invoice_returned_from_its_page_is_a_draft_listed_with_the_invoice_returns()
    {
        using var context = SignedIn();
        // Invoice 11 is already held by the host; the test waits for one of its lines before
        // acting.
        var screen = Screen<InvoiceEntry>(context, p => p.Add(i => i.Id, 11));
        screen.WaitForAssertion(() => Assert.Contains("Catering supplies", screen.Markup), Wait);

        // ReturnVoucher is called on the voucher child, through the dispatcher.
        screen.InvokeAsync(() => screen.FindComponent<AdvancedVoucher>().Instance.ReturnVoucher()).Wait();

        var list = Screen<InvoiceReturns>(context);
        // The draft is listed with the invoice's code and its 1250 amount.
        list.WaitForAssertion(() => Assert.Contains(list.FindAll("tr"), r => r.TextContent.Contains("INV-0011") && r.TextContent.Contains("1250") && r.TextContent.Contains("Draft")), Wait);
    }

    /// <summary>
    /// The bills list footer reports posted, unposted and total sums.
    /// </summary>
    [Fact]
    public void The_bills_list_footer_sums_the_posted_and_the_draft_bills()
    {
        // A host of its own, so the sums hold only its own bills and the draft added here.
        using var own = new StandInHost();
        // A draft bill of 90 is stored before the list renders, so the list loads it with the
        // rest.
        own.CreateClient().PostAsJsonAsync("api/Bill", new
        {
            DocumentTypeId = 8, PartnerId = 3, StatusId = 1, StatusName = "Draft", VoucherDate = DateTime.Today, Total = 90,
            VoucherItems = new[] { new { VouhcreItemTypeId = 1, AccountId = 9, Qty = 1, UnitCost = 90, Amount = 90 } },
        }).Wait();
        using var context = own.SignedIn();

        var list = Screen<BillEntries>(context);

        // 640 is the sum of this host's posted bills.
        list.WaitForAssertion(() => Assert.Contains("Posted: 640", list.Markup), Wait);
        Assert.Contains("Unposted: 90", list.Markup);
        // 640 posted + 90 unposted = 730.
        Assert.Contains("Total: 730", list.Markup);
    }

    /// <summary>
    /// An asset invoice made from an asset delivery note lists the note's assets and their total.
    /// </summary>
    [Fact]
    public void An_asset_invoice_made_from_an_asset_delivery_note_opens_with_the_notes_assets()
    {
        // One laptop at 3100 on an asset delivery note, created over HTTP.
        var note = JsonNode.Parse(host.CreateClient().PostAsJsonAsync("api/AssetGrn/V2", new
        {
            DocumentTypeId = 27, SupplierId = 2, TargetLocationId = 1, CurrencyId = 1, DocumentDate = DateTime.Today, DocumentStatusId = 8,
            StockDetails = new[] { new { ProductId = 1, ProductCode = "AST-LAP", ProductName = "Laptop 14in", Qty = 1, UnitCost = 3100 } },
        }).Result.Content.ReadAsStringAsync().Result)!;
        using var context = SignedIn();

        // Only the note's id is set; the service returns the new invoice's id.
        int invoiceId = context.Services.GetRequiredService<IAssetsGrnService>().CreateDeliveryNoteVoucher(new AssetsGrnHeader { Id = (int)note["id"]! }).Result;

        var invoice = Screen<AssetInvoiceEntry>(context, p => p.Add(i => i.Id, invoiceId));
        invoice.WaitForAssertion(() => Assert.Contains("Laptop 14in", invoice.Markup), Wait);
        Assert.Contains("Blue Sea Restaurants", invoice.Markup);
        // One asset at 3100 gives a total of 3100.
        Assert.Contains("3100 SAR", invoice.Find(".voucher-totals").TextContent);
    }

    /// <summary>
    /// Posting a new invoice gives it an INV code and counts it among the overdue receivables on
    /// the dashboard.
    /// </summary>
    [Fact]
    public void An_invoice_posted_from_its_page_is_posted_with_its_code_and_counted_in_the_overdue_receivables()
    {
        // A host of its own, so the overdue card holds only the invoice held by this host and the
        // one posted here.
        using var own = new StandInHost();
        using var context = own.SignedIn();
        // Id 0 opens the page for a new invoice.
        var screen = Screen<InvoiceEntry>(context, p => p.Add(i => i.Id, 0));
        screen.WaitForAssertion(() => Assert.Contains("Expense Lines", screen.Markup), Wait);
        var page = screen.FindComponent<InvoiceEntry>().Instance;
        var voucher = screen.FindComponent<AdvancedVoucher>().Instance;

        screen.InvokeAsync(async () =>
        {
            voucher.voucherHeader.PartnerId = 1;
            // ClientChosen fills the header from the customer, so PartnerId is set on that same
            // header just before.
            await page.ClientChosen(new Blazor.Shared.Inventory_Pages.SearchCustomers.CustomerDTO { Id = 1, CustomerName = "Al Noor Supermarket", CurrencyId = 1, PaymentTerms = new List<Blazor.Shared.ViewModels.PaymentTermView>() }, voucher.voucherHeader);
            // Set after ClientChosen and three days in the past, so the invoice counts as overdue.
            voucher.voucherHeader.DueDate = DateTime.Today.AddDays(-3);
            // A line of 4 × 95 = 380 on account 7.
            var line = new VoucherItem { TempKey = Guid.NewGuid(), VouhcreItemTypeId = 1, AccountId = 7, AccountName = "Sales", Qty = 4, UnitCost = 95 };
            voucher.CalculatePrice(line);
            voucher.ExpenseLines.Add(line);
            // Post rather than Save; the header's code is read after it returns.
            await voucher.Post();
        }).Wait();

        // The code was set on the page's own header by Post.
        Assert.Matches(@"^INV-\d+$", voucher.voucherHeader.VoucherCode);
        // It owes its 380 beside the seeded INV-0011's 1,250.
        var dashboard = Screen<AccDashboard>(context);
        // Gives an empty string while the card is not yet drawn, so the check inside
        // WaitForAssertion fails and is retried instead of throwing on null.
        string Card() => dashboard.FindAll(".mcards").FirstOrDefault(c => c.TextContent.Contains("OVERDUE RECEIVABLES"))?.TextContent ?? "";
        // Two overdue invoices: the one held by the host and the one just posted.
        dashboard.WaitForAssertion(() => Assert.Contains("Invoices #2", Card()), Wait);
        // 1,250 + 380 = 1,630, formatted with a thousands separator and two decimals.
        Assert.Contains("1,630.00", Card());
    }

    /// <summary>
    /// An asset bill saved from a new page is listed as a draft and counted in its product's
    /// purchase information.
    /// </summary>
    [Fact]
    public void An_asset_bill_saved_on_its_screen_is_listed_with_the_asset_bills_and_counted_in_its_assets_purchase_summary()
    {
        // A host of its own, so the latest supplier and the quantity bought for product 2 come
        // from this bill alone.
        using var own = new StandInHost();
        using var context = own.SignedIn();
        // Id 0 opens the page for a new asset bill.
        var screen = Screen<AssetBillEntry>(context, p => p.Add(b => b.Id, 0));
        screen.WaitForAssertion(() => Assert.Contains("Asset Lines", screen.Markup), Wait);
        var page = screen.FindComponent<AssetBillEntry>().Instance;
        var voucher = screen.FindComponent<AdvancedVoucher>().Instance;

        screen.InvokeAsync(async () =>
        {
            voucher.voucherHeader.PartnerId = 4;
            await page.SupplierChosen(new SearchSuppliers.SupplierDTO { Id = 4, SupplierName = "Global Packaging Ltd", CurrencyId = 1, PaymentTerms = new List<Blazor.Shared.ViewModels.PaymentTermView>() }, voucher.voucherHeader);
            // An asset line for product 2 of 3 × 450, with item type 3.
            var line = new VoucherItem { TempKey = Guid.NewGuid(), VouhcreItemTypeId = 3, AccountId = 1, AccountName = "Assets", ProductId = 2, Qty = 3, UnitCost = 450 };
            voucher.CalculatePrice(line);
            // Added to AssetLines rather than ExpenseLines.
            voucher.AssetLines.Add(line);
            // Save, not Post, so the bill stays a draft.
            await voucher.Save();
        }).Wait();

        var list = Screen<AssetBillEntries>(context);
        // The row must hold both the supplier and the Draft status.
        list.WaitForAssertion(() => Assert.Contains(list.FindAll("tr"), r => r.TextContent.Contains("Global Packaging Ltd") && r.TextContent.Contains("Draft")), Wait);
        // The purchase information for product 2 is read straight from the host.
        var bought = JsonNode.Parse(own.CreateClient().GetStringAsync("api/FixedAssets/PurchaseInformation/2").Result)!;
        // Compares both values at once: the latest supplier and a quantity of 3.
        Assert.Equal(("Global Packaging Ltd", 3m), ((string)bought["latestSupplier"], (decimal)bought["purchasedQuantity"]!));
    }

    /// <summary>
    /// With cost centres by line, each line's revenue is split over the cost centres by their
    /// percentages, and what they do not cover stays with no cost centre.
    /// </summary>
    [Fact]
    public void Cost_centres_by_line_split_an_invoices_revenue_by_their_percentages()
    {
        // A fresh context, although only the invoice page's GetVoucherDetails is used.
        using var context = SignedIn();
        var screen = Screen<InvoiceEntry>(context, p => p.Add(i => i.Id, 0));
        screen.WaitForAssertion(() => Assert.Contains("Expense Lines", screen.Markup), Wait);
        var page = screen.FindComponent<InvoiceEntry>().Instance;
        // The header is built in memory; nothing is sent to the host.
        var bill = new BillHeader
        {
            CurrencyId = 1,
            Rate = 1,
            CostCenterByLine = true,
            VoucherCostCenters = { new VoucherCostCenter { CostCenterId = 1, Percentage = 60 }, new VoucherCostCenter { CostCenterId = 2, Percentage = 30 } },
            VoucherItems = { new VoucherItem { AccountId = 7, AccountName = "Sales", Amount = 1000 } }
        };

        // Called directly on the page with this header.
        var details = page.GetVoucherDetails(bill);

        // 60% of the line's 1000 is 600, credited to the sales account under cost centre 1.
        Assert.Equal(600m, details.Single(d => d.AccountId == 7 && d.CostCentreId == 1).Credit);
        // 30% of 1000 is 300, under cost centre 2.
        Assert.Equal(300m, details.Single(d => d.AccountId == 7 && d.CostCentreId == 2).Credit);
        // The remaining 10%, 100, has no cost centre.
        Assert.Equal(100m, details.Single(d => d.AccountId == 7 && d.CostCentreId == null).Credit);
    }

    /// <summary>
    /// When a cost centre share is changed, it is cut so that all the shares add up to at most 100.
    /// </summary>
    [Fact]
    public void A_cost_centre_share_is_cut_so_the_shares_stay_within_a_hundred_percent()
    {
        using var context = SignedIn();
        var screen = Screen<BillEntry>(context, p => p.Add(b => b.Id, 0));
        screen.WaitForAssertion(() => Assert.Contains("Expense Lines", screen.Markup), Wait);
        // The voucher child holds the cost centre list and its change handler.
        var voucher = screen.FindComponent<AdvancedVoucher>().Instance;
        var first = new VoucherCostCenter { CostCenterId = 1, Percentage = 70 };
        var second = new VoucherCostCenter { CostCenterId = 2, Percentage = 50 };
        // Both shares are stored first: 70 + 50 = 120.
        voucher.TempStoreOfVoucherCostCenters.AddRange(new[] { first, second });

        // Only the second share is passed, as the one that changed.
        voucher.CostCenterPercentChanged(second);

        // 100 − 70 = 30, so the shares add up to exactly 100.
        Assert.Equal(30m, second.Percentage);
    }

    /// <summary>
    /// A job saved through the grid's action handler is stored.
    /// </summary>
    [Fact]
    public void A_job_position_added_on_the_payroll_setup_is_stored()
    {
        using var context = SignedIn();
        // The page is given the ADD permission.
        var screen = Screen<Job>(context, p => p.Add(j => j.Perms, new Dictionary<string, string> { ["ADD"] = "ADD" }));
        screen.WaitForAssertion(() => Assert.Contains("Accountant", screen.Markup), Wait);
        // Found again through the render so the instance is the one in the tree.
        var job = screen.FindComponent<Job>().Instance;

        // Calls the handler with the arguments a grid passes when an added row is saved: request
        // type Save, action "Add" and the new row's data.
        screen.InvokeAsync(() => job.ActionBeginHandler(new ActionEventArgs<JobView> { RequestType = Syncfusion.Blazor.Grids.Action.Save, Action = "Add", Data = new JobView { JobName = "Cashier" } })).Wait();

        Steps.Eventually(() => Assert.Contains(Stored("api/Job").AsArray(), j => (string)j!["jobName"] == "Cashier"));
    }

    /// <summary>
    /// An attendance type added through the payroll setup page's dialog is stored with its hours.
    /// </summary>
    [Fact]
    public void An_attendance_type_added_on_the_payroll_setup_page_is_stored()
    {
        using var context = SignedIn();
        var screen = Screen<SetUpHR>(context);
        screen.WaitForAssertion(() => Assert.Contains("Part Time", screen.Markup), Wait);

        // Opens the add dialog.
        screen.Act("button[title='Add']", b => b.Click());
        // The inputs are found by their name attributes inside the dialog.
        screen.Act("input[name='TypeName']", i => i.Change("Night Shift"));
        // Entered as text; the test expects 10 to be stored as a number.
        screen.Act("input[name='DayWorkHours']", i => i.Change("10"));
        // The footer's Add button saves the new type.
        screen.Act(() => screen.FindAll(".e-footer-content button").First(b => b.TextContent.Trim() == "Add"), b => b.Click());

        Steps.Eventually(() => Assert.Contains(Stored("api/AttendanceType").AsArray(), t => (string)t!["typeName"] == "Night Shift" && (int)t["dayWorkHours"]! == 10));
    }

    /// <summary>
    /// When the server refuses the payroll accounts, the save reports the error and shows no
    /// success.
    /// </summary>
    [Fact]
    public void A_payroll_account_the_server_refuses_on_the_payroll_setup_page_is_reported_and_not_shown_saved()
    {
        // Replaces the context's HttpClient with one whose handler is the host's, wrapped in Wire
        // for the payroll account setup route; the test then expects that save to fail with
        // InternalServerError. The host's handler is not disposed with the client.
        using var context = host.SignedIn(services => services.AddScoped(_ => new HttpClient(new Wire(host.Server.CreateHandler(), "api/PayrollAccountSetup"), false) { BaseAddress = host.Server.BaseAddress }));
        // The toasts are rendered on their own, so their markup can be checked.
        var toasts = context.Render<Blazored.Toast.BlazoredToasts>();
        var screen = Screen<SetUpHR>(context);
        // Opens the dropdown next to the "Salaries Expense Account" label with a mousedown on its
        // icon.
        screen.Act(() => screen.FindAll("div").FirstOrDefault(d => d.TextContent == "Salaries Expense Account")?.NextElementSibling?.QuerySelector(".e-ddl-icon"), i => i.MouseDown());
        // Account 9 is 5101 - Rent.
        screen.Act("li.e-list-item[data-value='9']", li => li.MouseDown());

        // Save is found by its trimmed text.
        screen.Act(() => screen.FindAll("button").FirstOrDefault(b => b.TextContent.Trim() == "Save"), b => b.Click());

        // The save waits for the accounts, so the server's refusal is shown and no success is claimed.
        toasts.WaitForAssertion(() => Assert.Contains("InternalServerError", toasts.Markup), Wait);
        // No success toast is shown for the refused save.
        Assert.DoesNotContain("Changes saved successfully", toasts.Markup);
    }

    /// <summary>
    /// A payslip takes the pay for the absent hours off the salary.
    /// </summary>
    [Fact]
    public void A_payslip_deducts_the_absent_hours_from_the_salary()
    {
        using var context = SignedIn();
        // The payslip details load by the attendance code.
        var screen = Screen<PayslipDetails>(context, p => p.Add(d => d.AttendanceCode, "ATT-2026-11"));
        screen.WaitForAssertion(() => Assert.Contains("Sara Khalid", screen.Markup), Wait);
        var details = screen.FindComponent<PayslipDetails>().Instance;

        // The row is found in the page's data source, not in the markup.
        var sara = details.AttdenDetailDataSource.Single(d => d.EmployeeName == "Sara Khalid");

        // 6000 a month is 200 a day of 8 hours; 8 absent hours cost 200.
        Assert.Equal(200m, Math.Round(sara.PayslipsView.SalaryDeduction!.Value, 2));
        // The salary less the deduction: 6000 − 200 = 5800.
        Assert.Equal(5800m, Math.Round(sara.PayslipsView.NetSalary!.Value, 2));
    }

    /// <summary>
    /// Absent hours are counted in whole days off the working days.
    /// </summary>
    [Fact]
    public void Absent_hours_take_whole_days_off_the_working_days_of_an_attendance_record()
    {
        using var context = SignedIn();
        // The saved record's screen, as /HR/AttendanceRecords/1 opens it.
        var screen = Screen<EldeLin.Blazor.Shared.HumanResources.AttendanceRecord>(context, p => p.Add(a => a.Id, 1));
        screen.WaitForAssertion(() => Assert.Contains("Sara Khalid", screen.Markup), Wait);
        var record = screen.FindComponent<AttendanceRecord>().Instance;
        var line = record.AttendanceView.AttendanceDetails.Single(d => d.EmployeeName == "Sara Khalid");
        // A negative entry, which the test expects to be turned positive.
        line.AbsentByHours = -16;

        // CalculateWorkingDays changes the line and may redraw, so it runs on the dispatcher.
        screen.InvokeAsync(() => record.CalculateWorkingDays(line)).Wait();

        Assert.Equal((short)16, line.AbsentByHours);
        // Working days are expected to be 28 once the 16 hours have been taken off in whole days.
        Assert.Equal((byte)28, line.WorkingDays);
    }

    /// <summary>
    /// An attendance record saved on the new record page moves to its own address, and opening that
    /// address again shows it.
    /// </summary>
    [Fact]
    public void An_attendance_record_saved_on_the_accounting_new_record_page_opens_again_at_its_address()
    {
        using var context = SignedIn();
        // Opens the page by its route, as the app's router would.
        var page = context.Open("/ACC/AttendanceRecords/New");
        // Opens the location dropdown inside the table cell.
        page.Act("td input.e-dropdownlist", i => i.Click());
        // Picking a location loads that location's employees into the record.
        page.Act(() => page.FindAll("li.e-list-item").FirstOrDefault(li => li.TextContent.Contains("City Shop")), li => li.MouseDown());
        page.WaitForAssertion(() => Assert.Contains("Omar Hassan", page.Markup), Wait);
        // Save is clicked only after the employee rows are shown.
        page.Act(() => page.FindAll("button").FirstOrDefault(b => b.TextContent.Trim() == "Save"), b => b.Click());

        var navigation = context.Services.GetRequiredService<NavigationManager>();
        // After the save, the address ends with the new record's id.
        page.WaitForAssertion(() => Assert.Matches(@"/ACC/AttendanceRecords/\d+$", navigation.Uri), Wait);
        // A separate context loads the record from the host instead of reusing the page's state.
        using var later = SignedIn();
        var opened = later.Open(new Uri(navigation.Uri).AbsolutePath);
        opened.WaitForAssertion(() => Assert.Contains("Omar Hassan", opened.Markup), Wait);
        Assert.Contains("City Shop", opened.Markup);
        // The record has a code in the form ATT followed by digits.
        Assert.Matches(@"ATT-\d+", opened.Markup);
    }

    /// <summary>
    /// An attendance record posted when it is first saved shows as posted, with no post, edit or
    /// delete buttons left.
    /// </summary>
    [Fact]
    public void A_new_attendance_record_posted_on_its_page_offers_no_more_post_edit_or_delete()
    {
        using var context = SignedIn();
        // No Id parameter, so the page starts as a new record.
        var screen = Screen<EldeLin.Blazor.Shared.HumanResources.AttendanceRecord>(context);
        screen.Act("td input.e-dropdownlist", i => i.Click());
        screen.Act(() => screen.FindAll("li.e-list-item").FirstOrDefault(li => li.TextContent.Contains("City Shop")), li => li.MouseDown());
        screen.WaitForAssertion(() => Assert.Contains("Omar Hassan", screen.Markup), Wait);

        // Post asks for confirmation first.
        screen.Act(() => screen.FindAll("button").FirstOrDefault(b => b.TextContent.Trim() == "Post"), b => b.Click());
        // The confirmation's Yes button does the posting.
        screen.Act(() => screen.FindAll("button").FirstOrDefault(b => b.TextContent.Trim() == "Yes"), b => b.Click());

        // The record is saved already posted, so the page shows it as posted and offers no status change.
        screen.WaitForAssertion(() => Assert.Matches(@"ATT-\d+", screen.Markup), Wait);
        screen.WaitForAssertion(() => Assert.Contains("Posted", screen.Markup), Wait);
        // None of the buttons left reads Post, Edit or Delete.
        Assert.DoesNotContain(screen.FindAll("button"), b => b.TextContent.Trim() is "Post" or "Edit" or "Delete");
    }

    /// <summary>
    /// Picking an invoice reference on a POS reconciliation fills its amount and external code from
    /// that invoice.
    /// </summary>
    [Fact]
    public void A_pos_reconciliation_takes_its_amount_from_the_chosen_invoice_reference()
    {
        using var context = SignedIn();
        var screen = Screen<PosConcil>(context);
        screen.WaitForAssertion(() => Assert.Contains("Reference", screen.Markup), Wait);
        // The instance is held so its posConcil model can be read after the pick.
        var concil = screen.FindComponent<PosConcil>().Instance;

        // The reference list holds the point-of-sale invoices.
        screen.Act(".e-combobox .e-ddl-icon", i => i.MouseDown());
        // Single fails if more than one list item mentions the code.
        screen.Act(() => screen.FindAll("li.e-list-item").Single(li => li.TextContent.Contains("INV-0001")), li => li.MouseDown());

        // The amount comes from the picked invoice.
        Assert.Equal(23.5, concil.posConcil.Amount);
        Assert.Equal("INV-0001", concil.posConcil.ExternalCode);
    }

    /// <summary>
    /// A tab picked on a posted landing cost page stays the active tab when Edit redraws the page.
    /// </summary>
    [Fact]
    public void A_tab_picked_on_a_posted_landing_cost_stays_when_the_page_redraws()
    {
        // A posted landing cost is created over HTTP, and its id forms the page's route.
        int id = (int)JsonNode.Parse(host.CreateClient().PostAsJsonAsync("api/AdditionalCost", new { StatusId = 8, StatusName = "Posted", Remarks = "Freight for two pallets" }).Result.Content.ReadAsStringAsync().Result)!["id"]!;
        using var context = SignedIn();
        var page = context.Open($"/BatchAdditionalCost/{id}");

        // Picks the Voucher Details tab by its exact text.
        page.Act(() => page.FindAll(".sub-menu > div").FirstOrDefault(d => d.TextContent == "Voucher Details"), d => d.Click());
        // Edit redraws the page.
        page.Act(() => page.FindAll("button").FirstOrDefault(b => b.TextContent.Trim() == "Edit"), b => b.Click());

        // The active tab is still the one picked before Edit.
        Assert.Equal("Voucher Details", page.Find(".sub-menu > .active").TextContent);
    }

    /// <summary>
    /// A category code of three letters is refused, and two letters are stored.
    /// </summary>
    [Fact]
    public void An_asset_category_with_a_two_letter_code_is_stored_and_a_longer_code_is_refused()
    {
        using var context = SignedIn();
        var screen = Screen<AssetsCategories>(context);
        screen.WaitForAssertion(() => Assert.Contains("Asset Categories", screen.Markup), Wait);
        var categories = screen.FindComponent<AssetsCategories>().Instance;

        // The dialog's model is set directly with a three-letter code.
        categories.EditingCategory = new AssetCategoryView { CategoryName = "Vehicles", CategoryCode = "VEH", Depreciable = true, UsefulLife = 5 };
        // OkAddChild is awaited on the dispatcher, so the store can be read straight after.
        screen.InvokeAsync(categories.OkAddChild).Wait();
        Assert.DoesNotContain(Stored("api/AssetCategory").AsArray(), c => (string)c!["categoryName"] == "Vehicles");

        // The same model object is kept, and only its code changes.
        categories.EditingCategory.CategoryCode = "VH";
        screen.InvokeAsync(categories.OkAddChild).Wait();
        // The stored category has the two-letter code.
        Assert.Contains(Stored("api/AssetCategory").AsArray(), c => (string)c!["categoryName"] == "Vehicles" && (string)c["categoryCode"] == "VH");
    }

    /// <summary>
    /// A payment voucher on an account picked by search is saved and then appears in the payment
    /// vouchers list.
    /// </summary>
    [Fact]
    public void A_payment_voucher_on_a_picked_account_is_saved_and_listed()
    {
        using var context = SignedIn();
        // Added to the context's render tree, so every screen rendered after it receives this
        // cascading dictionary.
        context.RenderTree.Add<CascadingValue<Dictionary<string, string>>>(p => p.Add(c => c.Value, new Dictionary<string, string> { ["XVCGJ"] = "Payment Vouchers" }));
        var screen = Screen<DisburestmentPurchase>(context);
        // Typing into the search box fills its list with matching accounts.
        screen.Act("input[placeholder='Search Accounts']", i => i.Input("Harbor"));
        // The mousedown picks the account; Single fails if more than one item matches.
        screen.Act(() => screen.FindAll("li.e-list-item").Single(li => li.TextContent.Contains("Harbor Current")), li => li.MouseDown());
        // The Disburesment child holds the header and the Save method.
        var voucher = screen.FindComponent<Disburesment>().Instance;

        voucher.voucherHeader.Amount = 1250;
        voucher.voucherHeader.VoucherDescription = "Office chairs";
        // Awaited on the dispatcher before the list is rendered.
        screen.InvokeAsync(() => voucher.Save()).Wait();

        // The list is rendered in the same context after the save.
        var list = Screen<DisburesmentPurchases>(context);
        list.WaitForAssertion(() => Assert.Contains("Office chairs", list.Markup), Wait);
        Assert.Contains("Harbor Current", list.Markup);
    }

    /// <summary>
    /// An employee without a currency is not stored; once a currency is set, the department picked
    /// in the dialog is stored with them.
    /// </summary>
    [Fact]
    public void An_employee_needs_a_currency_and_is_stored_with_the_department_picked_in_the_dialog()
    {
        using var context = SignedIn();
        // The ADD permission lets the Add button be used.
        var screen = Screen<EmployeeComp>(context, p => p.Add(e => e.Perms, new Dictionary<string, string> { ["ADD"] = "ADD" }));
        screen.WaitForAssertion(() => Assert.Contains("Sara Khalid", screen.Markup), Wait);

        // Opens the add dialog.
        screen.Act("#Add", b => b.Click());
        var dialog = screen.FindComponent<AddEmployeeDialog>();
        dialog.Act("#EmployeeName", i => i.Change("Omar Haddad"));
        // An example address, used only to fill the input.
        dialog.Act("#Email", i => i.Change("omar.haddad@sample.example"));
        // Finds the column whose label reads Department and clicks its input to open the list.
        dialog.Act(() => dialog.FindAll(".col-md-6").Single(c => c.QuerySelector("label")?.TextContent == "Department").QuerySelector("input"), i => i.Click());
        dialog.Act(() => dialog.FindAll("li.e-list-item").Single(li => li.TextContent.Contains("Warehouse")), li => li.MouseDown());
        // Saving without a currency.
        screen.InvokeAsync(dialog.Instance.ActionBeginHandler).Wait();
        // Nothing has been stored under the name.
        Assert.DoesNotContain(Stored("api/Employee").AsArray(), e => (string)e!["employeeName"] == "Omar Haddad");

        // Currency 1 is set on the model directly.
        dialog.Instance.Employee.CurrencyId = 1;
        screen.InvokeAsync(dialog.Instance.ActionBeginHandler).Wait();
        // The stored employee carries department 2, the one picked in the dialog.
        Assert.Contains(Stored("api/Employee").AsArray(), e => (string)e!["employeeName"] == "Omar Haddad" && (int)e["departmentId"]! == 2);
    }

    /// <summary>
    /// A department saved from the add dialog is stored, a success toast is shown, and the dialog
    /// closes.
    /// </summary>
    [Fact]
    public void A_department_saved_from_the_add_dialog_is_stored_and_the_dialog_stays_closed()
    {
        using var context = SignedIn();
        // Collects every toast level shown.
        var shown = new List<ToastLevel>();
        // OnShow is subscribed before the page renders, so no toast can come before the handler.
        context.Services.GetRequiredService<IToastService>().OnShow += (level, _, _) => shown.Add(level);
        var screen = Screen<DepartmentsComp>(context);
        screen.WaitForAssertion(() => Assert.Contains("Finance", screen.Markup), Wait);

        screen.Act("button[title=Add]", b => b.Click());
        // Input, not Change, fills the dialog's name field.
        screen.Act(".e-edit-dialog input[name=Name]", i => i.Input("Logistics"));
        // Opens the location dropdown inside the edit dialog.
        screen.Act(".e-edit-dialog input.e-dropdownlist", i => i.Click());
        screen.Act(() => screen.FindAll("li.e-list-item").Single(li => li.TextContent.Contains("City Shop")), li => li.MouseDown());
        // The dialog's primary footer button saves.
        screen.Act(".e-edit-dialog .e-footer-content button.e-primary", b => b.Click());

        // A success toast marks the end of the save.
        Steps.Eventually(() => Assert.Contains(ToastLevel.Success, shown));
        // No edit dialog is left open.
        Assert.Empty(screen.FindAll(".e-edit-dialog"));
        // The stored department has location 2, the one picked.
        Assert.Contains(Stored("api/Department").AsArray(), d => (string)d!["name"] == "Logistics" && (int)d["locationId"]! == 2);
    }

    /// <summary>
    /// Editing a term in the first of two expanded payment templates saves that term.
    /// </summary>
    [Fact]
    public void A_term_edited_in_the_first_of_two_opened_payment_templates_is_saved()
    {
        var client = host.CreateClient();
        // A second supplier template is created, and its id is used for the second term.
        int second = (int)JsonNode.Parse(client.PostAsJsonAsync("api/PaymentTemplate?IsSupplier=true", new { PaymentTemplateName = "Net 45", IsSupplier = true }).Result.Content.ReadAsStringAsync().Result)!["id"]!;
        // A term on template 1.
        client.PostAsJsonAsync("api/PaymentTerm", new { PaymentTermTemplateId = 1, PaymentTermName = "Deposit", PaymentTermPeriod = 7, PaymentPercent = 30 }).Wait();
        // A term on the second template, so both expanded templates show a term.
        client.PostAsJsonAsync("api/PaymentTerm", new { PaymentTermTemplateId = second, PaymentTermName = "Balance", PaymentTermPeriod = 45, PaymentPercent = 70 }).Wait();
        using var context = SignedIn();
        var screen = Screen<PaymentTemplatesComp>(context, p => p.Add(c => c.IsSupplier, true));
        screen.WaitForAssertion(() => Assert.Contains("Net 45", screen.Markup), Wait);

        // Expands both templates' detail rows in turn.
        foreach (var name in new[] { "Net 30", "Net 45" })
        {
            screen.Act(() => screen.FindAll("tr.e-row").First(r => r.TextContent.Contains(name)).QuerySelector("button.e-detailicon"), b => b.Click());
        }
        // Edits the row that shows the term on template 1.
        screen.Act(() => screen.FindAll("tr.e-row").Last(r => r.TextContent.Contains("Deposit")).QuerySelector("button[title=Edit]"), b => b.Click());
        // Renames the term in the edit dialog.
        screen.Act(".e-edit-dialog #PaymentTermName", i => i.Change("Deposit on order"));
        // Saves through the dialog's primary footer button.
        screen.Act(".e-edit-dialog .e-footer-content button.e-primary", b => b.Click());

        // Read through the route that lists the terms of all templates.
        Steps.Eventually(() => Assert.Contains(Stored("api/PaymentTerm/GetAllPaymentTerms").AsArray(), t => (string)t!["paymentTermName"] == "Deposit on order"));
    }

    /// <summary>
    /// An asset made on a category picked by search is listed with its category and its
    /// depreciation type.
    /// </summary>
    [Fact]
    public void An_asset_made_on_a_searched_category_is_listed_with_its_category_and_depreciation_type()
    {
        using var context = SignedIn();
        var screen = Screen<Assets>(context);
        screen.WaitForAssertion(() => Assert.Contains("Asset Name", screen.Markup), Wait);
        // The create form is a child of the assets page.
        var form = screen.FindComponent<CreateAssetMasterComponent>();

        // The dialog is opened through its component method.
        screen.InvokeAsync(() => form.Instance.OpenDialog()).Wait();
        // The category search starts empty.
        Assert.True(string.IsNullOrEmpty(form.Find("input[placeholder='Search Categories By Name']").GetAttribute("value")));
        form.Act("input[placeholder='Search Categories By Name']", i => i.Input("Furn"));
        // Matched on the whole text, so only the exact category is picked.
        form.Act(() => form.FindAll("li.e-list-item").Single(li => li.TextContent == "Furniture"), li => li.MouseDown());
        form.Instance.AssetMaster.AssetMasterName = "Meeting table";
        // Depreciation type 1, which the test expects to be listed as Straight line.
        form.Instance.AssetMaster.DepreciationTypeId = 1;
        form.Instance.AssetMaster.DepreciationYears = 5;
        // SaveAsset is awaited on the dispatcher.
        screen.InvokeAsync(form.Instance.SaveAsset).Wait();

        screen.WaitForAssertion(() => Assert.Contains("Meeting table", screen.Markup), Wait);
        Assert.Contains("Furniture", screen.Markup);
        Assert.Contains("Straight line", screen.Markup);
    }

    /// <summary>
    /// The report for a picked asset lists its assets and bills; a second pick replaces what the
    /// first showed.
    /// </summary>
    [Fact]
    public void The_report_for_a_picked_asset_shows_its_assets_and_its_stored_bills()
    {
        using var context = SignedIn();
        var report = Screen<ReportForSpecificAsset>(context);
        // Types into the search box, then picks the first list item holding the name.
        void PickAsset(string typed, string name)
        {
            report.Act("input[placeholder='Search Assets']", i => i.Input(typed));
            report.Act(() => report.FindAll("li.e-list-item").First(li => li.TextContent.Contains(name)), li => li.MouseDown());
        }

        PickAsset("lap", "Laptop 14in");
        // An asset of the first pick is shown.
        report.WaitForAssertion(() => Assert.Contains("AST-LAP-0002", report.Markup), Wait);
        // Its first bill's cost and its latest bill's number and supplier.
        Assert.Contains("1200 (", report.Markup);
        Assert.Contains("Global Packaging Ltd", report.Markup);

        PickAsset("desk", "Office Desk");
        // The second asset has no bills.
        report.WaitForAssertion(() => Assert.Contains("The Asset has no Bills", report.Markup), Wait);
        // What the first pick showed is gone.
        Assert.DoesNotContain("AST-LAP-0002", report.Markup);
    }

    /// <summary>
    /// Discarding an edit on an asset's page brings back the values it showed before.
    /// </summary>
    [Fact]
    public void Discarding_an_edit_on_an_assets_page_brings_back_what_it_showed_before()
    {
        using var context = SignedIn();
        var screen = Screen<AssetDetail>(context, p => p.Add(a => a.Id, 1));
        // Returns a finder rather than an element, so each use looks the button up again after a
        // redraw.
        Func<AngleSharp.Dom.IElement> Button(string text) => () => screen.FindAll("button").FirstOrDefault(b => b.TextContent.Trim() == text);

        screen.Act(Button("Edit"), b => b.Click());
        // Changes the first input in the page content.
        screen.Act(".pagecontent input", i => i.Change("Laptop 15in"));
        screen.Act(Button("Discard"), b => b.Click());

        // Edit is back once the page has left edit mode.
        screen.WaitForAssertion(() => Assert.NotNull(Button("Edit")()), Wait);
        Assert.Contains("Laptop 14in", screen.Markup);
        // The changed name does not remain.
        Assert.DoesNotContain("Laptop 15in", screen.Markup);
    }

    /// <summary>
    /// A new depreciation type is listed with its months, and one without an Arabic name is not
    /// stored.
    /// </summary>
    [Fact]
    public void A_new_depreciation_type_is_listed_with_its_months_and_one_without_its_arabic_name_is_not_stored()
    {
        using var context = SignedIn();
        var screen = Screen<DepreciationTypes>(context);
        screen.WaitForAssertion(() => Assert.Contains("Straight line", screen.Markup), Wait);
        // The editing dialog is a child of the page.
        var dialog = screen.FindComponent<DepreciationTypeEditingDialog>();

        // New Type opens the dialog with an empty model.
        screen.Act(() => screen.FindAll("button").Single(b => b.TextContent.Contains("New Type")), b => b.Click());
        dialog.Instance.EditingType.TypeName = "Units of production";
        dialog.Instance.EditingType.Months = 48;
        // Saving without an Arabic name.
        screen.InvokeAsync(dialog.Instance.SaveType).Wait();
        // Nothing is stored under that name.
        Assert.DoesNotContain(Stored("api/FixedAssets/DepreciationTypes").AsArray(), t => (string)t!["typeName"] == "Units of production");

        // Fills the Arabic name; the other fields are kept from before.
        dialog.Instance.EditingType.ArabicTypeName = "وحدات الإنتاج";
        screen.InvokeAsync(dialog.Instance.SaveType).Wait();
        // The table shows the new type once it has been saved.
        screen.WaitForAssertion(() => Assert.Contains("Units of production", screen.Find("table").TextContent), Wait);
        // The stored type keeps 48 months.
        Assert.Contains(Stored("api/FixedAssets/DepreciationTypes").AsArray(), t => (string)t!["typeName"] == "Units of production" && (int)t["months"]! == 48);
    }

    /// <summary>
    /// With no absent hours recorded, the payslip pays the whole salary.
    /// </summary>
    [Fact]
    public void A_payslip_pays_the_whole_salary_when_no_absent_hours_are_recorded()
    {
        using var context = SignedIn();
        var screen = Screen<PayslipDetails>(context, p => p.Add(d => d.AttendanceCode, "ATT-2026-11"));
        screen.WaitForAssertion(() => Assert.Contains("Omar Hassan", screen.Markup), Wait);
        var details = screen.FindComponent<PayslipDetails>().Instance;
        var omar = details.AttdenDetailDataSource.Single(d => d.EmployeeName == "Omar Hassan");
        // Null rather than zero absent hours.
        omar.AbsentByHours = null;

        // CalculateDeduction is called directly, and its net salary is the whole 4500.
        Assert.Equal(4500m, details.CalculateDeduction(omar).NetSalary);
    }
}
