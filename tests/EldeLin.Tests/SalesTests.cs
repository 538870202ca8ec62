/*
 * Drives the sales screens through bUnit in a signed-in context from the shared StandInHost
 * fixture, and checks both what the screens show and what the API then returns. Each test renders
 * a screen inside the Error component, acts on it through the markup the way a user would, and
 * then waits for the result. The tests check the representatives list, an invoice posted straight
 * to the API and read back by the sales report, and a point-of-sale quotation whose stored line is
 * read back as JSON.
 */
using System.Net.Http.Json;
using System.Text.Json.Nodes;
using Bunit;
using EldeLin.Blazor.Shared.PointofSales;
using EldeLin.Blazor.Shared.Sales;
using EldeLin.Blazor.Shared.Sales.Reports;
using EldeLin.Blazor.Shared.Shared;
using Microsoft.AspNetCore.Components;

namespace EldeLin.Tests;

/// <summary>
/// Sales: its representatives, its sales report, and the point-of-sale quotation, signed in as the
/// stand-in's user.
/// </summary>
public class SalesTests : IClassFixture<StandInHost>
{
    /// <summary>
    /// Upper bound for every WaitForAssertion here, which retries its assertion until it passes or
    /// this much time has gone.
    /// </summary>
    private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);
    private readonly StandInHost host;

    public SalesTests(StandInHost host) => this.host = host;

    /// <summary>
    /// Renders the screen as child content of Error, so the handle returned is the wrapper and
    /// finds search the screen's markup inside it.
    /// </summary>
    private static IRenderedComponent<Error> Screen<TScreen>(BunitContext context) where TScreen : IComponent =>
        context.Render<Error>(p => p.AddChildContent<TScreen>());

    /// <summary>
    /// Selects buttons by `within + " button"`, so an empty scope matches any button. Buttons
    /// carrying a title attribute are excluded, which keeps titled buttons out of the text match.
    /// First throws when no button matches, which fails the test.
    /// </summary>
    private static void Click(IRenderedComponent<Error> screen, string text, string within = "") =>
        screen.Act(() => screen.FindAll(within + " button").First(b => b.TextContent.Trim() == text && !b.HasAttribute("title")), b => b.Click());

    /// <summary>
    /// Runs the GET on the thread pool and blocks for its body, so the synchronous tests can read
    /// what the API has stored; the null-forgiving parse assumes the reply is JSON.
    /// </summary>
    private JsonNode Stored(string route) => JsonNode.Parse(Task.Run(() => host.CreateClient().GetStringAsync(route)).Result)!;

    [Fact]
    public void An_employee_made_a_sales_representative_is_listed_among_the_representatives()
    {
        using var context = host.SignedIn();
        var screen = Screen<SaleRepresentitves>(context);
        screen.WaitForAssertion(() => Assert.Contains("Sales Representatives", screen.Markup), Wait);
        // Checks that the employee is absent before adding, so the row found later can only come
        // from this test's dialog.
        Assert.DoesNotContain("Omar Hassan", screen.Markup);

        Click(screen, "Add");
        // Typing only a prefix of the name into the dialog's search box fills the suggestion list
        // that the next step picks from.
        screen.Act(() => screen.Find(".e-dialog input[placeholder='Search Employees By Name/Code']"), i => i.Input("Oma"));
        // The suggestion is picked with a mousedown, not a click, on the matching list item.
        screen.Act(() => screen.FindAll("li.e-list-item").First(li => li.TextContent.Contains("Omar Hassan")), li => li.MouseDown());
        // Scoped to .e-dialog so the dialog's own Add button is pressed rather than the toolbar
        // Add clicked before.
        Click(screen, "Add", ".e-dialog");

        screen.WaitForAssertion(() => Assert.Contains(screen.FindAll("tr"), r => r.TextContent.Contains("Omar Hassan")), Wait);
        // Besides the row on screen, the employee record read back from the API must now carry
        // partner type 5.
        Assert.Equal(5, (int)Stored("api/Employee/2")["partnerTypeId"]!);
        // Another employee's name must still be missing, so only the chosen employee was added.
        Assert.DoesNotContain("Sara Khalid", screen.Markup);
    }

    [Fact]
    public void The_sales_report_lists_a_stored_invoice_with_its_client_and_reference()
    {
        // The invoice is posted and awaited before the screen is rendered, so the report's first
        // load already includes it.
        Task.Run(() => host.CreateClient().PostAsJsonAsync("api/Invoice", new
        {
            VoucherCode = "SI-0107", VoucherDate = DateTime.Today, VoucherReference = "PO-77", PartnerName = "Al Noor Supermarket",
            TotalBeforeTax = 200, Tax = 30, Total = 230, StatusName = "Paid",
        })).Wait();
        using var context = host.SignedIn();

        var report = Screen<InvoiceReportSales>(context);

        report.WaitForAssertion(() => Assert.Contains("SI-0107", report.Markup), Wait);
        // Reference and client are checked against the invoice's own row, so matches from other
        // rows cannot satisfy the test.
        var row = report.FindAll("tr").First(r => r.TextContent.Contains("SI-0107"));
        Assert.Contains("PO-77", row.TextContent);
        Assert.Contains("Al Noor Supermarket", row.TextContent);
    }

    [Fact]
    public void A_pos_quotation_prices_a_tax_inclusive_product_net_of_its_tax_and_is_saved()
    {
        using var context = host.SignedIn();
        var screen = Screen<PosQuotation>(context);
        screen.WaitForAssertion(() => Assert.Contains("Quotation Details", screen.Markup), Wait);

        // The grid's Add button has a title, which the Click helper skips, so it is found by its
        // title instead.
        screen.Act(() => screen.Find("#detailsGrid button[title=Add]"), b => b.Click());
        // Entering the product code in the edited row is what fills in the line's price and tax.
        screen.Act(() => screen.Find("#detailsGrid tr.e-editedrow input.e-textbox"), i => i.Change("RICE-5"));
        // 46 with 15% tax included: 40 net and 6 tax.
        screen.WaitForAssertion(() => Assert.Contains(screen.FindAll("#detailsGrid tr.e-editedrow td"), td => td.TextContent.Trim() == "40"), Wait);
        // Saving the row must put the product's name into the details grid before the header is
        // filled in.
        screen.Act(() => screen.Find("#detailsGrid tr.e-editedrow button[title=Save]"), b => b.Click());
        screen.WaitForAssertion(() => Assert.Contains("Basmati Rice 5kg", screen.Find("#detailsGrid").TextContent), Wait);
        // The second enabled textbox of the basic card gets the business name. Both change and
        // input events are raised, so the value reaches the component whichever event its binding
        // listens to.
        screen.Act(() => screen.FindAll("#BasicCard input.e-textbox:not([disabled])")[1], i => i.Change("Ali Trading"));
        screen.Act(() => screen.FindAll("#BasicCard input.e-textbox:not([disabled])")[1], i => i.Input("Ali Trading"));
        Click(screen, "Save");
        // Save is followed by Yes, the confirming button, before anything is stored.
        Click(screen, "Yes");

        Steps.Eventually(() =>
        {
            // Takes the last stored quotation with this business name, so earlier quotations under
            // the same name do not affect the result; Single then requires exactly one detail
            // line.
            var quotation = Stored("api/PosQuotation").AsArray().Last(q => (string)q!["businessName"] == "Ali Trading")!;
            var line = quotation["posQuotationDetails"]!.AsArray().Single()!;
            // The tuple compares code, net price and tax in one assertion, so a stored gross price
            // of 46 with tax 6 would fail it.
            Assert.Equal(("RICE-5", 40.0, 6.0), ((string)line["productCode"], (double)line["price"]!, (double)line["tax"]!));
        });
    }
}
