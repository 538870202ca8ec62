/*
 * Drives the product screens and the stock balance report against a StandInHost created for each
 * test, because xUnit constructs the class once per test and calls Dispose afterwards. Each test
 * signs in and renders a screen inside Error. It then acts either through selectors or by setting
 * the component instance's own state, and reads API routes to confirm what was stored.
 * OpenCreateDialog is the shared way into the create dialog: it opens the dialog and returns only
 * once its category lists have loaded, so a test can set a category afterwards. Waits are twice as
 * long as in the other test classes.
 */
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Nodes;
using Bunit;
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Components.ProductComponents;
using EldeLin.Blazor.Shared.Inventory_Pages.Products.CreateProducts;
using EldeLin.Blazor.Shared.Inventory_Pages.Products.ProductDetails;
using EldeLin.Blazor.Shared.Inventory_Pages.Products.ProductDetailsComponents;
using EldeLin.Blazor.Shared.Inventory_Pages.Products.ProductLists;
using EldeLin.Blazor.Shared.Inventory_Pages.Reports;
using EldeLin.Blazor.Shared.Shared;
using EldeLin.Blazor.Shared.Shared.Inventory_Pages.Products.ProductOps;
using EldeLin.Blazor.Shared.Services.InventoryServices.Products;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;

namespace EldeLin.Tests;

/// <summary>
/// Inventory products and reports: the product list, the create-product dialog, the product merge
/// and the stock balance report, signed in as the stand-in's user.
/// </summary>
public class InventoryProductsTests : IDisposable
{
    /// <summary>
    /// Twenty seconds for each wait, double the bound the other test classes use.
    /// </summary>
    private static readonly TimeSpan Wait = TimeSpan.FromSeconds(20);
    private readonly StandInHost host;

    // Each test has its own stand-in store: products added by one test would change another's report.
    public InventoryProductsTests() => host = new StandInHost();

    /// <summary>
    /// Disposes this test's host, so no stored product outlives the test that made it.
    /// </summary>
    public void Dispose() => host.Dispose();

    private Task<BunitContext> SignedIn() => Task.FromResult(host.SignedIn());

    // The create dialog, opened, once its category boxes have loaded their lists (a category is chosen after that).
    private static async Task<(IRenderedComponent<Error> screen, IRenderedComponent<CreateProductDialog> dialog)> OpenCreateDialog(BunitContext context)
    {
        // The dialog is rendered with NavigateToDetailsPage false. OpenDialog is then called on
        // its instance through InvokeAsync, the renderer's dispatcher, because it changes
        // component state.
        var screen = context.Render<Error>(parameters => parameters.AddChildContent<CreateProductDialog>(dialog => dialog.Add(d => d.NavigateToDetailsPage, false)));
        var dialog = screen.FindComponent<CreateProductDialog>();
        await dialog.InvokeAsync(() => dialog.Instance.OpenDialog());
        screen.WaitForAssertion(() => Assert.NotEmpty(screen.FindAll("#CreateDialog")), Wait);
        // A non-empty ParentCategories on the CategorySelection is the sign that the category
        // boxes have loaded their lists.
        screen.WaitForAssertion(() => Assert.NotEmpty(screen.FindComponent<CategorySelection>().Instance.ParentCategories), Wait);
        return (screen, dialog);
    }

    private static IRenderedComponent<Error> Screen<TScreen>(BunitContext context) where TScreen : IComponent =>
        context.Render<Error>(parameters => parameters.AddChildContent<TScreen>());

    [Fact]
    public async Task The_products_screen_lists_the_stored_products()
    {
        using var context = await SignedIn();

        var products = Screen<ProductsListComp>(context);

        // The seeded basmati rice: its cost and stock, whatever language its name shows in.
        products.WaitForAssertion(() => Assert.Contains("31.00 SAR", products.Markup), Wait);
        // Matches 40 after the bold Qty label with any whitespace between; the trailing \b keeps a
        // longer number such as 400 from passing.
        Assert.Matches(@"Qty:</b>\s*40\b", products.Markup);
    }

    [Fact]
    public async Task The_products_cards_and_a_products_details_card_draw_the_barcodes_as_bars()
    {
        using var context = await SignedIn();

        var products = Screen<ProductsListComp>(context);
        foreach (string barcode in new[] { "6280000000011", "6280000000035" })
        {
            // A barcode counts as drawn as bars when an SVG labelled with its digits holds at
            // least one rect element; each barcode is waited for on its own.
            products.WaitForAssertion(() => Assert.NotEmpty(products.FindAll($"svg[aria-label='{barcode}'] rect")), Wait);
        }

        // The quick search's details card of the paper cups: its unit's barcode.
        var card = context.Render<Error>(p => p.AddChildContent<ProductDetailsCard>(c => c.Add(x => x.ProductId, 3)));
        // The card is rendered on its own for product id 3, and its barcode must be drawn inside
        // the #barcodes section.
        card.WaitForAssertion(() => Assert.NotEmpty(card.FindAll("#barcodes svg[aria-label='6280000000035'] rect")), Wait);
    }

    [Fact]
    public async Task A_products_page_shows_its_details_and_its_stored_units()
    {
        using var context = await SignedIn();

        var page = context.Render<Error>(p => p.AddChildContent<MasterProductDetailsPage>(c => c.Add(x => x.ProductMasterId, 1)));

        // The basmati rice's tab: its SKU, and its unit of 5 kilograms in the units grid.
        page.WaitForAssertion(() => Assert.Contains("RICE-5", page.Markup), Wait);
        // Waited for separately from the SKU, so the test does not fail when the units grid draws
        // after the product's details.
        page.WaitForAssertion(() => Assert.Contains("Kilogram", page.Markup), Wait);
    }

    [Fact]
    public async Task A_product_saved_in_the_create_dialog_is_stored_with_its_barcode_and_price()
    {
        using var context = await SignedIn();
        var (screen, dialog) = await OpenCreateDialog(context);

        // The name and category come from their search boxes; the unit fields are typed in.
        dialog.Instance.CreatedProduct.ProductTitle = "Jasmine Rice 2kg";
        // The pack size and barcode are set through Change on their inputs, so the dialog's
        // bindings carry them into CreatedProduct.
        screen.Act("#PackSize", i => i.Change("1"));
        screen.Act("input[placeholder='Barcodes with less than 4 digits will be auto generated']", i => i.Change("6291041500213"));
        // The price arrives as the string "12.5" in the change event; the stored retail must come
        // back as the decimal 12.5.
        await screen.ActAsync(() => screen.Find("#SalesPrice"), i => i.ChangeAsync(new ChangeEventArgs { Value = "12.5" }));
        // The category is set last: the name box, bound to it too, hands its own value back as the fields change.
        dialog.Instance.CreatedProduct.CategoryId = 3;
        await screen.ActAsync(() => screen.FindAll("#CreateDialog button").First(b => b.TextContent.Trim() == "Save"), b => b.ClickAsync(new MouseEventArgs()));

        screen.WaitForAssertion(() => Assert.Empty(screen.FindAll("#CreateDialog")), Wait);
        // Single fails when the title is missing or when the save stored it twice.
        var stored = JsonNode.Parse(await host.CreateClient().GetStringAsync("api/Product"))!.AsArray()
            .Single(p => (string?)p!["productTitle"] == "Jasmine Rice 2kg")!;
        // The first unit of the first product held inside the stored master is where the barcode
        // and the retail price are expected.
        var unit = stored["products"]![0]!["productUnits"]![0]!;
        Assert.Equal("6291041500213", (string?)unit["barcode"]);
        Assert.Equal(12.5m, (decimal?)unit["productRetails"]![0]!["retail"]);
        // A document line's code lookup finds it by its barcode, with its unit of measure, and with no stock yet.
        var found = JsonNode.Parse(await host.CreateClient().GetStringAsync("api/Helper/SearchProduct?barcode=6291041500213"))!.AsArray().Single()!;
        Assert.Equal("Jasmine Rice 2kg", (string?)found["productName"]);
        Assert.NotNull(found["productUnits"]![0]!["unitOfMeasure"]!["unitName"]);
        // Its unit has an id of its own, which a document line keeps as its product unit.
        Assert.NotEqual(0, (int)found["productUnits"]![0]!["id"]!);
        // JsonNode.Parse returns null for a JSON null body, so this requires the stock summary for
        // location 1 to return an actual value for a product with no stock.
        Assert.NotNull(JsonNode.Parse(await host.CreateClient().GetStringAsync($"api/Grn/GetProductStockSummary?productId={found["id"]}&locationid=1")));
    }

    [Fact]
    public async Task A_product_saved_with_its_required_fields_empty_is_refused_with_the_dialogs_message()
    {
        using var context = await SignedIn();
        // Rendered directly rather than through OpenCreateDialog: no category is set, so there is
        // no need to wait for the category lists.
        var screen = context.Render<Error>(parameters => parameters.AddChildContent<CreateProductDialog>(dialog => dialog.Add(d => d.NavigateToDetailsPage, false)));
        var dialog = screen.FindComponent<CreateProductDialog>();
        await dialog.InvokeAsync(() => dialog.Instance.OpenDialog());
        screen.WaitForAssertion(() => Assert.NotEmpty(screen.FindAll("#CreateDialog")), Wait);
        // Snapshot of the stored products; after the refused save the body must be unchanged.
        string before = await host.CreateClient().GetStringAsync("api/Product");

        await screen.ActAsync(() => screen.FindAll("#CreateDialog button").First(b => b.TextContent.Trim() == "Save"), b => b.ClickAsync(new MouseEventArgs()));

        screen.WaitForAssertion(() => Assert.Contains("All Fields With (*) Are Required", screen.Find("#CreateDialog").TextContent), Wait);
        Assert.Equal(before, await host.CreateClient().GetStringAsync("api/Product"));
    }

    [Fact]
    public async Task Two_products_added_on_the_batch_screen_are_each_stored()
    {
        using var context = await SignedIn();
        var screen = Screen<ProductsBatchCreation>(context);
        var page = screen.FindComponent<ProductsBatchCreation>();
        screen.WaitForAssertion(() => Assert.Contains("Add Product", screen.Markup), Wait);
        // UnitCategory is set on the page instance before any row is added, not through an input.
        page.Instance.UnitCategory = 1;

        foreach (var name in new[] { "Batch Rice 1kg", "Batch Rice 2kg" })
        {
            // Each pass adds a row, names it, sets its category and saves, then waits for the name
            // input to disappear. The second Add therefore never meets a row still open.
            await screen.ActAsync(() => screen.FindAll("button").First(b => b.TextContent.Trim() == "Add Product"), b => b.ClickAsync(new MouseEventArgs()));
            screen.Act("input[placeholder='Product Name']", i => i.Change(name));
            // The category comes from its search box.
            var category = screen.FindComponents<Syncfusion.Blazor.DropDowns.SfComboBox<int, EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Categories.SearchCategories>>().Last();
            // ValueChanged is raised with id 3 through the component's dispatcher, as choosing
            // that item in the box would.
            await category.InvokeAsync(() => category.Instance.ValueChanged.InvokeAsync(3));
            await screen.ActAsync(() => screen.FindAll("button").First(b => b.TextContent.Trim() == "Save"), b => b.ClickAsync(new MouseEventArgs()));
            screen.WaitForAssertion(() => Assert.Empty(screen.FindAll("input[placeholder='Product Name']")), Wait);
        }

        Assert.Contains("Batch Rice 2kg", screen.Markup);
        var stored = JsonNode.Parse(await host.CreateClient().GetStringAsync("api/Product/Batch"))!.AsArray();
        // Only the first product's category is checked to be 3. Single on both names also rejects
        // a product stored twice.
        Assert.Single(stored, p => (string?)p!["productTitle"] == "Batch Rice 1kg" && (int?)p["categoryId"] == 3);
        Assert.Single(stored, p => (string?)p!["productTitle"] == "Batch Rice 2kg");
    }

    [Fact]
    public async Task Picking_a_sub_category_keeps_it_as_the_chosen_category()
    {
        using var context = await SignedIn();
        // -1 shows that CategoryIdChanged has not fired yet, since a real id is never negative in
        // this test.
        int chosen = -1;
        var selection = context.Render<CategorySelection>(parameters => parameters
            .Add(c => c.CategoryIdChanged, EventCallback.Factory.Create<int>(this, id => chosen = id)));
        // The store holds two parent categories; choosing one before they load would find nothing
        // to pick.
        selection.WaitForAssertion(() => Assert.Equal(2, selection.Instance.ParentCategories.Count), Wait);

        await selection.InvokeAsync(() => selection.Instance.ParentCategorySelected(new Syncfusion.Blazor.DropDowns.ChangeEventArgs<int, EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Categories.SearchCategories> { Value = 1 }));
        // Picking parent 1 first reports 0, and the test waits for that before choosing a
        // sub-category, so the next report is the only one left to check.
        selection.WaitForState(() => chosen == 0, Wait);
        await selection.InvokeAsync(() => selection.Instance.SubCategoryChanged(new Syncfusion.Blazor.DropDowns.ChangeEventArgs<int, EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Categories.SearchCategories> { Value = 3 }));

        // The sub-category's id 3, not its parent's id 1, ends as the chosen value.
        Assert.Equal(3, chosen);
    }

    [Fact]
    public async Task Two_products_merged_leave_one_main_product_holding_the_others_barcode()
    {
        using var context = await SignedIn();
        var screen = Screen<MergeProducts>(context);
        // Press finds its element afresh and clicks it, so each step works on the markup as it
        // stands after the previous click.
        Task Press(Func<AngleSharp.Dom.IElement> find) => screen.ActAsync(find, b => b.ClickAsync(new MouseEventArgs()));
        foreach (var name in new[] { "Paper Cups (50)", "Paper Plates (20)" })
        {
            await Press(() => screen.FindAll("button").First(b => b.TextContent.Contains("Choose Products to Merge")));
            // Clicks the first button in the dialog row naming the product; the dialog must close
            // before the next product is chosen.
            await Press(() => screen.FindAll("#MainDialog tr").First(r => r.TextContent.Contains(name)).QuerySelector("button"));
            screen.WaitForAssertion(() => Assert.Empty(screen.FindAll("#MainDialog")), Wait);
        }
        await Press(() => screen.FindAll("button").First(b => b.TextContent.Contains("Start Products Merge")));

        // Going on without a main product is refused with the screen's message.
        var next = () => screen.FindAll(".e-footer-content button").First(b => b.TextContent.Contains('>'));
        // next finds the footer's > button afresh on each call, so the same lambda works before
        // and after the main product is chosen.
        await Press(next);
        screen.WaitForAssertion(() => Assert.Contains("You Must Select a Main Product", screen.Markup), Wait);
        // Only a row that both names the cups and holds a radio input is taken; Change(true)
        // selects it as the main product.
        screen.Act(() => screen.FindAll("tr").First(r => r.TextContent.Contains("Paper Cups (50)") && r.QuerySelector("input[type=radio]") != null).QuerySelector("input[type=radio]"), r => r.Change(true));
        await Press(next);
        await Press(() => screen.FindAll("button").First(b => b.TextContent.Contains("Complete Merge")));

        screen.WaitForAssertion(() => Assert.Contains("Merging Has Completed Successfully", screen.Markup), Wait);
        // Without a barcode parameter the search lists both products, the one merged away
        // included.
        var products = JsonNode.Parse(await host.CreateClient().GetStringAsync("api/Helper/SearchProduct"))!.AsArray();
        var cups = products.Single(p => (string?)p!["productName"] == "Paper Cups (50)")!;
        // After the merge the cups' first unit must list the plates' barcode among its barcodes.
        Assert.Contains(cups["productUnits"]![0]!["productBarcodes"]!.AsArray(), b => (string?)b!["barcode"] == "6280000000042");
        // The product merged away stays stored, with disabled set to true.
        Assert.True((bool)products.Single(p => (string?)p!["productName"] == "Paper Plates (20)")!["disabled"]!);
    }

    [Fact]
    public async Task The_stock_balance_report_shows_each_products_stock_by_location()
    {
        using var context = await SignedIn();
        var report = Screen<StockBalanceReport>(context);
        // The filter panel shows at once; Filter reads the report's data once the report itself is drawn.
        report.WaitForElement(".e-pivotview", Wait);

        // Last takes the final button labelled Filter when more than one is drawn.
        await report.ActAsync(() => report.FindAll("button").Last(b => b.TextContent.Trim() == "Filter"), b => b.ClickAsync(new MouseEventArgs()));

        report.WaitForAssertion(() => Assert.Contains("Olive Oil 1L", report.Markup), Wait);
        Assert.Contains("Basmati Rice 5kg", report.Markup);
        Assert.Contains("70.00", report.Markup);
    }

    [Fact]
    public async Task A_four_digit_barcode_that_another_product_uses_is_refused()
    {
        using var context = await SignedIn();
        // The product is created through IProductsService directly, not through a screen, so only
        // the validator's lookup is tested below.
        await context.Services.GetRequiredService<IProductsService>().NewProduct(new ProductDetailDto { ProductTitle = "Green Tea 100g", Barcode = "4455" });
        var barcode = context.Render<BarcodeValidationComponent>(p => p.Add(c => c.Barcode, "4455"));

        // IsDuplicateBarcode runs through the component's dispatcher and must report the
        // four-digit barcode already used by the product above.
        Assert.True(await barcode.InvokeAsync(() => barcode.Instance.IsDuplicateBarcode()));
    }

    [Fact]
    public async Task A_product_with_two_variants_and_no_supplier_reference_is_stored_with_both_variants()
    {
        using var context = await SignedIn();
        var (screen, dialog) = await OpenCreateDialog(context);

        dialog.Instance.CreatedProduct.ProductTitle = "Cotton Shirt";
        screen.Act("#PackSize", i => i.Change("1"));
        // HasVariants is set on the model before any variant is entered.
        dialog.Instance.CreatedProduct.HasVariants = true;
        // Two variants entered in the variant dialog, a red and a blue one.
        foreach (var (id, colour) in new[] { ((short)1, "Red"), ((short)2, "Blue") })
        {
            // NewVariant prepares EditingVariant, which receives one colour attribute before
            // SaveVariant keeps it; each pass adds one variant.
            await dialog.InvokeAsync(() => dialog.Instance.NewVariant());
            dialog.Instance.EditingVariant.Attributes.Add(new EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products.ProductVariantsDto { AttributeId = 1, AttributesVariantId = id, AttributeName = colour, ParentAttributeName = "Colour" });
            await dialog.InvokeAsync(() => dialog.Instance.SaveVariant());
        }
        // The category is set after the variants, last of all, as in the single-unit create test.
        dialog.Instance.CreatedProduct.CategoryId = 3;
        await screen.ActAsync(() => screen.FindAll("#CreateDialog button").First(b => b.TextContent.Trim() == "Save"), b => b.ClickAsync(new MouseEventArgs()));

        screen.WaitForAssertion(() => Assert.Empty(screen.FindAll("#CreateDialog")), Wait);
        var stored = JsonNode.Parse(await host.CreateClient().GetStringAsync("api/Product"))!.AsArray()
            .Single(p => (string?)p!["productTitle"] == "Cotton Shirt")!;
        // Equal also checks order: each stored variant is named by its attribute before the
        // product title, with red first, as entered.
        Assert.Equal(new[] { "Red Cotton Shirt", "Blue Cotton Shirt" }, stored["products"]!.AsArray().Select(p => (string?)p!["productName"]));
    }
}
