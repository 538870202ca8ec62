/*
 * Fetches the combined products linked to one product, drops the entry that points back at that
 * product, and shows the rest as a read-only grid of cards. Each card has a button that reloads
 * the page on another product's details. The spinner is turned on in OnInitialized and off once
 * OnParametersSetAsync has stored the fetched list in CombinedProducts, which the grid uses as its
 * data source. Unless Disabled is set, a toolbar button opens the bundle stock adjustment dialog.
 * That dialog's instance is captured during rendering into stockAdjDialog, and its AdjCreated
 * callback leads to a success toast.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using EldeLin.Blazor.Shared.Components.Cards;
using EldeLin.Blazor.Shared.Components.Layouts;
using EldeLin.Blazor.Shared.Inventory_Pages.Products.ProductOps;
using EldeLin.Blazor.Shared.Services.InventoryServices.Products;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Authorization;
using System.Linq;
using Blazored.Toast.Services;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Spinner;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Products.ProductDetails
{
    /* 
     * Do not delete the TranslateTxt Method   
     */

    [Authorize]
    public class CombinedProductList : ComponentBase
    {

        #region Parameters
        /// <summary>
        /// Used twice: as the key for fetching the combined list and as the value filtered out of
        /// that list, so a bundle never lists itself.
        /// </summary>
        [Parameter]
        public int ProductId { get; set; }

        /// <summary>
        /// When true, the grid is drawn without its toolbar, so no bundle stock adjustment can be
        /// started from this component.
        /// </summary>
        [Parameter]
        public bool Disabled { get; set; } = false;
        [Parameter]
        public EventCallback<bool> DisabledChanged { get; set; }

        /// <summary>
        /// Lookup table for TranslateTxt, keyed by the English label text used in this class.
        /// </summary>
        [Parameter]
        public Dictionary<string, string> PDictionary { get; set; } = new Dictionary<string, string>();

        #endregion

        #region Injects

        /// <summary>
        /// Supplies the combined product rows for ProductId.
        /// </summary>
        [Inject]
        public IProductOperationsService ProductOperationsService { get; set; }

        /// <summary>
        /// Used by GoToDetails to move to another product's page.
        /// </summary>
        [Inject]
        private NavigationManager NavigationManager { get; set; }
        /// <summary>
        /// Shows the confirmation once the dialog reports a created adjustment.
        /// </summary>
        [Inject]
        public IToastService ToastService { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// The fixed labels in the grid, the toolbar button and the toast all pass through this
        /// lookup, so a new label needs a matching key in PDictionary.
        /// </summary>
        public string TranslateTxt(string Txt)
        {
            return helper.DictionaryExtension.GetValueOrDefault(PDictionary, Txt);
        }
        #endregion

        #region Variable Declarations
        /// <summary>
        /// Bound two-way to the spinner, so the spinner can also write its visibility back here.
        /// </summary>
        public bool ShowSpinner { get; set; }
        #endregion

        #region Loaders
        /// <summary>
        /// Runs before the first OnParametersSetAsync, so the spinner is visible while the first
        /// fetch is awaited.
        /// </summary>
        protected override void OnInitialized()
        {
            ShowSpinner = true;
        }
        /// <summary>
        /// Runs on every parameter update, so a new ProductId causes a fresh fetch and a rebuilt
        /// list.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            List<CombinedProduct> productOps = await ProductOperationsService.GetCombinedProducts(ProductId);

            // Example: with ProductId 12 and rows whose CombinedProductId values are 12, 15 and
            // 20, only the rows for 15 and 20 are kept.
            CombinedProducts = productOps.Where(p => p.CombinedProductId != ProductId).ToList();

            ShowSpinner = false;

        }

        /// <summary>
        /// Starts empty so the grid can render with no rows before the fetch completes.
        /// </summary>
        public List<CombinedProduct> CombinedProducts = new List<CombinedProduct>();

        /// <summary>
        /// The instance created here is replaced by the rendered dialog through the reference
        /// capture in BuildRenderTree. The toolbar button that uses it only exists after a render,
        /// by which time the capture has run.
        /// </summary>
        public BundleStockAdjDialog stockAdjDialog { get; set; } = new();

        /// <summary>
        /// Passing true forces a full page load of the target product instead of an in-app route
        /// change.
        /// </summary>
        public void GoToDetails(int id) 
        {
            NavigationManager.NavigateTo($"/Products/{id}",true);
        }

        /// <summary>
        /// Passes this component's ProductId, the bundle itself, and not the id of any row in the
        /// grid.
        /// </summary>
        public async Task OpenBundleDialog()
        {
            await stockAdjDialog.OpenBundleDialog(ProductId);
        }

        /// <summary>
        /// Wired to the dialog's AdjCreated callback in BuildRenderTree.
        /// </summary>
        public void BundleAdjCreated()
        {
            ToastService.ShowSuccess(TranslateTxt("Bundle Stock Adjustment Created Successfully"));
        }

        #endregion

        #region Rendering
        /// <summary>
        /// Written by hand against RenderTreeBuilder. Each sequence number is a fixed literal that
        /// is unique in this method, which lets Blazor match frames between renders. Any added
        /// element or attribute needs a new literal rather than a computed one.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfSpinner>(0);
            builder.AddAttribute(1, "Type", SpinnerType.Bootstrap4);
            builder.AddAttribute(2, "Size", "50");
            builder.AddAttribute(3, "Visible", ShowSpinner);
            // Keeps ShowSpinner in step if the spinner changes its own visibility.
            builder.AddAttribute(4, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => ShowSpinner = value));
            builder.CloseComponent();
            builder.AddMarkupContent(5, "\n\n");

            // The ID given here is the one the style block at the end targets to hide this grid's
            // header row.
            builder.OpenComponent<SfGrid<CombinedProduct>>(6);
            builder.AddAttribute(7, "ID", "CombinedGrid");
            builder.AddAttribute(8, "DataSource", CombinedProducts);
            builder.AddAttribute(9, "ChildContent", (RenderFragment)(gridBuilder =>
            {
                // All three edit flags are off, so the grid only displays rows.
                gridBuilder.OpenComponent<GridEditSettings>(10);
                gridBuilder.AddAttribute(11, "AllowAdding", false);
                gridBuilder.AddAttribute(12, "AllowEditing", false);
                gridBuilder.AddAttribute(13, "AllowDeleting", false);
                gridBuilder.CloseComponent();

                // The toolbar is added or left out on each render, so toggling Disabled shows or
                // hides the button without reloading data.
                if (!Disabled)
                {
                    gridBuilder.OpenComponent<SfToolbar>(14);
                    gridBuilder.AddAttribute(15, "ChildContent", (RenderFragment)(toolbarBuilder =>
                    {
                        toolbarBuilder.OpenComponent<ToolbarItems>(16);
                        toolbarBuilder.AddAttribute(17, "ChildContent", (RenderFragment)(itemsBuilder =>
                        {
                            itemsBuilder.OpenComponent<ToolbarItem>(18);
                            itemsBuilder.AddAttribute(19, "Align", ItemAlign.Right);
                            itemsBuilder.AddAttribute(20, "Template", (RenderFragment)(itemBuilder =>
                            {
                                itemBuilder.OpenComponent<SfButton>(21);
                                itemBuilder.AddAttribute(22, "IsPrimary", true);
                                itemBuilder.AddAttribute(23, "CssClass", "e-outline");
                                itemBuilder.AddAttribute(24, "Content", TranslateTxt("Create Bundle Stock Adjustment"));
                                // The async handler is awaited by the event callback, and Blazor
                                // re-renders this component when it completes.
                                itemBuilder.AddAttribute(25, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OpenBundleDialog));
                                itemBuilder.CloseComponent();
                            }));
                            itemsBuilder.CloseComponent();
                        }));
                        toolbarBuilder.CloseComponent();
                    }));
                    gridBuilder.CloseComponent();
                }

                gridBuilder.OpenComponent<GridColumns>(26);
                gridBuilder.AddAttribute(27, "ChildContent", (RenderFragment)(columnsBuilder =>
                {
                    // Hidden key column. The grid identifies rows by Id, while the cards show
                    // other fields.
                    columnsBuilder.OpenComponent<GridColumn>(28);
                    columnsBuilder.AddAttribute(29, "Field", "Id");
                    columnsBuilder.AddAttribute(30, "IsPrimaryKey", true);
                    columnsBuilder.AddAttribute(31, "Visible", false);
                    columnsBuilder.CloseComponent();
                    columnsBuilder.AddMarkupContent(32, "\n         ");

                    columnsBuilder.OpenComponent<GridColumn>(33);
                    columnsBuilder.AddAttribute(34, "Width", "80%");
                    // Each row is drawn as a card whose title is the combined product's name.
                    columnsBuilder.AddAttribute(35, "Template", (RenderFragment<object>)(context => cardBuilder =>
                    {
                        // If the grid hands over something that is not a CombinedProduct, an empty
                        // instance is used, so the card renders blank fields instead of throwing.
                        CombinedProduct product = context as CombinedProduct ?? new CombinedProduct();

                        cardBuilder.OpenComponent<MdFieldSet>(36);
                        cardBuilder.AddAttribute(37, "Title", product.CombinedProductName);
                        cardBuilder.AddAttribute(38, "ChildContent", (RenderFragment)(rowBuilder =>
                        {
                            rowBuilder.OpenElement(39, "div");
                            rowBuilder.AddAttribute(40, "class", "row");

                            rowBuilder.OpenElement(41, "div");
                            rowBuilder.AddAttribute(42, "class", "col-sm-4");
                            rowBuilder.OpenElement(43, "img");
                            // The value goes into src unchanged, so it has to be a complete data
                            // URI or URL for the browser to show an image.
                            rowBuilder.AddAttribute(44, "src", product.ImageBase64);
                            rowBuilder.AddAttribute(45, "style", "width:90px;");
                            rowBuilder.CloseElement();
                            rowBuilder.CloseElement();
                            rowBuilder.AddMarkupContent(46, "\n                            ");

                            rowBuilder.OpenElement(47, "div");
                            rowBuilder.AddAttribute(48, "class", "col-sm-4");
                            // The Source Location block appears only when a location is set. Total
                            // Cost is shown in the same middle column either way.
                            if (product.LocationId.HasValue)
                            {
                                rowBuilder.OpenComponent<GridItem>(49);
                                rowBuilder.AddAttribute(50, "Name", TranslateTxt("Source Location"));
                                rowBuilder.AddAttribute(51, "ChildContent", (RenderFragment)(valueBuilder =>
                                {
                                    valueBuilder.OpenElement(52, "h3");
                                    valueBuilder.OpenElement(53, "b");
                                    valueBuilder.AddContent(54, product.LocationName);
                                    valueBuilder.CloseElement();
                                    valueBuilder.CloseElement();
                                }));
                                rowBuilder.CloseComponent();
                            }
                            rowBuilder.OpenComponent<GridItem>(55);
                            rowBuilder.AddAttribute(56, "Name", TranslateTxt("Total Cost"));
                            rowBuilder.AddAttribute(57, "ChildContent", (RenderFragment)(valueBuilder =>
                            {
                                valueBuilder.OpenElement(58, "h3");
                                valueBuilder.OpenElement(59, "b");
                                valueBuilder.AddContent(60, product.Cost);
                                valueBuilder.CloseElement();
                                valueBuilder.CloseElement();
                            }));
                            rowBuilder.CloseComponent();
                            rowBuilder.CloseElement();
                            rowBuilder.AddMarkupContent(61, "\n                            ");

                            rowBuilder.OpenElement(62, "div");
                            rowBuilder.AddAttribute(63, "class", "col-sm-4");
                            rowBuilder.OpenComponent<GridItem>(64);
                            rowBuilder.AddAttribute(65, "Name", TranslateTxt("Quantity"));
                            rowBuilder.AddAttribute(66, "ChildContent", (RenderFragment)(valueBuilder =>
                            {
                                valueBuilder.OpenElement(67, "h3");
                                valueBuilder.OpenElement(68, "b");
                                valueBuilder.AddContent(69, product.Quantity);
                                // Example: Quantity 3 with UnitName "pcs" renders as "3 (pcs)".
                                valueBuilder.AddContent(70, " (");
                                valueBuilder.AddContent(71, product.UnitName);
                                valueBuilder.AddContent(72, ")");
                                valueBuilder.CloseElement();
                                valueBuilder.CloseElement();
                            }));
                            rowBuilder.CloseComponent();
                            rowBuilder.CloseElement();

                            rowBuilder.CloseElement();
                        }));
                        cardBuilder.CloseComponent();
                    }));
                    columnsBuilder.CloseComponent();
                    columnsBuilder.AddMarkupContent(73, "\n        ");

                    columnsBuilder.OpenComponent<GridColumn>(74);
                    columnsBuilder.AddAttribute(75, "Template", (RenderFragment<object>)(context => buttonBuilder =>
                    {
                        CombinedProduct product = context as CombinedProduct ?? new CombinedProduct();

                        buttonBuilder.OpenComponent<SfButton>(76);
                        // The lambda captures the current row's product, so each button navigates
                        // to its own row's CombinedProductMaster, not to CombinedProductId.
                        buttonBuilder.AddAttribute(77, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => GoToDetails(product.CombinedProductMaster)));
                        buttonBuilder.AddAttribute(78, "ChildContent", (RenderFragment)(textBuilder =>
                        {
                            textBuilder.AddContent(79, TranslateTxt("Go To Details Page"));
                        }));
                        buttonBuilder.CloseComponent();
                    }));
                    columnsBuilder.CloseComponent();
                }));
                gridBuilder.CloseComponent();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(80, "\n\n");

            // One dialog instance sits outside the grid and serves the toolbar button for this
            // bundle.
            builder.OpenComponent<BundleStockAdjDialog>(81);
            builder.AddAttribute(82, "AdjCreated", EventCallback.Factory.Create(this, BundleAdjCreated));
            // Stores the rendered dialog in stockAdjDialog, replacing the placeholder instance, so
            // OpenBundleDialog calls the instance that is on the page.
            builder.AddComponentReferenceCapture(83, value => stockAdjDialog = (BundleStockAdjDialog)value);
            builder.CloseComponent();
            builder.AddMarkupContent(84, "\n\n");
            // Hides the column header row of the grid with id CombinedGrid, so the rows read as a
            // plain list of cards.
            builder.AddMarkupContent(85, "<style>\n    #CombinedGrid.e-grid .e-gridheader .e-columnheader {\n        display: none;\n    }\n\n\n</style>");
        }
        #endregion

    }
}
