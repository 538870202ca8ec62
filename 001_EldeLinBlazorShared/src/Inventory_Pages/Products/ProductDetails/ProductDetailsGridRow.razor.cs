/*
 * Renders one product as a titled MdFieldSet whose body is a row of columns: the image, then
 * category and SKU, then optional stock and average cost, then supplier references, then the units
 * of measure with their barcodes. Before rendering, OnParametersSetAsync fetches the featured
 * image through ProductsService and writes it into Product.Base64Image, which BuildRenderTree then
 * uses as the image source. Every column label is looked up through TranslateTxt in PDictionary,
 * so the parent controls the wording by passing that dictionary.
 */
using EldeLin.Blazor.Shared.Components.Cards;
using EldeLin.Blazor.Shared.Components.Layouts;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.InventoryServices.Products;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Products.ProductDetails;
public class ProductDetailsGridRow : ComponentBase
{
    [CascadingParameter]
    public string ApiAddress { get; set; }
    [Inject]
    public IProductsService ProductsService { get; set; }
    /// <summary>
    /// Starts as an empty ProductForSearch, so the component can render before the parent supplies
    /// a product without Product itself being null.
    /// </summary>
    [Parameter]
    public ProductForSearch Product { get; set; } = new ProductForSearch();
    [Parameter]
    public bool ShowStockInfo { get; set; }
    /// <summary>
    /// Maps label keys such as "Category" or "Avg. Cost" to display text, and TranslateTxt reads
    /// from it for every column heading.
    /// </summary>
    [Parameter]
    public Dictionary<string, string> PDictionary { get; set; } = new Dictionary<string, string>();

    /// <summary>
    /// The sequence numbers are fixed literals tied to each source position. Blazor's diffing
    /// matches frames by these numbers across renders, so they must not be computed or reused for
    /// different structures. Inside loops, repeating the same number for each item is expected.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MdFieldSet>(0);
        builder.AddAttribute(1, "TitleTemplate", (RenderFragment)(title =>
        {
            title.OpenElement(2, "h2");
            title.OpenElement(3, "b");
            title.AddContent(4, Product.ProductName);
            title.CloseElement();
            title.CloseElement();
        }));
        builder.AddAttribute(5, "ChildContent", (RenderFragment)(body =>
        {
            body.OpenElement(6, "div");
            body.AddAttribute(7, "class", "row");

            body.OpenElement(8, "div");
            body.AddAttribute(9, "class", "col-sm");
            // Only null selects the placeholder image. Any other value, including one set by
            // OnParametersSetAsync, is used directly as the img src.
            if (Product.Base64Image == null)
            {
                body.AddMarkupContent(10, "<div class=\"image\"><img src=\"PlaceholderImages/NoImage.jpg\" style=\"height:50px;width:50px;\"></div>");
            }
            else
            {
                body.OpenElement(11, "div");
                body.AddAttribute(12, "class", "image");
                body.OpenElement(13, "img");
                body.AddAttribute(14, "src", Product.Base64Image);
                body.AddAttribute(15, "style", "height:50px;width:50px;");
                body.CloseElement();
                body.CloseElement();
            }
            body.CloseElement();
            body.AddMarkupContent(16, "\n            ");

            body.OpenElement(17, "div");
            body.AddAttribute(18, "class", "col-sm");
            body.OpenComponent<GridItem>(19);
            body.AddAttribute(20, "NameTemplate", (RenderFragment)(name => name.AddContent(21, TranslateTxt("Category"))));
            body.AddAttribute(22, "ChildContent", (RenderFragment)(value => value.AddContent(23, Product.CategoryName)));
            body.CloseComponent();
            body.AddMarkupContent(24, "\n                ");
            body.OpenComponent<GridItem>(25);
            body.AddAttribute(26, "NameTemplate", (RenderFragment)(name => name.AddContent(27, TranslateTxt("Sku"))));
            body.AddAttribute(28, "ChildContent", (RenderFragment)(value => value.AddContent(29, Product.Sku)));
            body.CloseComponent();
            body.CloseElement();

            // When ShowStockInfo is false, the whole stock column is left out, so the row has one
            // fewer col-sm column and the others share its width.
            if (ShowStockInfo)
            {
                body.OpenElement(30, "div");
                body.AddAttribute(31, "class", "col-sm");
                body.OpenComponent<GridItem>(32);
                body.AddAttribute(33, "NameTemplate", (RenderFragment)(name => name.AddContent(34, TranslateTxt("Stock in Company"))));
                body.AddAttribute(35, "ChildContent", (RenderFragment)(value => value.AddContent(36, Product.Stock)));
                body.CloseComponent();
                body.AddMarkupContent(37, "\n                    ");
                body.OpenComponent<GridItem>(38);
                body.AddAttribute(39, "NameTemplate", (RenderFragment)(name => name.AddContent(40, TranslateTxt("Avg. Cost"))));
                body.AddAttribute(41, "ChildContent", (RenderFragment)(value => value.AddContent(42, Product.Cost)));
                body.CloseComponent();
                body.CloseElement();
            }

            body.OpenElement(43, "div");
            body.AddAttribute(44, "class", "col-sm");
            body.OpenElement(45, "div");
            body.AddAttribute(46, "class", "sup-ref-div");
            // References with a null Supplier are skipped, so the column may render only its
            // wrapper div.
            foreach (ProductSearchSupplierReferenceDto reference in Product.ProductSupplierReferences)
            {
                if (reference.Supplier != null)
                {
                    body.OpenElement(47, "div");
                    body.AddAttribute(48, "class", "sup-child-div");
                    body.OpenElement(49, "div");
                    body.AddContent(50, reference.Supplier.SupplierName);
                    body.CloseElement();
                    body.AddMarkupContent(51, "\n                                ");
                    body.OpenElement(52, "div");
                    body.AddAttribute(53, "class", "ref-num");
                    body.AddContent(54, reference.ProductReference);
                    body.CloseElement();
                    body.CloseElement();
                }
            }
            body.CloseElement();
            body.CloseElement();
            body.AddMarkupContent(55, "\n            ");

            body.OpenElement(56, "div");
            body.AddAttribute(57, "class", "col-sm");
            // The column div is opened before this check, so a product with no units still renders
            // an empty column and the row layout keeps its place.
            if (Product.ProductUnits.Any())
            {
                body.OpenElement(58, "div");
                body.AddAttribute(59, "class", "d-flex flex-wrap align-items-start");
                foreach (ProductUnitPO unit in Product.ProductUnits)
                {
                    // Each unit gets its own nested fit-content fieldset titled with the unit
                    // name. Inside it, each barcode is listed on its own line. The flex-wrap
                    // container lets these boxes wrap across lines.
                    body.OpenComponent<MdFieldSet>(60);
                    body.AddAttribute(61, "Width", "fit-content");
                    body.AddAttribute(62, "Title", unit.UnitOfMeasure.UnitName);
                    body.AddAttribute(63, "ChildContent", (RenderFragment)(barcodes =>
                    {
                        foreach (ProductSearchBarcodeDto barcode in unit.ProductBarcodes)
                        {
                            barcodes.OpenElement(64, "div");
                            barcodes.AddContent(65, barcode.Barcode);
                            barcodes.CloseElement();
                        }
                    }));
                    body.CloseComponent();
                }
                body.CloseElement();
            }
            body.CloseElement();

            body.CloseElement();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Runs each time the parent sets parameters, before the following render. When the image
    /// lookup completes, Base64Image holds the fetched data, and the render after the await shows
    /// it instead of the placeholder.
    /// </summary>
    protected override async Task OnParametersSetAsync()
    {
        try
        {
            // A null or empty path skips the service call, leaving Base64Image as it already was.
            // That value may be null, which shows the placeholder.
            if (Product.FeaturedImagePath != null && Product.FeaturedImagePath.Length > 0)
            {
                var imgPath = Product.FeaturedImagePath;
                var img = await ProductsService.GetBase64Image(imgPath);
                Product.Base64Image = img.Base64;
            }
        }
        catch (Exception)
        {
            throw;
        }
    }

    /// <summary>
    /// Looks up Txt as a key in PDictionary through DictionaryExtension.GetValueOrDefault. The
    /// result is placed directly into each GridItem's NameTemplate.
    /// </summary>
    public string TranslateTxt(string Txt)
    {
        return DictionaryExtension.GetValueOrDefault(PDictionary, Txt);
    }
}
