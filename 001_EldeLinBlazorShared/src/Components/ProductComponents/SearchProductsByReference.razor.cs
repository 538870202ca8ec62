/*
 * Shows a modal dialog warning that a product reference is already used by another supplier, and
 * asks whether to keep it. A parent calls Open, which fetches matching products over HTTP into
 * SearchedProducts and sets Show. The dialog is built in code as a Syncfusion dialog containing a
 * paged, sortable grid, and it renders only once Show and the loaded dictionary flag are both
 * true. As each grid row binds, its image is fetched as base64 and stored on the row. The YES and
 * NO buttons hide the dialog and pass the choice to the parent through SaveSupplier.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Popups;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.InventoryServices.Products;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products;

namespace EldeLin.Blazor.Shared.Components.ProductComponents
{
    public class SearchProductsByReference : ComponentBase
    {
        [CascadingParameter]
        public string ApiAddress { get; set; } = string.Empty;
        [Inject]
        public HttpClientHelper? httpClientHelper { get; set; }
        [Inject]
        public IDictionaryService? Dictionary { get; set; }
        [Inject]
        public IProductsService? ProductsService { get; set; }
        [Parameter]
        public string? SelectedRef { get; set; }
        [Parameter]
        public EventCallback<string> SelectedRefChanged { get; set; }
        [Parameter]
        public EventCallback<ProductForSearch?> OnRefSelected { get; set; }
        [Parameter]
        public EventCallback<bool> SaveSupplier { get; set; }
        /// <summary>
        /// Data source of the grid; Open sets it to null before each fetch and then fills it with
        /// the response.
        /// </summary>
        public IEnumerable<ProductForSearch>? SearchedProducts { get; set; }
        public bool Show { get; set; }
        public SfGrid<ProductForSearch> Grid { get; set; } = new SfGrid<ProductForSearch>();
        public List<ProductForSearch> ProductDto { get; set; } = new List<ProductForSearch>();
        public int SearchType { get; set; } = 0;
        public Dictionary<string, string> PDictionary { get; set; } = new Dictionary<string, string>();
        /// <summary>
        /// Becomes true only after OnInitializedAsync has loaded PDictionary, so the direct key
        /// lookups in the render methods never run against the empty initial dictionary.
        /// </summary>
        public bool dic { get; set; } = false;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Both flags are required: Show alone is not enough if Open is called before the
            // dictionary has finished loading.
            if (Show && dic)
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "modal-container");
                builder.OpenElement(2, "div");
                builder.AddAttribute(3, "class", "modal-body");
                builder.OpenComponent<SfDialog>(4);
                builder.AddAttribute(5, "EnableResize", true);
                builder.AddAttribute(6, "AllowDragging", true);
                builder.AddAttribute(7, "Width", "700");
                builder.AddAttribute(8, "Height", "500");
                builder.AddAttribute(9, "ShowCloseIcon", false);
                builder.AddAttribute(10, "IsModal", true);
                builder.AddAttribute(11, "ChildContent", (RenderFragment)RenderDialogTemplates);
                builder.CloseComponent();
                builder.CloseElement();
                builder.CloseElement();
            }
            // The style block is emitted whether or not the dialog is shown; the footer depends on
            // its FlexCenter class.
            builder.AddMarkupContent(12, "<style>\n    .FlexEnd {\n        display: flex;\n        justify-content: flex-end;\n    }\n\n    .FlexCenter {\n        display: flex;\n        justify-content: center;\n    }\n</style>");
        }

        private void RenderDialogTemplates(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DialogTemplates>(0);
            // Indexing PDictionary directly requires this exact key, and each of the other keys
            // looked up below, to be present in the loaded dictionary.
            builder.AddAttribute(1, "Header", (RenderFragment)(header => header.AddContent(0, PDictionary["This Reference is already in use by another supplier"])));
            builder.AddAttribute(2, "Content", (RenderFragment)RenderDialogContent);
            builder.AddAttribute(3, "FooterTemplate", (RenderFragment)RenderDialogFooter);
            builder.CloseComponent();
        }

        private void RenderDialogContent(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "frame");
            builder.OpenComponent<SfGrid<ProductForSearch>>(2);
            builder.AddAttribute(3, "AllowPaging", true);
            builder.AddAttribute(4, "AllowSorting", true);
            builder.AddAttribute(5, "DataSource", SearchedProducts);
            builder.AddAttribute(6, "ChildContent", (RenderFragment)RenderGridContent);
            builder.CloseComponent();
            builder.CloseElement();
        }

        private void RenderGridContent(RenderTreeBuilder builder)
        {
            builder.OpenComponent<GridEvents<ProductForSearch>>(0);
            // Hooks RowDataBoundHandler so each row's image can be loaded as the grid binds it,
            // rather than fetching every image up front in Open.
            builder.AddAttribute(1, "RowDataBound", EventCallback.Factory.Create<RowDataBoundEventArgs<ProductForSearch>>(this, RowDataBoundHandler));
            builder.CloseComponent();
            builder.OpenComponent<GridColumns>(2);
            builder.AddAttribute(3, "ChildContent", (RenderFragment)RenderGridColumns);
            builder.CloseComponent();
        }

        private void RenderGridColumns(RenderTreeBuilder builder)
        {
            builder.OpenComponent<GridColumn>(0);
            // Keeps Id bound as a grid field while hiding it from view.
            builder.AddAttribute(1, "Field", "Id");
            builder.AddAttribute(2, "Visible", false);
            builder.CloseComponent();

            builder.OpenComponent<GridColumn>(3);
            builder.AddAttribute(4, "Width", "auto");
            // A row that is not a ProductForSearch falls back to a new empty instance, so the
            // template never receives null.
            builder.AddAttribute(5, "Template", (RenderFragment<object>)(context => ImageTemplate(context as ProductForSearch ?? new ProductForSearch())));
            builder.CloseComponent();

            builder.OpenComponent<GridColumn>(6);
            builder.AddAttribute(7, "Field", "ProductName");
            builder.AddAttribute(8, "HeaderText", PDictionary["Product Name"]);
            builder.CloseComponent();

            builder.OpenComponent<GridColumn>(9);
            builder.AddAttribute(10, "HeaderText", PDictionary["Supplier"]);
            builder.AddAttribute(11, "Template", (RenderFragment<object>)(context => SupplierTemplate(context as ProductForSearch ?? new ProductForSearch())));
            builder.CloseComponent();

            builder.OpenComponent<GridColumn>(12);
            builder.AddAttribute(13, "HeaderText", PDictionary["Barcode"]);
            builder.AddAttribute(14, "Template", (RenderFragment<object>)(context => BarcodeTemplate(context as ProductForSearch ?? new ProductForSearch())));
            builder.CloseComponent();
        }

        /// <summary>
        /// A null FeaturedImagePath renders the fixed placeholder image; otherwise the src is
        /// Base64Image, which RowDataBoundHandler fills for that row.
        /// </summary>
        private static RenderFragment ImageTemplate(ProductForSearch product) => builder =>
        {
            if (product.FeaturedImagePath == null)
            {
                builder.AddMarkupContent(0, "<div class=\"image\"><img src=\"PlaceholderImages/NoImage.jpg\" style=\"height:50px;width:50px;\"></div>");
                return;
            }
            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "class", "image");
            builder.OpenElement(3, "img");
            builder.AddAttribute(4, "src", product.Base64Image);
            builder.AddAttribute(5, "style", "height:50px;width:50px;");
            builder.CloseElement();
            builder.CloseElement();
        };

        /// <summary>
        /// Writes a "Ref: " line for each supplier reference, followed by the supplier name when
        /// one is attached; for example, two references where only the first has a supplier give
        /// three lines.
        /// </summary>
        private static RenderFragment SupplierTemplate(ProductForSearch product) => builder =>
        {
            foreach (ProductSearchSupplierReferenceDto reference in product.ProductSupplierReferences)
            {
                builder.OpenElement(0, "div");
                builder.AddContent(1, "Ref: ");
                builder.AddContent(2, reference.ProductReference);
                builder.CloseElement();
                if (reference.Supplier != null)
                {
                    builder.OpenElement(3, "div");
                    builder.AddContent(4, reference.Supplier.SupplierName);
                    builder.CloseElement();
                }
            }
        };

        /// <summary>
        /// For each unit, writes the unit name followed by a colon, then one line per barcode; for
        /// example, a unit named Box with two barcodes renders "Box:" and then two barcode lines.
        /// </summary>
        private static RenderFragment BarcodeTemplate(ProductForSearch product) => builder =>
        {
            if (product.ProductUnits.Any())
            {
                foreach (ProductUnitPO unit in product.ProductUnits)
                {
                    builder.OpenElement(0, "div");
                    builder.AddContent(1, unit.UnitOfMeasure.UnitName);
                    builder.AddContent(2, ":");
                    builder.CloseElement();
                    foreach (ProductSearchBarcodeDto barcode in unit.ProductBarcodes)
                    {
                        builder.OpenElement(3, "div");
                        builder.AddContent(4, barcode.Barcode);
                        builder.CloseElement();
                    }
                }
            }
        };

        private void RenderDialogFooter(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "row");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "col-sm-6 FlexCenter");
            builder.AddMarkupContent(4, "<br>");
            builder.OpenElement(5, "h4");
            builder.OpenElement(6, "strong");
            builder.AddContent(7, PDictionary["Would you like to continue using this reference?"]);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "col-sm-6 FlexCenter");
            builder.OpenComponent<SfButton>(10);
            builder.AddAttribute(11, "CssClass", "e-primary");
            // YES passes true and NO passes false through OnSaveSupplier to the parent's
            // SaveSupplier handler.
            builder.AddAttribute(12, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnSaveSupplier(true)));
            builder.AddAttribute(13, "ChildContent", (RenderFragment)(content => content.AddContent(0, PDictionary["YES"])));
            builder.CloseComponent();
            builder.OpenComponent<SfButton>(14);
            builder.AddAttribute(15, "CssClass", "e-danger");
            builder.AddAttribute(16, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnSaveSupplier(false)));
            builder.AddAttribute(17, "ChildContent", (RenderFragment)(content => content.AddContent(0, PDictionary["NO"])));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
        }

        protected override async Task OnInitializedAsync()
        {
            try
            {
                // Loads the text set with id 38, and only then sets dic so that rendering can
                // start.
                PDictionary = await Dictionary.GetDictionary(38);
                dic = true;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// A non-null Reference replaces SelectedRef before the search; with no argument, the
        /// current SelectedRef is searched again.
        /// </summary>
        public async Task Open(string? Reference = null)
        {
            if (Reference != null)
            {
                SelectedRef = Reference;
            }
            // Clearing SearchedProducts first means no results from a previous search remain if
            // the request fails.
            SearchedProducts = null;
            // Sends SelectedRef as the productRefrence query value, and the product list returned
            // becomes the grid's data.
            SearchedProducts = await httpClientHelper.Get<IEnumerable<ProductForSearch>>($"/api/Helper/SearchProduct?productRefrence={SelectedRef}", true);
            Show = true;
        }

        /// <summary>
        /// Hides the dialog before notifying the parent, so it is already closed when the parent's
        /// handler runs.
        /// </summary>
        public async Task OnSaveSupplier(bool saved)
        {
            Show = false;
            await SaveSupplier.InvokeAsync(saved);
        }

        /// <summary>
        /// Fetches the base64 image for the row being bound through ProductsService and stores it
        /// on that row's data, where ImageTemplate uses it as the img src.
        /// </summary>
        public async Task RowDataBoundHandler(RowDataBoundEventArgs<ProductForSearch> args)
        {
            // Rows with a null or zero-length path are skipped, so Base64Image stays unset for
            // them.
            if (args.Data.FeaturedImagePath != null && args.Data.FeaturedImagePath.Length > 0)
            {
                string Path = args.Data.FeaturedImagePath;
                ProductImageBase64 im = await ProductsService.GetBase64Image(Path);
                args.Data.Base64Image = im.Base64;
            }
        }
    }
}
