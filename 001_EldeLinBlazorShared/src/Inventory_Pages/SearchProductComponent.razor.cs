/*
 * Shows a product search dialog whose markup is built by hand in BuildRenderTree: a Syncfusion
 * dialog holding an optional filter panel and a paged product grid that loads remote data through
 * a Web API adaptor. The filter inputs write into productFilterColumns. FilterBuilder turns those
 * values into one AND-combined Query and stores it in GridQuery, which the grid is bound to.
 * Double-clicking a row raises OnProductSelected and hides the dialog. The translation Dictionary
 * must be loaded before Show becomes true, because most header texts are read from it by indexer
 * and a missing key throws while rendering.
 */
using Microsoft.AspNetCore.Components;
using EldeLin.Blazor.Shared.Services.InventoryServices;
using Microsoft.AspNetCore.Components.Forms;
using Newtonsoft.Json;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.helper;
using Syncfusion.Blazor.Popups;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Data;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Data;
using EldeLin.Blazor.Shared.Components.inputs;
using Microsoft.AspNetCore.Components.Rendering;
using System.Linq.Expressions;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Inputs;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Components.Cards;
using EldeLin.Blazor.Shared.Components.Layouts;
using EldeLin.Blazor.Shared.Components.ProductComponents;
using EldeLin.Blazor.Shared.Components.Utilities;

namespace EldeLin.Blazor.Shared.Inventory_Pages
{
    [Layout(typeof(InventoryLayout))]
    [Route("/searchProductTemp")]
    public class SearchProductComponent : ComponentBase
    {
        /// <summary>
        /// Added as a valueless attribute on each element so that styles scoped to this name match
        /// the elements built here by hand.
        /// </summary>
        private const string CssScope = "b-qglzztctt6";

        [Inject]
        private LanguageHelper _languageHelper { get; set; }

        [Inject]
        public IGrnService _grnService { get; set; }



        /// <summary>
        /// When set, every parameter update forces this supplier into the filter and runs a search
        /// (see OnParametersSet).
        /// </summary>
        [Parameter]
        public int? SupplierId { get; set; }
        /// <summary>
        /// Only when false does OnRecordClicked refuse rows with more than one supplier reference;
        /// the default true lets any row be selected.
        /// </summary>
        [Parameter]
        public bool SkipRefValidations { get; set; } = true;

        [Parameter]
        public EventCallback<ProductForSearch> OnProductSelected { set; get; }
        [Parameter]
        public EventCallback<ProductForSearch> OnRefSelected { set; get; }

        /// <summary>
        /// Passed to the grid both as DataSource and as the data manager's Data. Open clears it,
        /// and ChooseProductRef or ChangeProduct replace it.
        /// </summary>
        public IEnumerable<ProductForSearch>? SearchedProducts { get; set; }
        /// <summary>
        /// Rendering returns at once while this is false, so the dialog and its whole subtree leave
        /// the render tree instead of being hidden.
        /// </summary>
        public bool Show { get; set; } = false;

        /// <summary>
        /// Toggled by the gear button in the header; it drives the MdAnimation that wraps the
        /// filter panel.
        /// </summary>
        bool ShowAdvanceSearch { get; set; } = false;

        public ProductFilterColumns productFilterColumns { get; set; } = new ProductFilterColumns();

        /// <summary>
        /// Replaced by a new instance in Filter on each search; the grid takes its filter
        /// predicates from the Query bound to it.
        /// </summary>
        public Query GridQuery { get; set; } = new Query();

        public string AdaptorUrl { get; set; } = "api/Helper/SearchProductV2";

        /// <summary>
        /// Maps English label keys to display text. It starts empty so that the first GetDictionary
        /// call always fetches.
        /// </summary>
        public Dictionary<string, string> Dictionary { get; set; } = new Dictionary<string, string>();

        /// <summary>
        /// Sequence numbers are fixed literals and must stay constant for each source position,
        /// because Blazor diffs the tree by them. Loops below reuse the same numbers on purpose,
        /// and the gaps between numbers are harmless.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // A null Dictionary suppresses rendering. An empty or incomplete one does not, and the
            // Dictionary[...] lookups below would then throw KeyNotFoundException.
            if (!Show || Dictionary == null)
                return;

            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "modal-container");
            builder.AddAttribute(2, CssScope);
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "modal-body");
            builder.AddAttribute(5, CssScope);
            builder.OpenComponent<SfDialog>(6);
            builder.AddAttribute(7, "EnableResize", true);
            builder.AddAttribute(8, "AllowDragging", true);
            builder.AddAttribute(9, "Width", "1368");
            builder.AddAttribute(10, "Height", "835");
            builder.AddAttribute(11, "ShowCloseIcon", true);
            builder.AddAttribute(12, "Visible", Show);
            // Closing through the close icon sets Show to false, and the next render then drops
            // the whole dialog because of the early return.
            builder.AddAttribute(13, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => Show = value));
            builder.AddAttribute(14, "ChildContent", (RenderFragment)(dialog =>
            {
                dialog.OpenComponent<DialogTemplates>(15);
                dialog.AddAttribute(16, "Header", (RenderFragment)(header =>
                {
                    header.OpenElement(17, "div");
                    header.AddAttribute(18, "style", "display: flex;gap: 10px;");
                    header.AddAttribute(19, CssScope);
                    // The indexer requires the "Product Search" key; TranslateTxt is used
                    // elsewhere when a missing key should yield null instead.
                    header.AddContent(20, Dictionary["Product Search"]);
                    header.OpenComponent<MdButton>(22);
                    // Because the callback is created with this component as receiver, the
                    // component re-renders after the toggle and the panel shows or hides.
                    header.AddAttribute(23, "OnClick", EventCallback.Factory.Create(this, () => ShowAdvanceSearch = !ShowAdvanceSearch));
                    header.AddAttribute(24, "IconClass", "fa-solid fa-gear");
                    header.CloseComponent();
                    header.CloseElement();
                }));
                dialog.AddAttribute(25, "Content", (RenderFragment)(content =>
                {
                    content.OpenComponent<MdAnimation>(26);
                    content.AddAttribute(27, "Visible", ShowAdvanceSearch);
                    content.AddAttribute(28, "ChildContent", (RenderFragment)(filters =>
                    {
                        filters.OpenElement(29, "div");
                        filters.AddAttribute(30, "class", "query_parameters_div");
                        filters.AddAttribute(31, "style", "display: flex; justify-content: space-between;");
                        filters.AddAttribute(32, CssScope);

                        // Each filter field is a GridItem whose label comes through TranslateTxt,
                        // so a missing translation leaves the label null rather than failing.
                        filters.OpenComponent<GridItem>(33);
                        filters.AddAttribute(34, "Name", TranslateTxt("Supplier"));
                        filters.AddAttribute(35, "ChildContent", (RenderFragment)(item =>
                        {
                            item.OpenComponent<SearchSuppliers>(36);
                            item.AddAttribute(37, "AllowAdding", false);
                            item.AddAttribute(38, "SupplierIdValue", productFilterColumns.SupplierId);
                            // Only stores the chosen supplier; the search runs when the
                            // magnifying-glass button is pressed.
                            item.AddAttribute(39, "SupplierIdValueChanged", EventCallback.Factory.Create<int?>(this, value => productFilterColumns.SupplierId = value));
                            item.CloseComponent();
                        }));
                        filters.CloseComponent();

                        filters.OpenComponent<GridItem>(41);
                        filters.AddAttribute(42, "Name", TranslateTxt("Supplier reference"));
                        filters.AddAttribute(43, "ChildContent", (RenderFragment)(item =>
                        {
                            item.OpenComponent<SfTextBox>(44);
                            // The event arguments are discarded and SearchHandler reads the filter
                            // values from productFilterColumns, so both input and change events
                            // rebuild the query.
                            item.AddAttribute(45, "OnInput", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, SearchHandler));
                            item.AddAttribute(46, "OnChange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, SearchHandler));
                            item.AddAttribute(47, "Value", productFilterColumns.ProductReference);
                            item.AddAttribute(48, "ValueChanged", EventCallback.Factory.Create<string>(this, value => productFilterColumns.ProductReference = value));
                            // Gives the text box the bound member's expression to pair with
                            // Value/ValueChanged, as two-way binding by hand requires.
                            item.AddAttribute(49, "ValueExpression", (Expression<Func<string>>)(() => productFilterColumns.ProductReference));
                            item.CloseComponent();
                        }));
                        filters.CloseComponent();

                        filters.OpenComponent<GridItem>(51);
                        filters.AddAttribute(52, "Name", TranslateTxt("Category"));
                        filters.AddAttribute(53, "ChildContent", (RenderFragment)(item =>
                        {
                            item.OpenComponent<SearchProductsCategories>(54);
                            item.AddAttribute(55, "SelectedCategoryId", productFilterColumns.CategoryId);
                            item.AddAttribute(56, "SelectedCategoryIdChanged", EventCallback.Factory.Create<int?>(this, value => productFilterColumns.CategoryId = value));
                            item.CloseComponent();
                        }));
                        filters.CloseComponent();

                        filters.OpenComponent<GridItem>(58);
                        // An empty NameTemplate is supplied in place of a Name for the cell that
                        // holds only the search button.
                        filters.AddAttribute(59, "NameTemplate", (RenderFragment)(item => { }));
                        filters.AddAttribute(60, "ChildContent", (RenderFragment)(item =>
                        {
                            item.OpenComponent<MdButton>(61);
                            item.AddAttribute(62, "IconClass", "fa-sharp fa-solid fa-magnifying-glass");
                            item.AddAttribute(63, "OnClick", EventCallback.Factory.Create(this, SearchHandler));
                            item.CloseComponent();
                        }));
                        filters.CloseComponent();

                        filters.CloseElement();
                    }));
                    content.CloseComponent();

                    content.OpenElement(65, "div");
                    content.AddAttribute(66, "class", "content_container");
                    content.AddAttribute(67, CssScope);
                    // The grid has paging, filtering, resizing and a column chooser in its
                    // toolbar.
                    content.OpenComponent<SfGrid<ProductForSearch>>(68);
                    content.AddAttribute(69, "AllowPaging", true);
                    content.AddAttribute(70, "AllowFiltering", true);
                    content.AddAttribute(71, "Toolbar", new List<string>() { "ColumnChooser" });
                    content.AddAttribute(72, "ShowColumnChooser", true);
                    // The grid applies this Query to its data requests, so assigning a new one in
                    // Filter changes which rows are fetched.
                    content.AddAttribute(73, "Query", GridQuery);
                    content.AddAttribute(74, "DataSource", SearchedProducts);
                    content.AddAttribute(75, "AllowResizing", true);
                    content.AddAttribute(76, "ChildContent", (RenderFragment)(grid =>
                    {
                        grid.OpenComponent<GridEvents<ProductForSearch>>(77);
                        grid.AddAttribute(78, "OnRecordDoubleClick", EventCallback.Factory.Create<RecordDoubleClickEventArgs<ProductForSearch>>(this, OnRecordClicked));
                        grid.CloseComponent();

                        grid.OpenComponent<GridPageSettings>(80);
                        // Shows five page-number buttons at a time, ten rows per page by default,
                        // and lets the user pick 5, 10, 20 or 50 rows.
                        grid.AddAttribute(81, "PageCount", 5);
                        grid.AddAttribute(82, "PageSize", 10);
                        grid.AddAttribute(83, "PageSizes", new string[] { "5", "10", "20", "50" });
                        grid.CloseComponent();

                        // The data manager sends paging and filter requests to AdaptorUrl in the
                        // Web API adaptor's query format, with the URL relative to the app's base
                        // address.
                        grid.OpenComponent<SfDataManager>(85);
                        grid.AddAttribute(86, "Data", SearchedProducts);
                        grid.AddAttribute(87, "Adaptor", Adaptors.WebApiAdaptor);
                        grid.AddAttribute(88, "Url", AdaptorUrl);
                        grid.CloseComponent();

                        grid.OpenComponent<GridColumns>(90);
                        grid.AddAttribute(91, "ChildContent", (RenderFragment)(columns =>
                        {
                            columns.OpenComponent<GridColumn>(92);
                            columns.AddAttribute(93, "Field", "Sku");
                            columns.AddAttribute(94, "HeaderText", Dictionary["Sku"]);
                            columns.CloseComponent();

                            columns.OpenComponent<GridColumn>(96);
                            columns.AddAttribute(97, "Field", "ProductName");
                            columns.AddAttribute(98, "HeaderText", Dictionary["Product Name"]);
                            columns.CloseComponent();

                            columns.OpenComponent<GridColumn>(100);
                            columns.AddAttribute(101, "Field", "CategoryName");
                            // GetValueOrDefault is used here, so a missing "Category Name" key
                            // leaves the header null instead of throwing as the other columns
                            // would.
                            columns.AddAttribute(102, "HeaderText", Dictionary.GetValueOrDefault("Category Name"));
                            columns.CloseComponent();

                            // The barcode column has no Field. Its filter cell is a custom text
                            // box bound to ProductBarcode that triggers the component's own search
                            // rather than the grid's built-in column filter.
                            columns.OpenComponent<GridColumn>(104);
                            columns.AddAttribute(105, "HeaderText", Dictionary["Barcode"]);
                            columns.AddAttribute(106, "FilterTemplate", (RenderFragment<object>)(context => filter =>
                            {
                                filter.OpenComponent<SfTextBox>(107);
                                filter.AddAttribute(108, "OnInput", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, SearchHandler));
                                filter.AddAttribute(109, "OnChange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, SearchHandler));
                                filter.AddAttribute(110, "Value", productFilterColumns.ProductBarcode);
                                filter.AddAttribute(111, "ValueChanged", EventCallback.Factory.Create<string>(this, value => productFilterColumns.ProductBarcode = value));
                                filter.AddAttribute(112, "ValueExpression", (Expression<Func<string>>)(() => productFilterColumns.ProductBarcode));
                                filter.CloseComponent();
                            }));
                            // Lists barcodes grouped by unit. For example, a product with two
                            // units, each with one barcode, renders two fieldsets titled with the
                            // unit names, each showing its barcode line.
                            columns.AddAttribute(113, "Template", (RenderFragment<object>)(context => cell =>
                            {
                                var product = context as ProductForSearch;
                                // The template relies on the row being a ProductForSearch with a
                                // non-null ProductUnits; products with no units render an empty
                                // cell.
                                if (product.ProductUnits.Any())
                                {
                                    cell.OpenElement(114, "div");
                                    cell.AddAttribute(115, "class", "d-flex flex-wrap align-items-start");
                                    cell.AddAttribute(116, CssScope);
                                    foreach (var unit in product.ProductUnits)
                                    {
                                        cell.OpenComponent<MdFieldSet>(117);
                                        cell.AddAttribute(118, "Width", "fit-content");
                                        cell.AddAttribute(119, "Title", unit.UnitOfMeasure.UnitName);
                                        cell.AddAttribute(120, "ChildContent", (RenderFragment)(fieldSet =>
                                        {
                                            foreach (var barcode in unit.ProductBarcodes)
                                            {
                                                fieldSet.OpenElement(121, "div");
                                                fieldSet.AddAttribute(122, CssScope);
                                                fieldSet.AddContent(123, barcode.Barcode);
                                                fieldSet.CloseElement();
                                                // Quantity and expiry lines appear only for expiring
                                                // products. They are repeated under each barcode,
                                                // using that barcode's own values.
                                                if (product.Expires)
                                                {
                                                    fieldSet.OpenElement(124, "div");
                                                    fieldSet.AddAttribute(125, CssScope);
                                                    fieldSet.AddContent(126, "Qty: ");
                                                    fieldSet.AddContent(127, barcode.AvailableQty);
                                                    fieldSet.CloseElement();
                                                    fieldSet.OpenElement(129, "div");
                                                    fieldSet.AddAttribute(130, CssScope);
                                                    fieldSet.AddContent(131, "EX: ");
                                                    // Uses the short date format of the current culture;
                                                    // a null expiry date renders as "EX: " with nothing
                                                    // after it.
                                                    fieldSet.AddContent(132, barcode.ExpiryDate?.ToShortDateString());
                                                    fieldSet.CloseElement();
                                                }
                                            }
                                        }));
                                        cell.CloseComponent();
                                    }
                                    cell.CloseElement();
                                }
                            }));
                            columns.CloseComponent();

                            columns.OpenComponent<GridColumn>(134);
                            columns.AddAttribute(135, "HeaderText", Dictionary["Image"]);
                            columns.AddAttribute(136, "Width", "auto");
                            columns.AddAttribute(137, "AllowFiltering", false);
                            // Filtering is off for this column because it shows an image, not a
                            // field value.
                            columns.AddAttribute(138, "Template", (RenderFragment<object>)(context => cell =>
                            {
                                // Falls back to an empty product when the context is not a
                                // ProductForSearch, so the template still renders the placeholder
                                // image.
                                var product = context as ProductForSearch ?? new ProductForSearch();
                                string imageClass = product.Disabled ? "img-container img-grey" : "img-container";

                                cell.OpenElement(139, "div");
                                cell.AddAttribute(140, "class", "image");
                                cell.AddAttribute(141, CssScope);
                                // The choice depends on FeaturedImagePath, but the displayed
                                // source is Base64Image. The grey class for disabled products is
                                // applied only in the second branch.
                                if (string.IsNullOrWhiteSpace(product.FeaturedImagePath))
                                {
                                    cell.OpenElement(142, "figure");
                                    cell.AddAttribute(143, "class", "img-container");
                                    cell.AddAttribute(144, CssScope);
                                    cell.OpenElement(145, "img");
                                    // Picks the right-to-left placeholder variant, so IsRTL true
                                    // gives "PlaceholderImages/NoImageAvailable-AR.png" and false
                                    // gives "PlaceholderImages/NoImageAvailable.png".
                                    cell.AddAttribute(146, "src", "PlaceholderImages/NoImageAvailable" + (_languageHelper.IsRTL ? "-AR" : "") + ".png");
                                    cell.AddAttribute(147, "style", "height:50px;width:50px;");
                                    cell.AddAttribute(148, CssScope);
                                    cell.CloseElement();
                                    cell.CloseElement();
                                }
                                else
                                {
                                    cell.OpenElement(149, "figure");
                                    cell.AddAttribute(150, "class", imageClass);
                                    cell.AddAttribute(151, CssScope);
                                    cell.OpenElement(152, "img");
                                    // The Base64Image string is used directly as the img src.
                                    cell.AddAttribute(153, "src", product.Base64Image);
                                    cell.AddAttribute(154, "style", "height:50px;width:50px;");
                                    cell.AddAttribute(155, CssScope);
                                    cell.CloseElement();
                                    cell.CloseElement();
                                }
                                cell.CloseElement();
                            }));
                            columns.CloseComponent();
                        }));
                        grid.CloseComponent();
                    }));
                    content.CloseComponent();
                    content.CloseElement();
                }));
                dialog.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Returns null for a key not in Dictionary instead of throwing; Dictionary itself must be
        /// non-null.
        /// </summary>
        public string TranslateTxt(string txt)
        {
            return Dictionary.GetValueOrDefault(txt);
        }
        /// <summary>
        /// Runs on first render and again whenever the parent re-renders with parameters. Each
        /// time, a non-null SupplierId overwrites any supplier the user picked in the panel,
        /// reopens the filter panel and rebuilds the query.
        /// </summary>
        protected override void OnParametersSet()
        {
            if (SupplierId != null)
            {
                productFilterColumns.SupplierId = SupplierId;
                ShowAdvanceSearch = true;
                SearchHandler();
            }

        }




        /// <summary>
        /// Loads the translations once at start so the first render after Show is set has its
        /// header keys.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            // Fetch the language dictionary
            await GetDictionary();
        }


        /// <summary>
        /// Entry point for all filter events and the search button; the query itself is built in
        /// FilterBuilder.
        /// </summary>
        public void SearchHandler() {

            Query QuavotoQuery = new Query();

            FilterBuilder();

        }
        /// <summary>
        /// Adds one predicate per non-null filter value and joins them all with AND. For example,
        /// CategoryId 3 and ProductBarcode "123" give CategoryId equal 3 and Barcode contains
        /// "123". ProductName and ProductId are never read here.
        /// </summary>
        public void FilterBuilder()
        {
            WhereFilter whereFilter = new WhereFilter();
            List<WhereFilter> whereFilters = new List<WhereFilter>();



            // The checks test only for null, so a value counts as a filter as soon as it has been
            // set.
            if (productFilterColumns.ProductSku != null)
            {
                whereFilters.Add(new WhereFilter { Condition = "and", Field = "Sku", value = productFilterColumns.ProductSku, Operator = "contains" });
            }
            if (productFilterColumns.CategoryId != null)
            {
                whereFilters.Add(new WhereFilter { Condition = "and", Field = "CategoryId", value = productFilterColumns.CategoryId, Operator = "equal" });
            }
            if (productFilterColumns.SupplierId != null)
            {
                whereFilters.Add(new WhereFilter { Condition = "and", Field = "SupplierId", value = productFilterColumns.SupplierId, Operator = "equal" });
            }
            if (productFilterColumns.ProductBarcode != null)
            {
                whereFilters.Add(new WhereFilter { Condition = "and", Field = "Barcode", value = productFilterColumns.ProductBarcode, Operator = "contains" });
            }
            if (productFilterColumns.ProductReference != null)
            {
                whereFilters.Add(new WhereFilter { Condition = "and", Field = "ProductReference", value = productFilterColumns.ProductReference, Operator = "contains" });
            }



            // Combines the collected predicates into a single WhereFilter that the new Query
            // applies.
            whereFilter = WhereFilter.And(whereFilters);


            // A new Query object is built instead of changing GridQuery in place, so the grid
            // receives a different instance.
            Query QuavotoQuery = new Query().Where(whereFilter);

            Filter(QuavotoQuery);
        }

        /// <summary>
        /// Stores the query the grid is bound to and asks for a re-render so the grid picks it up.
        /// </summary>
        public void Filter(Query query)
        {
            GridQuery = query;
            StateHasChanged();
        }
        /// <summary>
        /// Handles a row double-click: it passes the row to OnProductSelected and then hides the
        /// dialog.
        /// </summary>
        public void OnRecordClicked(RecordDoubleClickEventArgs<ProductForSearch> args)
        {
            // With SkipRefValidations false, a product with several supplier references is
            // ignored: no event fires and the dialog stays open.
            if (args.RowData.ProductSupplierReferences.Count() > 1 && !SkipRefValidations)
                return;
            // The callback is started and Close runs straight after, without waiting for the
            // callback's task.
            OnProductSelected.InvokeAsync(args.RowData);
            Close();
        }


        /// <summary>
        /// Loads translations before showing so rendering finds its keys, and clears any earlier
        /// results. It sets Show but does not re-render; the caller must trigger a render.
        /// </summary>
        public async Task Open()
        {
            await GetDictionary();
            SearchedProducts = null;
            Show = true;
        }
        /// <summary>
        /// Only clears the flag. A render must follow, which happens automatically when this runs
        /// from a component event callback.
        /// </summary>
        public void Close()
        {
            Show = false;
        }

        /// <summary>
        /// A key pressed in a line's cell: F9 opens the search, whose choice comes back through
        /// OnProductSelected.
        /// </summary>
        public async Task OnKeyDown(KeyboardEventArgs args, object detail)
        {
            // Only F9 reacts; all other keys are ignored.
            if (args.Key == "F9")
            {
                await Open();
                // Needed because Open changes Show without requesting a render itself.
                StateHasChanged();
            }
        }



        /// <summary>
        /// Makes the given product the grid's only item by wrapping it in a one-element list.
        /// </summary>
        public void ChooseProductRef(ProductForSearch product)
        {
            var x = new List<ProductForSearch>();
            x.Add(product);
            x.AsEnumerable();
            SearchedProducts = x;
        }
        /// <summary>
        /// Same as Open, except that the current SearchedProducts are kept.
        /// </summary>
        public async Task ShowModal()
        {
            await GetDictionary();
            Show = true;
        }

        /// <summary>
        /// Replaces the grid's data with the caller's sequence as given.
        /// </summary>
        public void ChangeProduct(IEnumerable<ProductForSearch> products)
        {
            SearchedProducts = products;
        }

        /// <summary>
        /// Fetches translations only when none are held, so later Open and ShowModal calls reuse
        /// the cached dictionary. A null result leaves rendering suppressed until a later call
        /// fetches again.
        /// </summary>
        public async Task GetDictionary()
        {
            if (Dictionary is null || Dictionary.Count == 0)
            {
                // The service call receives a fixed argument of 262.
                Dictionary = await _grnService.GetDictionary(262);
            }
        }
        /// <summary>
        /// Holds the current values of the filter panel and barcode filter; the input callbacks
        /// write them and FilterBuilder reads them.
        /// </summary>
        public class ProductFilterColumns
        {
            public int? SupplierId { get; set; }
            public int? CategoryId { get; set; }
            public string? ProductBarcode { get; set; }
            public string? ProductReference { get; set; }

            public string? ProductName { get; set; }
            public string? ProductSku { get; set; }
            public int? ProductId { get; set; }

        }
    }
}
