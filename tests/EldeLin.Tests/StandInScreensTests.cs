using System.Net.Http.Json;
using System.Text.Json.Nodes;
using Bunit;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Components.Cards;
using EldeLin.Blazor.Shared.CustomerRelationships;
using EldeLin.Blazor.Shared.Inventory_Pages;
using EldeLin.Blazor.Shared.Inventory_Pages.Products.ProductDetails;
using EldeLin.Blazor.Shared.Inventory_Pages.Reports;
using EldeLin.Blazor.Shared.Pages.Dashboard;
using EldeLin.Blazor.Shared.Purchase;
using EldeLin.Blazor.Shared.Services.InventoryServices.Products;
using EldeLin.Blazor.Shared.Shared;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;

namespace EldeLin.Tests;

/// <summary>
/// What the screens read from the API stand-in: report filters, stored documents and products,
/// dashboard figures computed from the store and help texts.
/// </summary>
public class StandInScreensTests : IClassFixture<StandInHost>
{
    /// <summary>
    /// Ten seconds per WaitForAssertion, half of the limit Steps uses for its own waits.
    /// </summary>
    private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);
    private readonly StandInHost host;

    public StandInScreensTests(StandInHost host) => this.host = host;

    /// <summary>
    /// Renders the screen as Error's child content; with no parameters given, an empty builder is
    /// passed so the screen gets none.
    /// </summary>
    private static IRenderedComponent<Error> Screen<TScreen>(BunitContext context, Action<ComponentParameterCollectionBuilder<TScreen>> parameters = null) where TScreen : IComponent =>
        context.Render<Error>(p => p.AddChildContent<TScreen>(parameters ?? (_ => { })));

    private JsonObject Post(string route, object record)
    {
        var reply = Task.Run(() => host.CreateClient().PostAsJsonAsync(route, record)).Result;
        Assert.True(reply.IsSuccessStatusCode);
        return JsonNode.Parse(Task.Run(() => reply.Content.ReadAsStringAsync()).Result)!.AsObject();
    }

    [Fact]
    public void The_stock_movement_report_lists_the_stored_movements_for_the_unit_view_it_asks()
    {
        using var context = host.SignedIn();

        // The report asks for Unit=1 (a view of the quantities); its records name their unit ("Bag").
        var report = Screen<StockMovementReport>(context);

        // The rows arrive after the first render, so the first product is waited for and the
        // second is checked once it is there.
        report.WaitForAssertion(() => Assert.Contains("Basmati Rice 5kg", report.Markup), Wait);
        Assert.Contains("Olive Oil 1L", report.Markup);
    }

    [Fact]
    public void The_movement_reports_show_the_header_of_the_dates_in_their_link()
    {
        // Header figures kept for January alone: a report finds them only by asking for the link's dates.
        var store = host.Services.GetRequiredService<EldeLin.Api.JsonStore>();
        // Both headers are stored before the context is made, under the route the report reads.
        store.Add("InventoryReports/ProductMovementHeader", new JsonObject { ["sku"] = "RICE-5", ["locationId"] = 1, ["dateFrom"] = "2026-01-01", ["dateTo"] = "2026-01-31", ["productName"] = "Basmati Rice 5kg in January" });
        store.Add("InventoryReports/AssetMovementHeader", new JsonObject { ["assetId"] = 1, ["locationId"] = 1, ["dateFrom"] = "2026-01-01", ["dateTo"] = "2026-01-31", ["productName"] = "Office Laptop in January" });
        using var context = host.SignedIn();

        // Opening by address sends the query string through the router, as a navigation in the app
        // would.
        var products = context.Open("/ProductMovementReport?SKU=RICE-5&LocationId=1&DateFrom=2026-01-01&DateTo=2026-01-31");
        products.WaitForAssertion(() => Assert.Contains("Basmati Rice 5kg in January", products.Markup), Wait);
        var assets = context.Open("/AssetProductMovementReport?AssetId=1&LocationId=1&DateFrom=2026-01-01&DateTo=2026-01-31");
        assets.WaitForAssertion(() => Assert.Contains("Office Laptop in January", assets.Markup), Wait);
    }

    [Fact]
    public void A_saved_purchase_order_is_listed_with_its_reference_names_line_count_and_total()
    {
        var order = Post("api/PurchaseOrder/CreatDocumentHeaderWithDetails", new
        {
            // As the order screen sends it: the names empty beside their ids.
            documentTypeId = 2, supplierId = 3, supplierName = (string)null, targetLocationId = 1, targetLocationName = (string)null,
            currencyId = 1, currencyName = (string)null, documentDate = DateTime.Today, documentStatusId = 0, itemCounts = 0,
            documentDetails = new[]
            {
                new { id = 0, productId = 3, productCode = "CUP-50", qty = 4.0, unitCost = 2.5, amount = 10.0 },
                new { id = 0, productId = 1, productCode = "RICE-5", qty = 3.0, unitCost = 20.0, amount = 60.0 },
            },
        });
        string reference = (string)order["referenceNumber"]!;
        Assert.StartsWith("PO-", reference);
        var lineIds = order["documentDetails"]!.AsArray().Select(l => (int)l!["id"]!).ToList();
        Assert.Equal(2, lineIds.Distinct().Count(id => id > 0));
        using var context = host.SignedIn();

        var list = Screen<PurchasesPO>(context);

        // Returns "" until the row exists, so Contains fails and the wait tries again;
        // SingleOrDefault also throws if two rows carry the reference.
        string Row() => list.FindAll("tr").SingleOrDefault(tr => tr.TextContent.Contains(reference))?.TextContent ?? "";
        // The status name shows once the list has read the document statuses.
        list.WaitForAssertion(() => Assert.Contains("Draft", Row()), Wait);
        string row = Row();
        Assert.Contains("Desert Foods Supply", row);
        Assert.Contains("Main Warehouse", row);
        // The total is 4 × 2.5 + 3 × 20 = 10 + 60 = 70, shown with three decimals.
        Assert.Contains("70.000", row);
    }

    [Fact]
    public async Task A_product_added_through_the_products_service_opens_on_its_page_and_is_the_latest_on_the_dashboard()
    {
        using var context = host.SignedIn();
        // Adding through the service sends the request with the signed-in context's clients and
        // token; the returned Id then opens the product's page.
        var added = await context.Services.GetRequiredService<IProductsService>().NewProduct(new ProductDetailDto
        {
            ProductTitle = "Jasmine Rice 2kg", CategoryId = 3, ProductTypeId = 1, UnitCategoryId = 1, PackSize = 1, SalesPrice = 12.5m,
            Products = new List<NewProductDto> { new() { ProductName = "Jasmine Rice 2kg", DateCreated = DateTime.Today, ProductUnits = new() } },
        });

        var page = Screen<ProductMasterDetailsPage>(context, p => p.Add(s => s.ProductMasterId, added.Id));
        page.WaitForAssertion(() => Assert.Contains("Jasmine Rice 2kg", page.Markup), Wait);
        // The page has loaded, and no unhandled error text may be shown next to the product.
        Assert.DoesNotContain("An unhandled error", page.Markup);

        var dashboard = Screen<INVDashboard>(context);
        dashboard.WaitForAssertion(() => Assert.Contains("Jasmine Rice 2kg", dashboard.Markup), Wait);
    }

    private static int Card(IRenderedComponent<Error> dashboard, string title)
    {
        // Takes the last element, in document order, whose text holds the title and a digit; Last
        // throws while no card shows a number, which lets WaitForAssertion retry.
        var card = dashboard.FindAll("*").Last(e => e.TextContent.Contains(title) && System.Text.RegularExpressions.Regex.IsMatch(e.TextContent, @"\d"));
        // The title is removed before the first run of digits is parsed, so for "CLOSED TICKETS 4"
        // the result is 4.
        return int.Parse(System.Text.RegularExpressions.Regex.Match(card.TextContent.Replace(title, ""), @"\d+").Value);
    }

    [Fact]
    public void The_ticket_cards_count_a_new_ticket_as_unassigned_and_a_closed_one_as_closed()
    {
        using var context = host.SignedIn();
        var before = Screen<CRDashboard>(context);
        before.WaitForAssertion(() => Assert.Contains("UNASSIGNED TICKETS", before.Markup), Wait);
        // Waits until the closed card shows a number, so all three counts are read after loading.
        before.WaitForAssertion(() => Card(before, "CLOSED TICKETS"), Wait);
        int unassigned = Card(before, "UNASSIGNED TICKETS"), open = Card(before, "OPEN TICKETS"), closed = Card(before, "CLOSED TICKETS");

        // The first ticket has no agent and only one status; the second has an agent, and its last
        // status is 7. The test expects them to count as unassigned and closed.
        Post("api/SupportTicket", new { subject = "Scanner not found", agentId = 0, timeLine = new[] { new { timelineStatusId = 1 } } });
        Post("api/SupportTicket", new { subject = "Report totals", agentId = 1, timeLine = new[] { new { timelineStatusId = 1 }, new { timelineStatusId = 3 }, new { timelineStatusId = 7 } } });
        // A new render reads the counts again; the first screen is not refreshed.
        var after = Screen<CRDashboard>(context);

        after.WaitForAssertion(() => Assert.Equal(unassigned + 1, Card(after, "UNASSIGNED TICKETS")), Wait);
        Assert.Equal(open, Card(after, "OPEN TICKETS"));
        // The open count must stay the same, because neither new ticket should count as open.
        Assert.Equal(closed + 1, Card(after, "CLOSED TICKETS"));
    }

    [Fact]
    public void The_help_panel_shows_the_explanation_of_an_entry_screen()
    {
        using var context = host.SignedIn();

        // The customers screen (help text 97) of the retail accounts screen (166).
        var help = context.Render<ScreenExplantionComp>(p => p.Add(c => c.Screenid, 166).Add(c => c.Customid, 97));

        // The explanation is read from the component's state rather than from the markup, and an
        // empty string stands in while it is null.
        help.WaitForAssertion(() => Assert.Contains("Customers", help.Instance.Screenexplanation?.Explaination ?? ""), Wait);
    }

    [Fact]
    public void The_users_dashboard_counts_a_signed_up_user_as_a_request_and_not_as_active()
    {
        using var context = host.SignedIn();
        // This local Card shadows the static helper and reads the Amount text of the Card
        // component with the given title.
        string Card(IRenderedComponent<UsersRequest> page, string title) =>
            page.FindComponents<Card>().First(c => c.Instance.Title == title).Instance.Amount;
        var before = context.Render<UsersRequest>();
        // A zero total means the counts have not loaded yet, since the signed-in user exists.
        before.WaitForAssertion(() => Assert.NotEqual("0", Card(before, "Total Users")), Wait);
        int users = int.Parse(Card(before, "Total Users")), active = int.Parse(Card(before, "Active Users")), requests = int.Parse(Card(before, "User Requests"));
        // Before anyone signs up, every stored user is active.
        Assert.Equal(users, active);

        Post("api/Auth/Register", new { Email = "noor@example.com", UserName = "noor", Password = "Noor@123", ConfirmPassword = "Noor@123" });

        var after = context.Render<UsersRequest>();
        // The new user must add one to the total and one to the requests, leaving the active count
        // unchanged.
        after.WaitForAssertion(() => Assert.Equal((users + 1).ToString(), Card(after, "Total Users")), Wait);
        Assert.Equal(active.ToString(), Card(after, "Active Users"));
        Assert.Equal((requests + 1).ToString(), Card(after, "User Requests"));
    }
}
