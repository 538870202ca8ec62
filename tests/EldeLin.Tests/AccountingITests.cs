/*
 * Drives the accounting screens through bUnit against a StandInHost that answers the API, checking
 * both the rendered markup and what the API then stores. xUnit builds one StandInHost for the
 * whole class and passes it to the constructor, so records one test posts stay visible to the
 * tests that run after it. Tests whose seeded data would shift another test's figures build a
 * private host instead. A typical test seeds through the host's HttpClient, opens a signed-in
 * BunitContext, renders a page inside Error through Screen, and waits with WaitForAssertion for
 * the asynchronous loads. Stored reads records back over HTTP to confirm that a save reached the
 * host.
 */
using System.Globalization;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Nodes;
using Bunit;
using EldeLin.Blazor.Shared.AccountingPages;
using EldeLin.Blazor.Shared.AccountingPages.Bank_BankAcc;
using EldeLin.Blazor.Shared.AccountingPages.Journals;
using EldeLin.Blazor.Shared.AccountingPages.Reports;
using EldeLin.Blazor.Shared.AccountingPages.Setup;
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Components.Modals;
using EldeLin.Blazor.Shared.Pages;
using EldeLin.Blazor.Shared.Shared;
using EldeLin.Blazor.Shared.ViewModels.Accounting.Reports;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using AccountChartDto = EldeLin.Blazor.Shared.ViewModels.Accounting.AccountChartDto;
using CostCenterView = EldeLin.Blazor.Shared.ViewModels.Accounting.CostCenterView;
using TaxDeclarationPage = EldeLin.Blazor.Shared.AccountingPages.TaxDeclaration.TaxDeclaration;

namespace EldeLin.Tests;

/// <summary>
/// Accounting I: the accounting dashboard, chart of accounts and setup, banks and cash, journals,
/// financial reports and tax declarations, signed in as the stand-in's user.
/// </summary>
public class AccountingITests : IClassFixture<StandInHost>
{
    /// <summary>
    /// Upper bound on how long each WaitForAssertion keeps retrying its check before the test
    /// fails.
    /// </summary>
    private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);
    /// <summary>
    /// Shared by every test in the class, so a test must not expect the seeded data to be untouched
    /// by the others.
    /// </summary>
    private readonly StandInHost host;

    public AccountingITests(StandInHost host) => this.host = host;

    /// <summary>
    /// Each call returns a fresh context, and every test disposes it with using so that components
    /// and services do not outlive the test.
    /// </summary>
    private BunitContext SignedIn() => host.SignedIn();

    /// <summary>Renders the screen inside the Error component the app's layout cascades.</summary>
    private static IRenderedComponent<Error> Screen<TScreen>(BunitContext context, Action<ComponentParameterCollectionBuilder<TScreen>> parameters = null) where TScreen : IComponent =>
        context.Render<Error>(p => p.AddChildContent<TScreen>(parameters ?? (_ => { })));

    /// <summary>The stand-in's records, read off the renderer's context (a check inside WaitFor runs on it).</summary>
    private JsonArray Stored(string route) =>
        JsonNode.Parse(Task.Run(() => host.CreateClient().GetStringAsync(route)).Result)!.AsArray();

    /// <summary>
    /// Posts a draft invoice, then checks that the grid first shows only posted documents and shows
    /// the draft only after the status filter is switched to Draft.
    /// </summary>
    [Fact]
    public void The_accounting_dashboard_lists_the_stored_invoices_and_bills_of_the_chosen_status()
    {
        // Saved as the invoice entry screen saves a new invoice: a draft whose journal lines carry its total.
        var reply = host.CreateClient().PostAsJsonAsync("api/Invoice", new
        {
            documentTypeId = 17, statusId = 1, statusName = "Draft", partnerId = 1, partnerName = "Al Noor Supermarket", voucherDate = new DateTime(2026, 4, 2), total = 0,
            voucherDetails = new[] { new { accountId = 11, debit = 450m, credit = 0m }, new { accountId = 7, debit = 0m, credit = 450m } },
        }).Result;
        // The reply's referenceNumber is generated by the host; it is the only way the test can
        // find the draft's row later.
        string reference = (string)JsonNode.Parse(reply.Content.ReadAsStringAsync().Result)!["referenceNumber"]!;
        using var context = SignedIn();

        var dashboard = Screen<AccDashboard>(context);

        // The dashboard loads asynchronously, so each first sight of a figure is awaited rather
        // than read straight from the first render.
        dashboard.WaitForAssertion(() => Assert.Contains("TOTAL CASH", dashboard.Markup), Wait);
        // The cash card is the ledger balance of the cash fund's account: the capital paid in.
        dashboard.WaitForAssertion(() => Assert.Contains("10,000.00", dashboard.Markup), Wait);
        // The grid opens on the posted ones: the seeded invoice and bill, not the new draft.
        dashboard.WaitForAssertion(() => Assert.Contains("INV-0011", dashboard.Markup), Wait);
        // Checked without waiting because the INV-0011 wait above has already confirmed that the
        // grid's data arrived.
        Assert.Contains("BIL-0004", dashboard.Markup);
        Assert.DoesNotContain(reference, dashboard.Markup);

        // Opens the last dropdown on the page, which the test relies on being the status filter;
        // the click is retried until that dropdown has rendered.
        dashboard.WaitForAssertion(() => dashboard.FindAll(".e-ddl-icon").Last().MouseDown(), Wait);
        // Picks the Draft entry from the opened popup's list; MouseDown is the event the
        // dropdown's list items react to.
        dashboard.WaitForAssertion(() => dashboard.FindAll("li.e-list-item").First(li => li.TextContent.Trim() == "Draft").MouseDown(), Wait);

        // Falls back to an empty string when no row matches yet, so the checks below fail as
        // assertions and keep being retried instead of throwing on null.
        string Row() => dashboard.FindAll("tr").FirstOrDefault(tr => tr.TextContent.Contains(reference))?.TextContent ?? "";
        dashboard.WaitForAssertion(() => Assert.Contains("Al Noor Supermarket", Row()), Wait);
        Assert.Contains("450", Row());
        // Once the filter is Draft, the posted seed invoice must have left the grid, which proves
        // the grid was reloaded and not only appended to.
        Assert.DoesNotContain("INV-0011", dashboard.Markup);
    }

    /// <summary>
    /// The expected receivables figure traces as the seeded 1,250 plus the 300 still owed on the
    /// partially paid invoice (450 − 150), giving 1,550 over 2 invoices. The invoice due tomorrow
    /// is left out as not yet overdue, and the 777 draft is left out as not posted.
    /// </summary>
    [Fact]
    public void The_accounting_dashboards_overdue_cards_hold_what_the_posted_invoices_and_bills_due_before_today_still_owe()
    {
        // A private host keeps these extra invoices away from the shared host, where they would
        // change the dashboard figures other tests check.
        using var own = new StandInHost();
        // EnsureSuccessStatusCode throws on a non-success reply, so a failed seed stops the test
        // at once instead of surfacing as a wrong total.
        void Store(object invoice) => own.CreateClient().PostAsJsonAsync("api/Invoice", invoice).Result.EnsureSuccessStatusCode();
        // Beside the seeded INV-0011 (1,250, overdue): one a week overdue with 150 of it paid, one posted but due
        // tomorrow, and a draft long overdue.
        Store(new { documentTypeId = 17, statusId = 3, statusName = "Partially Paid", dueDate = DateTime.Today.AddDays(-7), total = 450m, amountPaid = 150m });
        Store(new { documentTypeId = 17, statusId = 2, statusName = "Posted", dueDate = DateTime.Today.AddDays(1), total = 999m });
        Store(new { documentTypeId = 17, statusId = 1, statusName = "Draft", dueDate = DateTime.Today.AddDays(-30), total = 777m });
        using var context = own.SignedIn();

        var dashboard = Screen<AccDashboard>(context);

        // Returns the whole text of the first card whose text holds the title, or an empty string
        // while the cards are not yet rendered.
        string Card(string title) => dashboard.FindAll(".mcards").FirstOrDefault(c => c.TextContent.Contains(title))?.TextContent ?? "";
        dashboard.WaitForAssertion(() => Assert.Contains("1,550.00", Card("OVERDUE RECEIVABLES")), Wait);
        Assert.Contains("Invoices #2", Card("OVERDUE RECEIVABLES"));
        // The seeded BIL-0004.
        Assert.Contains("640.00", Card("OVERDUE PAYABLES"));
        Assert.Contains("Bills #1", Card("OVERDUE PAYABLES"));
    }

    [Fact]
    public void The_general_ledger_lists_the_rows_of_the_period_and_cost_centre_asked_for_after_their_opening()
    {
        using var context = SignedIn();
        // All accounts, over the last seven days at first: the ledger holds none of them.
        var ledger = Screen<Ledger>(context);
        ledger.WaitForAssertion(() => Assert.Contains("No records to display", ledger.Markup), Wait);
        // ReportParameters is set directly on the page instance, so the test does not have to
        // drive the date and cost-centre pickers.
        var page = ledger.FindComponent<Ledger>().Instance;

        page.ReportParameters.DateFrom = new DateTime(2026, 2, 1);
        page.ReportParameters.DateTo = new DateTime(2026, 3, 31);
        page.ReportParameters.CostCentreId = 1;
        page.ReportParameters.IncludeOpening = true;
        // Last picks the final button labelled Run in case the markup holds more than one.
        ledger.FindAll("button").Last(b => b.TextContent.Contains("Run")).Click();

        // Head Office from February: the capital paid in, after January's bank deposit less rent (48,200) carried
        // over; the City Shop's invoice of March is not there.
        ledger.WaitForAssertion(() => Assert.Contains("Capital paid in", ledger.Markup), Wait);
        // With IncludeOpening set, the rows before the period are summed into one carried-over
        // line; 48,200 is 50,000 deposited less 1,800 rent.
        Assert.Contains("transferred Balance", ledger.Markup);
        Assert.Contains("48,200", ledger.Markup);
        // The January rows must appear only inside the carried-over total, never as lines of their
        // own.
        Assert.DoesNotContain("Office rent January", ledger.Markup);
        Assert.DoesNotContain("Invoice INV-0011", ledger.Markup);
    }

    [Fact]
    public void The_general_ledger_in_arabic_asks_for_the_last_seven_days_only()
    {
        using var context = SignedIn();
        // Arabic writes a date day first, with its own marks for the time of day.
        var culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("ar");
        try
        {
            var ledger = Screen<Ledger>(context);

            // The default period of the last seven days must still parse and run under Arabic date
            // formatting, which leaves the ledger empty.
            ledger.WaitForAssertion(() => Assert.Contains("No records to display", ledger.Markup), Wait);
            Assert.DoesNotContain("Office rent January", ledger.Markup);
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
    }

    [Fact]
    public void The_small_business_dashboard_shows_the_months_figures_of_the_ledger_and_the_categories_sold()
    {
        // A private host, because the sale and the goods receipt would alter the month's figures
        // and stock that other tests read from the shared host.
        using var own = new StandInHost();
        var sale = new[]
        {
            new { accountId = 3, voucherNumber = "JV-0101", voucherDate = DateTime.Today, debit = 700m, credit = 0m },
            new { accountId = 7, voucherNumber = "JV-0101", voucherDate = DateTime.Today, debit = 0m, credit = 700m },
        };
        // Both lines share one voucher number and balance at 700 each side, dated today so they
        // fall within the dashboard's current month.
        own.CreateClient().PostAsJsonAsync("api/Ledger", sale).Result.EnsureSuccessStatusCode();
        own.CreateClient().PostAsJsonAsync("api/Grn/v2", new { documentTypeId = 27, stockDetails = new[] { new { productId = 3, qty = 5m }, new { productId = 1, qty = 2m } } }).Result.EnsureSuccessStatusCode();
        using var context = own.SignedIn();

        var dashboard = Screen<SMBDashboard>(context);

        // This month's sale, beside what the seeded invoice still leaves owing; the categories of the delivered products.
        dashboard.WaitForAssertion(() => Assert.Contains("700.00SAR", dashboard.Markup), Wait);
        // 1,250 is the seeded invoice's amount still owing, shown beside the month's 700 sale.
        Assert.Contains("1,250.00SAR", dashboard.Markup);
        Assert.Contains("Packaging", dashboard.Markup);
        Assert.Contains("Groceries", dashboard.Markup);
    }

    [Fact]
    public void The_chart_of_accounts_shows_the_accounts_tree()
    {
        using var context = SignedIn();
        // The names follow the company's language (en) where the interface speaks it; else the second names.
        CultureInfo.CurrentCulture = new CultureInfo("en-US");

        var chart = Screen<AccountsTreeView>(context);

        chart.WaitForAssertion(() => Assert.Contains("1 - Assets", chart.Markup), Wait);
        Assert.Contains("5 - Expenses", chart.Markup);
    }

    [Fact]
    public void A_cash_flow_line_saved_on_the_template_screen_is_stored()
    {
        using var context = SignedIn();
        // The wait for "Movement" confirms the template lines have loaded before the page instance
        // is used.
        var template = Screen<CashFlowTemplate>(context);
        // The lines' balance type shows whatever the language; their descriptions follow it.
        template.WaitForAssertion(() => Assert.Contains("Movement", template.Markup), Wait);
        var page = template.FindComponent<CashFlowTemplate>().Instance;

        var line = new CashFlowStatement { CashFlowDescription = "Equipment bought", CashFlowBalanceTypeId = 1, ParentId = 1 };
        // The handler is called the way the grid calls it on a save of an added row, skipping the
        // grid's edit form. Its task is discarded and not awaited, so the stored list is polled
        // afterwards until the new line shows up.
        _ = template.InvokeAsync(() => page.ActionBeginHandler(new Syncfusion.Blazor.Grids.ActionEventArgs<CashFlowStatement>
        {
            RequestType = Syncfusion.Blazor.Grids.Action.Save,
            Action = "Add",
            Data = line,
        }));

        Steps.Eventually(() => Assert.Contains(Stored("api/CashFlowStatement"), s => (string)s!["cashFlowDescription"] == "Equipment bought"));
    }

    [Fact]
    public void The_banks_and_cash_funds_screen_lists_the_banks()
    {
        using var context = SignedIn();

        var banks = Screen<BankAndCash>(context);

        banks.WaitForAssertion(() => Assert.Contains("Harbor National Bank", banks.Markup), Wait);
    }

    [Fact]
    public void The_ledger_of_an_account_lists_its_entries_with_the_running_balance()
    {
        using var context = SignedIn();

        // Opening the ledger with an account id lists only that account's rows, with the running
        // balance on each line.
        var ledger = Screen<Ledger>(context, p => p.Add(l => l.Id, 4));

        ledger.WaitForAssertion(() => Assert.Contains("Office rent January", ledger.Markup), Wait);
        // 50,000 deposited, then 1,800 paid: the second line's accumulated balance is 48,200.
        Assert.Contains("48,200", ledger.Markup);
    }

    [Fact]
    public void A_saved_journal_entry_opens_with_its_lines()
    {
        using var context = SignedIn();
        // The voucher balances at 1,800 on each side between the rent and bank accounts; its id
        // from the reply is what the entry page is opened with.
        var reply = host.CreateClient().PostAsJsonAsync("api/Voucher", new
        {
            voucherDescription = "Office rent accrual", voucherDate = new DateTime(2026, 12, 1), documentTypeId = 7, currencyId = 1, statusName = "Draft",
            voucherDetails = new[]
            {
                new { accountId = 9, accountCode = "5101", accountName = "Rent", debit = 1800m, credit = 0m },
                new { accountId = 4, accountCode = "1102", accountName = "Bank Current Account", debit = 0m, credit = 1800m },
            },
        }).Result;
        int id = (int)JsonNode.Parse(reply.Content.ReadAsStringAsync().Result)!["id"]!;

        var entry = Screen<JournalEntry>(context, p => p.Add(j => j.Id, id));

        // Both account codes and the description must show, proving the page loads the voucher's
        // lines as well as its header.
        entry.WaitForAssertion(() => Assert.Contains("1102", entry.Markup), Wait);
        Assert.Contains("5101", entry.Markup);
        Assert.Contains("Office rent accrual", entry.Markup);
    }

    [Fact]
    public void A_new_journal_entry_that_cannot_be_saved_stays_on_its_page_when_posted()
    {
        using var context = SignedIn();
        // BlazoredToasts is rendered on its own so the toast service's messages appear in markup
        // the test can read.
        var toasts = context.Render<Blazored.Toast.BlazoredToasts>();
        var navigation = context.Services.GetRequiredService<NavigationManager>();
        // Navigating before rendering makes the page start on the new-entry address, which the
        // final check expects to be unchanged.
        navigation.NavigateTo("/JournalEntries/New");
        var entry = Screen<JournalEntry>(context);

        // Post asks for a confirmation, so Yes has to be clicked before anything is saved.
        entry.Act(() => entry.FindAll("button").FirstOrDefault(b => b.TextContent.Trim() == "Post"), b => b.Click());
        entry.Act(() => entry.FindAll("button").FirstOrDefault(b => b.TextContent.Trim() == "Yes"), b => b.Click());

        // The save refuses a voucher without lines; the page keeps what was entered rather than opening voucher 0.
        toasts.WaitForAssertion(() => Assert.Contains("the voucher must have atleast 2 lines", toasts.Markup), Wait);
        // The address is still the new-entry one, so no navigation to a voucher id took place
        // after the refused save.
        Assert.EndsWith("/JournalEntries/New", navigation.Uri);
    }

    [Fact]
    public void Lines_imported_into_a_draft_journal_entry_that_the_server_refuses_keep_the_import_dialog_open_and_are_reported()
    {
        // An empty draft voucher to import lines into; its id comes back in the reply.
        var reply = host.CreateClient().PostAsJsonAsync("api/Voucher", new
        {
            voucherDescription = "Opening cash", voucherDate = new DateTime(2026, 12, 1), documentTypeId = 7, currencyId = 1, statusId = 1, statusName = "Draft", isDraft = true,
            voucherDetails = Array.Empty<object>(),
        }).Result;
        int id = (int)JsonNode.Parse(reply.Content.ReadAsStringAsync().Result)!["id"]!;
        // Replaces the scoped HttpClient with one whose handler chain goes through Wire, given the
        // test server's handler and the validate route. The false argument keeps the handler alive
        // when the client is disposed, since the host owns it.
        using var context = host.SignedIn(services => services.AddScoped(_ => new HttpClient(new Wire(host.Server.CreateHandler(), "api/Voucher/Validate"), false) { BaseAddress = host.Server.BaseAddress }));
        var shown = new List<Blazored.Toast.Services.ToastLevel>();
        // Records the level of every toast shown, so the test can look for an error without
        // reading toast markup.
        context.Services.GetRequiredService<Blazored.Toast.Services.IToastService>().OnShow += (level, _, _) => shown.Add(level);
        // No column choice is saved for the dialog; the browser answers once the dialog's columns are declared.
        var savedColumns = context.JSInterop.Setup<string>("localStorage.getItem", "Misc-voucher-excel-import");
        var entry = Screen<JournalEntry>(context, p => p.Add(j => j.Id, id));
        entry.Act(() => entry.FindAll("button").FirstOrDefault(b => b.TextContent.Trim() == "Import Excel"), b => b.Click());
        entry.WaitForAssertion(() => Assert.NotEmpty(entry.FindComponents<EldeLin.Blazor.Shared.Components.Excel.ExcelImport<EldeLin.Blazor.Shared.ViewModels.Accounting.VoucherDetail>>()), Wait);
        // SetResult runs through InvokeAsync so the dialog's continuation resumes on the
        // renderer's dispatcher. A null answer means no saved column choice.
        entry.InvokeAsync(() => savedColumns.SetResult(null)).Wait();

        // Account, debit, credit and currency, read by position.
        var workbook = new NPOI.XSSF.UserModel.XSSFWorkbook();
        var sheet = workbook.CreateSheet("Lines");
        // Rows 0 and 1 carry data directly, with no header row. The two lines balance at 250 each
        // side, so they would pass a plain debit-equals-credit check.
        foreach (var (account, debit, credit, r) in new[] { ("Main Cash Box", 250d, 0d, 0), ("Capital", 0d, 250d, 1) })
        {
            var row = sheet.CreateRow(r);
            row.CreateCell(0).SetCellValue(account);
            row.CreateCell(1).SetCellValue(debit);
            row.CreateCell(2).SetCellValue(credit);
            row.CreateCell(3).SetCellValue("SAR");
        }
        using var file = new MemoryStream();
        // The true argument leaves the MemoryStream open, so its bytes can still be taken with
        // ToArray for the upload.
        workbook.Write(file, true);
        entry.WaitForAssertion(() => Assert.NotEmpty(entry.FindComponents<Microsoft.AspNetCore.Components.Forms.InputFile>()), Wait);
        entry.FindComponent<Microsoft.AspNetCore.Components.Forms.InputFile>().UploadFiles(InputFileContent.CreateFromBinary(file.ToArray(), "lines.xlsx"));
        entry.Act(() => entry.FindAll("button").FirstOrDefault(b => b.TextContent.Trim() == "Save Items"), b => b.Click());

        Steps.Eventually(() => Assert.Contains(Blazored.Toast.Services.ToastLevel.Error, shown));
        // The Save Items button still being present shows the import dialog stayed open after the
        // refused save.
        Assert.Contains(entry.FindAll("button"), b => b.TextContent.Trim() == "Save Items");
    }

    [Fact]
    public void The_account_dialog_brings_each_page_once_also_when_opened_again_after_a_pick()
    {
        // A stand-in of its own, as the accounts added to fill three pages of the dialog must reach no other test.
        using var own = new StandInHost();
        // Thirty extra leaf accounts are added so the dialog's list runs past two pages of 20
        // rows.
        for (int i = 1; i <= 30; i++)
        {
            own.CreateClient().PostAsJsonAsync("api/ChartOfAccounts", new { accountCode = $"59{i:00}", accountName = $"Sundry Expense {i}", isGroup = false, accountTypeId = 5 }).Result.EnsureSuccessStatusCode();
        }
        using var context = own.SignedIn();
        var picked = new List<AccountChartDto>();
        // The Table fragment declares a single AccountCode column, so each row's text is the
        // account code, and the distinct check below compares codes.
        var dialog = context.Render<TableModal<AccountChartDto>>(p => p
            .Add(m => m.ApiRoute, "api/ChartOfAccounts/Leaves/V2")
            .Add(m => m.OnAccountSelected, a => picked.Add(a))
            .Add(m => m.Table, b => { b.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(0); b.AddAttribute(1, "Field", "AccountCode"); b.CloseComponent(); }));
        List<string> Rows() => dialog.FindAll("tr.e-row").Select(r => r.TextContent.Trim()).ToList();
        // Open is called through the renderer's dispatcher, and Render then refreshes the markup
        // the row queries read.
        void Open() { dialog.InvokeAsync(dialog.Instance.Open).Wait(); dialog.Render(); }

        Open();
        // The first page holds 20 rows; GetNextSet stands in for the list scrolling to its bottom
        // and brings the next 20.
        dialog.WaitForAssertion(() => Assert.Equal(20, Rows().Count), Wait);
        // The bottom of the list scrolls into view: the next page comes.
        dialog.InvokeAsync(dialog.Instance.GetNextSet).Wait();
        dialog.WaitForAssertion(() => Assert.Equal(40, Rows().Count), Wait);
        // Picking a row must raise OnAccountSelected exactly once.
        dialog.Act("tr.e-row", r => r.Click());
        Assert.Single(picked);

        Open();
        dialog.InvokeAsync(dialog.Instance.GetNextSet).Wait();
        // After reopening and fetching one more page, 44 rows must be present and all distinct, so
        // no page is appended twice after a pick.
        dialog.WaitForAssertion(() => Assert.Equal(44, Rows().Count), Wait);
        Assert.Equal(44, Rows().Distinct().Count());
    }

    [Fact]
    public void A_cost_centre_box_for_locations_only_starts_on_the_first_location_it_lists()
    {
        using var context = SignedIn();
        int? chosen = null;
        // The first listed cost centre is expected to be excluded by the location-only filter, so
        // the box must settle on Id 2 and show its name.
        var box = context.Render<CostCenterComboBox>(p => p
            .Add(c => c.IsLocationOnly, true)
            .Add(c => c.costCenters, new List<CostCenterView> { new() { Id = 7, CostCentreName = "Projects Unit", DivisionId = 2 }, new() { Id = 2, CostCentreName = "City Shop", DivisionId = 1 } })
            .Add(c => c.ValueChanged, v => chosen = v));

        box.WaitForAssertion(() => Assert.Equal(2, chosen), Wait);
        Assert.Equal("City Shop", box.Find("input").GetAttribute("value"));
    }

    [Fact]
    public void The_purchase_products_reports_export_keeps_to_the_suppliers_rows_its_grid_is_filtered_on()
    {
        // A posted bill from another supplier gives the filter something to exclude; without it
        // the export check would pass even with no filtering.
        host.CreateClient().PostAsJsonAsync("api/Bill", new
        {
            documentTypeId = 8, statusId = 2, statusName = "Posted", voucherCode = "BIL-0301", voucherDate = new DateTime(2026, 3, 9), partnerId = 3, partnerName = "Desert Foods Supply", total = 120m,
        }).Result.EnsureSuccessStatusCode();
        using var context = SignedIn();
        var report = Screen<BillProductsReport>(context);
        // Opens the Supplier column's filter menu, sets the operator to equal and the value, then
        // applies the filter.
        report.Act(() => report.FindAll("th").First(h => h.TextContent.Contains("Supplier")).QuerySelector("button.e-filtermenudiv"), b => b.Click());
        report.Act(".e-filter-popup select.e-filter-operator", s => s.Change("equal"));
        report.Act(".e-filter-popup input.e-filter-value", i => i.Change("Global Packaging Ltd"));
        report.Act(() => report.FindAll(".e-filter-popup button").First(b => b.TextContent.Trim() == "Filter"), b => b.Click());

        // The export button is the one holding the Excel icon.
        report.Act(() => report.FindAll("button").First(b => b.QuerySelector("i.fa-file-excel") != null), b => b.Click());

        // The export hands on what the stand-in answered for the grid's filter.
        report.WaitForAssertion(() => Assert.Contains(context.JSInterop.Invocations, i => i.Identifier == "saveAs"), Wait);
        // The second argument passed to saveAs is the JSON the export sends; its Items array holds
        // the exported rows.
        var exported = JsonNode.Parse((string)context.JSInterop.Invocations.Last(i => i.Identifier == "saveAs").Arguments[1]!)!["Items"]!.AsArray();
        Assert.NotEmpty(exported);
        // Every exported row must belong to the filtered supplier; NotEmpty above stops this from
        // passing on an empty export.
        Assert.All(exported, b => Assert.Equal("Global Packaging Ltd", (string)b!["partnerName"]));
    }

    [Fact]
    public void The_trial_balance_totals_the_posting_accounts_and_shows_it_balanced()
    {
        using var context = SignedIn();

        var report = Screen<TrialBalance>(context);

        // 63,690 is the ledger's total on each side over the year, counting posting accounts only.
        report.WaitForAssertion(() => Assert.Contains("4101 - Sales", report.Markup), Wait);
        // The ledger's debits and credits over the year; the group lines ("1 - Assets" with 61,250) are left out.
        Assert.Contains("63,690.00", report.Markup);
        Assert.Contains("Balanced", report.Markup);
    }

    [Fact]
    public void The_trial_balance_opens_the_period_with_the_earlier_rows_of_the_cost_centre_asked_for()
    {
        using var context = SignedIn();
        var report = Screen<TrialBalance>(context);
        report.WaitForAssertion(() => Assert.Contains("2101 - Trade Payables", report.Markup), Wait);
        var page = report.FindComponent<TrialBalance>().Instance;

        // Only the cost centre, start date and opening flag are changed; the end date is left at
        // the page's default.
        page.ReportParameters.CostCentreId = 1;
        page.ReportParameters.DateFrom = new DateTime(2026, 2, 1);
        page.ReportParameters.IncludeOpening = true;
        report.Act(() => report.FindAll("button").Last(b => b.TextContent.Contains("Run")), b => b.Click());

        // Head Office alone: January's deposit, sale and rent open the period (50,000 each side), the capital
        // paid in February is its movement; the City Shop's bill is not there.
        report.WaitForAssertion(() => Assert.DoesNotContain("2101 - Trade Payables", report.Markup), Wait);
        Assert.Contains("50,000.00", report.Markup);
        Assert.Contains("10,000.00", report.Markup);
        Assert.DoesNotContain("Unbalanced", report.Markup);
    }

    [Fact]
    public void A_saved_tax_declaration_shows_its_sales_and_purchases_tax()
    {
        using var context = SignedIn();

        var declaration = Screen<TaxDeclarationPage>(context, p => p.Add(t => t.Id, 1));

        declaration.WaitForAssertion(() => Assert.Contains("TXD-0001", declaration.Markup), Wait);
        // 7,500 sales tax due less 270 purchases tax paid.
        declaration.WaitForAssertion(() => Assert.Contains("7230", declaration.Markup), Wait);
    }

    [Fact]
    public void The_balance_sheet_sets_the_assets_against_the_liabilities_and_equities()
    {
        using var context = SignedIn();

        var report = Screen<BalanceSheet>(context);

        report.WaitForAssertion(() => Assert.Contains("1102 - Bank Current Account", report.Markup), Wait);
        Assert.Contains("Liabilities &amp; Equities", report.Markup);
        Assert.DoesNotContain("Revenues", report.Markup);
        // The first grid holds the assets and the second the liabilities and equities; each
        // account must land on its own side only.
        var grids = report.FindComponents<FinancialAccountsGrid>();
        grids[0].WaitForAssertion(() => Assert.Contains("1201 - Trade Receivables", grids[0].Markup), Wait);
        grids[1].WaitForAssertion(() => Assert.Contains("2101 - Trade Payables", grids[1].Markup), Wait);
        Assert.DoesNotContain("2101 - Trade Payables", grids[0].Markup);
        Assert.Contains("3101 - Capital", grids[1].Markup);
        Assert.DoesNotContain("4101 - Sales", grids[1].Markup);
        // The profit sales less rent and purchases made (51,250 - 2,440) closes the equity side to the assets' 59,450.
        Assert.Contains("48,810.00", grids[1].Markup);
        Assert.Contains("59,450.00", grids[0].Markup);
        Assert.Contains("59,450.00", grids[1].Markup);
    }

    [Fact]
    public void The_income_statement_sets_the_revenues_against_the_expenses()
    {
        using var context = SignedIn();

        var report = Screen<IncomeStatement>(context);

        // Waits until both grids exist before indexing them: the first holds the revenues and the
        // second the expenses.
        report.WaitForAssertion(() => Assert.Equal(2, report.FindComponents<FinancialAccountsGrid>().Count), Wait);
        var grids = report.FindComponents<FinancialAccountsGrid>();
        grids[0].WaitForAssertion(() => Assert.Contains("51,250.00", grids[0].Markup), Wait);
        grids[1].WaitForAssertion(() => Assert.Contains("5102 - Purchases", grids[1].Markup), Wait);
        Assert.Contains("2,440.00", grids[1].Markup);
        Assert.DoesNotContain("5101 - Rent", grids[0].Markup);
        // Balance sheet accounts such as the bank must not appear on the income statement.
        Assert.DoesNotContain("1102 - Bank Current Account", report.Markup);
    }

    [Fact]
    public void The_equity_and_cash_flow_statements_each_show_the_lines_of_their_own_template()
    {
        using var context = SignedIn();
        CultureInfo.CurrentCulture = new CultureInfo("en-US");
        // Adds a cascading string dictionary with these two keys to the render tree ahead of both
        // statement screens.
        context.RenderTree.Add<CascadingValue<Dictionary<string, string>>>(p => p.Add(c => c.Value, new Dictionary<string, string> { ["HEQXX"] = "Statement of Changes in Equity", ["ACFS"] = "Cash Flow statement" }));

        var equity = Screen<EquityStatementReport>(context);
        equity.WaitForAssertion(() => Assert.Contains("Profit for the year", equity.Markup), Wait);
        // Sales credited 51,250 and rent debited 1,800 in the ledger.
        Assert.Contains("49450", equity.Markup);
        Assert.DoesNotContain("Operating activities", equity.Markup);

        var cashFlow = Screen<CashFlow>(context);
        cashFlow.WaitForAssertion(() => Assert.Contains("Operating activities", cashFlow.Markup), Wait);
        // The bank took in 48,200 net and rent took 1,800: the header sums its lines.
        Assert.Contains("46400", cashFlow.Markup);
        Assert.DoesNotContain("Profit for the year", cashFlow.Markup);
    }

    [Fact]
    public void The_printable_trial_balance_lists_the_accounts_with_their_totals()
    {
        using var context = SignedIn();

        var report = Screen<TrialBalanceWithPdf>(context);

        report.WaitForAssertion(() => Assert.Contains("4101 - Sales", report.Markup), Wait);
        // The page sets no period, so every ledger row counts.
        Assert.Contains("63,690.00", report.Markup);
    }

    [Fact]
    public void A_cash_flow_line_whose_delete_is_cancelled_stays_listed()
    {
        using var context = SignedIn();
        var template = Screen<CashFlowTemplate>(context);
        template.WaitForAssertion(() => Assert.Contains("Movement", template.Markup), Wait);
        // The row count before the delete is compared with the count after the Cancel click.
        int lines = template.FindAll("tbody tr").Count;

        template.Act("button[title=Delete]", b => b.Click());
        // Cancel is found by exact button text inside the open confirmation popup's footer.
        template.Act(() => template.FindAll(".e-popup-open .e-footer-content button").First(b => b.TextContent == "Cancel"), b => b.Click());

        // The popup must close before the rows are counted again, or the count could be taken
        // while the dialog is still up.
        template.WaitForAssertion(() => Assert.Empty(template.FindAll(".e-popup-open")), Wait);
        Assert.Equal(lines, template.FindAll("tbody tr").Count);
    }

    [Fact]
    public void A_cost_centre_added_through_its_dialog_is_listed_once_and_the_dialog_closes()
    {
        using var context = SignedIn();
        context.RenderTree.Add<CascadingValue<Dictionary<string, string>>>(p => p.Add(c => c.Value, new Dictionary<string, string> { ["ACCR"] = "Cost Centre" }));
        var screen = Screen<CostCentre>(context);

        screen.Act("#Add button", b => b.Click());
        screen.Act(".e-edit-dialog input[name=CostCentreName]", i => i.Change("Harbour Desk"));
        screen.Act(".e-edit-dialog .e-footer-content .e-primary", b => b.Click());

        screen.WaitForAssertion(() => Assert.Empty(screen.FindAll(".e-edit-dialog")), Wait);
        // Exactly one matching cell in the grid and exactly one stored record, so the save must
        // not add the row twice.
        screen.WaitForAssertion(() => Assert.Single(screen.FindAll("td"), c => c.TextContent.Trim() == "Harbour Desk"), Wait);
        Assert.Single(Stored("api/CostCenter"), c => (string)c!["costCentreName"] == "Harbour Desk");
    }

    [Fact]
    public void A_rate_typed_into_a_currencys_row_is_stored()
    {
        using var context = SignedIn();
        context.RenderTree.Add<CascadingValue<Dictionary<string, string>>>(p => p.Add(c => c.Value, new Dictionary<string, string> { ["ACURR"] = "Currencies" }));
        var screen = Screen<EldeLin.Blazor.Shared.AccountingPages.Setup.Currency>(context);
        screen.WaitForAssertion(() => Assert.Contains("Euro", screen.Find("tbody").TextContent), Wait);

        screen.Act(() => screen.FindAll("tbody tr").First(r => r.TextContent.Contains("Euro")).QuerySelector("button[title=Edit]"), b => b.Click());
        // Edits the rate in the row being edited and saves it.
        screen.Act("tr.e-editedrow input.e-numerictextbox", i => i.Change("4.25"));
        screen.Act("tr.e-editedrow button[title=Save]", b => b.Click());

        // The row shows Euro while the stored record's currencyName is EUR; the rate must come
        // through as the decimal 4.25.
        Steps.Eventually(() => Assert.Contains(Stored("api/Currency"), c => (string)c!["currencyName"] == "EUR" && (decimal)c["rate"] == 4.25m));
    }

    [Fact]
    public void Deleting_a_bank_account_leaves_the_clicked_account_of_the_bank_stored_and_listed()
    {
        foreach (var (code, name) in new[] { ("CE1", "Cedar Payroll"), ("CE2", "Cedar Savings") })
        {
            // Two accounts under the same bank; Task.Run keeps the blocking Wait off the caller's
            // synchronization context, as in Stored.
            Task.Run(() => host.CreateClient().PostAsJsonAsync("api/BankAcc", new { bankId = 2, shortCode = code, bankAccName = name, currencyId = 1, hasTransaction = false })).Wait();
        }
        using var context = SignedIn();
        var screen = Screen<BankAndCash>(context);
        // Expands the detail row of the bank that owns the two accounts, which shows the
        // BankAccounts grid.
        screen.Act(() => screen.FindAll("tr.e-row").FirstOrDefault(r => r.TextContent.Contains("Cedar Commercial Bank"))?.QuerySelector(".e-detailicon"), b => b.Click());

        // CE1 is selected by a click on its first cell, and then CE2's own delete button is
        // pressed. The delete must act on CE2, not on the selected row.
        screen.Act(() => screen.FindAll("#BankAccounts tr.e-row").FirstOrDefault(r => r.TextContent.Contains("CE1"))?.QuerySelector("td"), td => td.Click());
        screen.Act(() => screen.FindAll("#BankAccounts tr.e-row").FirstOrDefault(r => r.TextContent.Contains("CE2"))?.QuerySelector("button[title=Delete]"), b => b.Click());

        screen.WaitForAssertion(() => Assert.DoesNotContain("CE2", screen.Find("#BankAccounts tbody").TextContent), Wait);
        Steps.Eventually(() => Assert.DoesNotContain(Stored("api/BankAcc"), a => (string)a!["shortCode"] == "CE2"));
        // A short pause lets any further request from the delete reach the host before CE1's
        // survival is checked.
        Thread.Sleep(500);
        Assert.Contains(Stored("api/BankAcc"), a => (string)a!["shortCode"] == "CE1");
        Assert.Contains("CE1", screen.Find("#BankAccounts tbody").TextContent);
    }

    [Fact]
    public void A_child_account_ticked_active_in_its_dialog_is_stored_active()
    {
        using var context = SignedIn();
        var screen = Screen<Accounts>(context);
        screen.Act(() => screen.FindAll("#ACGrid tr.e-row").FirstOrDefault(r => r.TextContent.Contains("11 - Cash and Banks"))?.QuerySelector("button[title='Add Child']"), b => b.Click());

        // The first and second text boxes in the dialog take the code and the name; the last
        // checkbox in the dialog is ticked before saving.
        screen.Act(() => screen.FindAll(".e-edit-dialog input.e-textbox")[0], i => i.Change("1109"));
        screen.Act(() => screen.FindAll(".e-edit-dialog input.e-textbox")[1], i => i.Change("Till Float"));
        screen.Act(() => screen.FindAll(".e-edit-dialog input[type=checkbox]").Last(), c => c.Change(true));
        screen.Act(".e-edit-dialog button.e-primary", b => b.Click());

        Steps.Eventually(() => Assert.Contains(Stored("api/ChartOfAccounts"), a => (string)a!["accountName"] == "Till Float"));
        // Single also proves the save stored the account only once.
        Assert.True((bool)Assert.Single(Stored("api/ChartOfAccounts"), a => (string)a!["accountName"] == "Till Float")!["isActive"]!);
    }

    [Fact]
    public void A_bank_with_bank_accounts_stays_listed_when_it_is_deleted()
    {
        using var context = SignedIn();
        var screen = Screen<BankAndCash>(context);
        screen.WaitForAssertion(() => Assert.Contains("Harbor National Bank", screen.Markup), Wait);
        var grid = screen.FindComponent<Syncfusion.Blazor.Grids.SfGrid<Blazor.Shared.ViewModels.Accounting.BankDto>>();
        // The bank's record is taken from the Banks component's own list so the grid gets the same
        // object it renders.
        var bank = screen.FindComponent<Banks>().Instance.BankDtos.Single(b => b.BankName == "Harbor National Bank");

        // Calls the grid's delete directly with the Id key, bypassing any confirmation; the bank
        // is expected to stay listed because it has accounts.
        grid.InvokeAsync(() => grid.Instance.DeleteRecordAsync("Id", bank)).Wait();

        Assert.Contains("Harbor National Bank", grid.Markup);
    }
}
