/*
 * Exercises the inventory screens end to end: each test renders a screen with bUnit in a signed-in
 * context from StandInHost, drives its inputs and buttons, and then checks the markup, the toasts
 * raised, or the JSON the host's server returns. The single StandInHost instance is shared by
 * every test in the class, so data written by one test, such as a new brand or supplier, stays
 * visible to later tests. Server-side checks go through Stored, which reads the API directly
 * rather than the screen.
 */
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Nodes;
using Blazored.Toast.Services;
using Bunit;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Inventory_Pages;
using EldeLin.Blazor.Shared.Shared;
using Microsoft.AspNetCore.Components;
using EldeLin.Blazor.Shared.Inventory_Pages.DataImport;
using EldeLin.Blazor.Shared.Inventory_Pages.Masters;
using EldeLin.Blazor.Shared.Inventory_Pages.Products.ProductOps;
using EldeLin.Blazor.Shared.Inventory_Pages.Setup.Locations;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;
using NPOI.XSSF.UserModel;

namespace EldeLin.Tests;

/// <summary>
/// Inventory I: the inventory dashboard, products, masters, setup and data import screens, signed
/// in as the stand-in's user.
/// </summary>
public class InventoryITests : IClassFixture<StandInHost>
{
    /// <summary>
    /// xUnit creates one StandInHost for the whole class and passes the same instance to each
    /// test's constructor, so its server and data outlive a single test.
    /// </summary>
    private readonly StandInHost host;

    public InventoryITests(StandInHost host) => this.host = host;

    /// <summary>
    /// A context whose local storage holds the token the stand-in gives the admin user, as after
    /// signing in.
    /// </summary>
    private Task<BunitContext> SignedIn() => Task.FromResult(host.SignedIn());

    /// <summary>
    /// Renders the screen inside the Error component the app cascades, as the app's layout does.
    /// </summary>
    private static IRenderedComponent<Error> Screen<TScreen>(BunitContext context) where TScreen : IComponent =>
        context.Render<Error>(parameters => parameters.AddChildContent<TScreen>());

    /// <summary>
    /// Uses a fresh HttpClient from the host for each call; GetStringAsync throws on a non-success
    /// status, so a failing route fails the test rather than returning an empty body.
    /// </summary>
    private async Task<string> Stored(string route) => await host.CreateClient().GetStringAsync(route);

    [Fact]
    public async Task The_inventory_dashboard_shows_its_panels()
    {
        using var context = await SignedIn();

        var dashboard = Screen<INVDashboard>(context);

        // The panels appear only after the dashboard's data arrives, so the first check retries on
        // each render for up to ten seconds; the second runs once the first has passed, without
        // its own wait.
        dashboard.WaitForAssertion(() => Assert.Contains("Latest Created Products", dashboard.Markup), TimeSpan.FromSeconds(10));
        Assert.Contains("Stagnant Products", dashboard.Markup);
    }

    [Fact]
    public async Task A_brand_added_on_the_brands_screen_is_stored()
    {
        using var context = await SignedIn();
        var brands = Screen<InvBrands>(context);
        // Golden Field is already in the host's brand list, so seeing it means the list has loaded
        // before the form is used.
        brands.WaitForAssertion(() => Assert.Contains("Golden Field", brands.Markup), TimeSpan.FromSeconds(10));

        // First throws if no button's text contains "Add Brand", which fails the test at this
        // step.
        brands.Act(() => brands.FindAll("button").First(b => b.TextContent.Contains("Add Brand")), b => b.Click());
        brands.Act("input[placeholder='Brand Name']", i => i.Change("Sunny Farms"));
        brands.Act("input[placeholder='Brand Foreign Name']", i => i.Change("مزارع مشمسة"));
        // Save is awaited through ActAsync so the click's asynchronous work runs before the list
        // is checked.
        await brands.ActAsync(() => brands.FindAll("button").First(b => b.TextContent.Trim() == "Save"), b => b.ClickAsync(new MouseEventArgs()));

        brands.WaitForAssertion(() => Assert.Contains("Sunny Farms", brands.Markup), TimeSpan.FromSeconds(10));
        // The screen showing the brand is not enough; the server's brand list must hold it too.
        Assert.Contains("Sunny Farms", await Stored("api/Brands"));
    }

    [Fact]
    public async Task A_brand_name_already_used_is_refused()
    {
        using var context = await SignedIn();
        var brands = Screen<InvBrands>(context);
        brands.WaitForAssertion(() => Assert.Contains("Golden Field", brands.Markup), TimeSpan.FromSeconds(10));
        // Snapshot of the stored brands as raw JSON, compared whole afterwards.
        string before = await Stored("api/Brands");

        brands.Act(() => brands.FindAll("button").First(b => b.TextContent.Contains("Add Brand")), b => b.Click());
        // Differs from Golden Field only in case, the surrounding spaces and the trailing
        // punctuation; the test expects the screen to treat it as the same name.
        brands.Act("input[placeholder='Brand Name']", i => i.Change(" golden field! "));
        await brands.ActAsync(() => brands.FindAll("button").First(b => b.TextContent.Trim() == "Save"), b => b.ClickAsync(new MouseEventArgs()));

        // An exact string match, so any change to the stored list, not only a new brand, fails the
        // test.
        Assert.Equal(before, await Stored("api/Brands"));
    }

    [Fact]
    public async Task The_locations_screen_lists_the_companys_locations()
    {
        using var context = await SignedIn();

        var locations = Screen<LocationInventory>(context);

        locations.WaitForAssertion(() => Assert.Contains("Main Warehouse", locations.Markup), TimeSpan.FromSeconds(10));
        Assert.Contains("Harbour Store", locations.Markup);
    }

    [Fact]
    public async Task The_split_and_bundle_requests_screen_opens_on_its_list()
    {
        using var context = await SignedIn();

        var requests = Screen<ProductOperationRequest>(context);

        requests.WaitForAssertion(() => Assert.Contains("Reference Number", requests.Markup), TimeSpan.FromSeconds(10));
    }

    [Fact]
    public async Task A_split_request_opens_on_its_own_details_page()
    {
        using var context = await SignedIn();
        // Ends up holding the parsed response of the second request, SPLIT-B.
        JsonNode? last = null;
        foreach (string reference in new[] { "SPLIT-A", "SPLIT-B" })
        {
            // Requests are made on the API directly, for product 1 with no locations.
            var sent = await host.CreateClient().PostAsJsonAsync("api/ProductOperations/Split", new { productId = 1, referenceNumber = reference, productOperationRequestLocations = Array.Empty<object>() });
            // The response body is read as JSON; the page route below uses its "id" member.
            last = JsonNode.Parse(await sent.Content.ReadAsStringAsync());
        }

        // The null-forgiving operator relies on the loop having run at least once, which its
        // two-item array guarantees.
        var page = context.Open($"/ProductOperationRequestDetail/{last!["id"]}");

        page.WaitForAssertion(() => Assert.Contains("SPLIT-B", page.Markup), TimeSpan.FromSeconds(10));
        // Checks that the details page loads the request named by the id in its route, not some
        // other stored request.
        Assert.DoesNotContain("SPLIT-A", page.Markup);
    }

    [Fact]
    public async Task Suppliers_read_from_an_excel_sheet_are_created()
    {
        using var context = await SignedIn();
        var import = Screen<SuppliersImports>(context);
        import.WaitForAssertion(() => Assert.NotEmpty(import.FindComponents<InputFile>()), TimeSpan.FromSeconds(10));

        // The sheet's first column is the supplier's name.
        import.Act("input.e-dropdownlist", i => i.Click());
        import.Act("li.e-list-item[data-value='SupplierName']", li => li.MouseDown());

        // Row 0 is a header here; the two suppliers sit in rows 1 and 3.
        var workbook = new XSSFWorkbook();
        var sheet = workbook.CreateSheet("Suppliers");
        sheet.CreateRow(0).CreateCell(0).SetCellValue("Supplier Name");
        sheet.CreateRow(1).CreateCell(0).SetCellValue("Desert Traders");
        // A blank row between two suppliers is skipped, and the supplier after it is read too.
        sheet.CreateRow(2);
        sheet.CreateRow(3).CreateCell(0).SetCellValue("Palm Wholesale");
        using var file = new MemoryStream();
        // Passing true keeps the MemoryStream open after NPOI writes to it, so ToArray can still
        // read the bytes.
        workbook.Write(file, true);

        import.FindComponent<InputFile>().UploadFiles(InputFileContent.CreateFromBinary(file.ToArray(), "suppliers.xlsx"));
        import.WaitForAssertion(() => Assert.Contains("Palm Wholesale", import.Markup), TimeSpan.FromSeconds(10));
        // Checked after Palm Wholesale appears, so both rows either side of the blank row were
        // read.
        Assert.Contains("Desert Traders", import.Markup);
        // The import sends nothing to the server until this button is clicked.
        await import.ActAsync(() => import.FindAll("button").First(b => b.TextContent.Contains("Create Suppliers")), b => b.ClickAsync(new MouseEventArgs()));

        import.WaitForAssertion(() => Assert.DoesNotContain(import.FindAll("button"), b => b.TextContent.Trim() == "Create Suppliers"), TimeSpan.FromSeconds(10));
        // The supplier list is read from the server after the Create Suppliers button has left the
        // screen.
        var stored = await Stored("api/Supplier");
        Assert.Contains("Desert Traders", stored);
        Assert.Contains("Palm Wholesale", stored);
    }

    [Fact]
    public async Task Categories_read_from_an_excel_sheet_are_created()
    {
        using var context = await SignedIn();
        var import = Screen<CategoriesFromExcelV2>(context);
        import.WaitForAssertion(() => Assert.NotEmpty(import.FindComponents<InputFile>()), TimeSpan.FromSeconds(10));

        // The category name, the one required column, is chosen from the start.
        var workbook = new XSSFWorkbook();
        var sheet = workbook.CreateSheet("Categories");
        // No header row: both rows are data, and Beverages in row 0 is expected to be stored.
        sheet.CreateRow(0).CreateCell(0).SetCellValue("Beverages");
        sheet.CreateRow(1).CreateCell(0).SetCellValue("Dairy");
        using var file = new MemoryStream();
        workbook.Write(file, true);

        import.FindComponent<InputFile>().UploadFiles(InputFileContent.CreateFromBinary(file.ToArray(), "categories.xlsx"));
        import.WaitForAssertion(() => Assert.Contains("Dairy", import.Markup), TimeSpan.FromSeconds(10));
        // Save Items sends the parsed rows; the wait below treats Dairy leaving the markup as the
        // save having finished.
        await import.ActAsync(() => import.FindAll("button").First(b => b.TextContent.Contains("Save Items")), b => b.ClickAsync(new MouseEventArgs()));

        import.WaitForAssertion(() => Assert.DoesNotContain("Dairy", import.Markup), TimeSpan.FromSeconds(10));
        // The search route returns a JSON array of category objects; categoryLevel 1 is expected
        // for an imported top-level category.
        var categories = JsonNode.Parse(await Stored("api/Categories/Search"))!.AsArray();
        Assert.Contains(categories, c => (string)c!["categoryName"] == "Beverages" && (int)c["categoryLevel"]! == 1);
        Assert.Contains(categories, c => (string)c!["categoryName"] == "Dairy");
    }

    [Fact]
    public async Task Products_read_from_an_excel_sheet_whose_units_cannot_be_loaded_are_reported()
    {
        // The screen's HttpClient is replaced by one whose handler is Wire around the server's own
        // handler, given the units route and GET; false keeps that handler from being disposed
        // with the client.
        using var context = host.SignedIn(services => services.AddScoped(_ => new HttpClient(new Wire(host.Server.CreateHandler(), "api/UnitsOfMeasure/Units", "GET"), false) { BaseAddress = host.Server.BaseAddress }));
        var shown = new List<ToastLevel>();
        // Subscribed before the screen renders, so toasts raised while it first loads are recorded
        // as well.
        context.Services.GetRequiredService<IToastService>().OnShow += (level, _, _) => shown.Add(level);
        var import = Screen<ProductsFromExcelV2>(context);
        import.WaitForAssertion(() => Assert.NotEmpty(import.FindComponents<InputFile>()), TimeSpan.FromSeconds(10));

        // The product and category names, the two required columns, are chosen from the start.
        var workbook = new XSSFWorkbook();
        var sheet = workbook.CreateSheet("Products");
        // Each tuple gives a product, its category and its row index: product in column 0,
        // category in column 1, with no header.
        foreach (var (product, category, r) in new[] { ("Green Tea", "Beverages", 0), ("Goat Cheese", "Dairy", 1) })
        {
            var row = sheet.CreateRow(r);
            row.CreateCell(0).SetCellValue(product);
            row.CreateCell(1).SetCellValue(category);
        }
        using var file = new MemoryStream();
        workbook.Write(file, true);

        import.FindComponent<InputFile>().UploadFiles(InputFileContent.CreateFromBinary(file.ToArray(), "products.xlsx"));
        import.WaitForAssertion(() => Assert.Contains("Goat Cheese", import.Markup), TimeSpan.FromSeconds(10));
        await import.ActAsync(() => import.FindAll("button").First(b => b.TextContent.Contains("Save Items")), b => b.ClickAsync(new MouseEventArgs()));

        // Only the presence of an Error toast is checked, not what the server stored.
        Steps.Eventually(() => Assert.Contains(ToastLevel.Error, shown));
    }

    [Fact]
    public async Task A_location_with_transactions_stays_listed_when_its_delete_is_refused()
    {
        using var context = await SignedIn();
        var warnings = new List<ToastLevel>();
        // Records every toast level; the test then looks for a Warning among them.
        context.Services.GetRequiredService<IToastService>().OnShow += (level, _, _) => warnings.Add(level);
        var locations = Screen<LocationInventory>(context);
        locations.WaitForAssertion(() => Assert.Contains("Harbour Store", locations.Markup), TimeSpan.FromSeconds(10));

        // Last picks the final row containing Harbour Road; the null-forgiving operator means a
        // row without a Delete button throws here.
        locations.Act(() => locations.FindAll("tr").Last(r => r.TextContent.Contains("Harbour Road")).QuerySelector("button[title=Delete]")!, b => b.Click());
        // Confirms the delete in the dialog, which is what sends the request.
        locations.Act(".e-confirm-dialog button.e-primary", b => b.Click());

        Steps.Eventually(() => Assert.Contains(ToastLevel.Warning, warnings));
        // The row must still be listed after the refusal warning.
        Assert.Contains("Harbour Road", locations.Markup);
    }

    [Fact]
    public void A_price_group_the_server_refuses_is_shown_as_an_error_and_not_listed()
    {
        // As in the units test, but Wire is given only the price group route, with no method.
        using var context = host.SignedIn(services => services.AddScoped(_ => new HttpClient(new Wire(host.Server.CreateHandler(), "api/PriceGroup"), false) { BaseAddress = host.Server.BaseAddress }));
        var toasts = new List<ToastLevel>();
        context.Services.GetRequiredService<IToastService>().OnShow += (level, _, _) => toasts.Add(level);
        // Fully qualified because PriceGroup names both a namespace and the component.
        var groups = Screen<Blazor.Shared.Inventory_Pages.PriceGroup.PriceGroup>(context);
        groups.WaitForAssertion(() => Assert.Contains("Retail", groups.Markup), TimeSpan.FromSeconds(10));

        groups.Act(() => groups.FindAll("button").First(b => b.TextContent.Contains("Add New Price Group")), b => b.Click());
        groups.Act("input[name='PriceGroupName']", i => i.Change("Silver Tier"));
        groups.Act(() => groups.FindAll("button").First(b => b.TextContent.Trim() == "Save"), b => b.Click());

        Steps.Eventually(() => Assert.Contains(ToastLevel.Error, toasts));
        // The refused group must not be added to the list, while the existing Retail group stays.
        groups.WaitForAssertion(() => Assert.DoesNotContain("Silver Tier", groups.Markup), TimeSpan.FromSeconds(10));
        Assert.Contains("Retail", groups.Markup);
    }
}
