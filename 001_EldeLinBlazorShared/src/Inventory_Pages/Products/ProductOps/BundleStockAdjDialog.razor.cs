/*
 * Builds bundle products from their component products, either at one location or split across
 * several locations, and draws its two Syncfusion modal dialogs directly with RenderTreeBuilder
 * code. A caller starts it with OpenBundleDialog. That method loads the combined products and
 * translations, then shows the single-location dialog when every product already has a location.
 * Otherwise it seeds LocationBundles and shows the multiple-locations dialog. Each dialog's SAVE
 * button runs CreateBundleAdjustment or MultipleLocationsAdj, which work out each component's
 * NeededStock from the entered quantity, open the shared stock tooltip and stop on any shortage,
 * and otherwise call the product operations service or hand the bundles to the parent. Results
 * reach the parent through the AdjCreated, GetAdjInfo and CloseAdjDialog callbacks, and exceptions
 * are passed to the cascaded Error component.
 */
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.InventoryServices.Products;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using System.Threading.Tasks;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using EldeLin.Blazor.Shared.Shared;
using Syncfusion.Blazor.SplitButtons;
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.Components.Layouts;
using BlazorInputFile;
using System.IO;
using EldeLin.Blazor.Shared.Services.Contracts;
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Components;
using System.Threading.Tasks;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.Grids;
using Microsoft.AspNetCore.Authorization;
using EldeLin.Domain;
using Microsoft.AspNetCore.Components.Rendering;
using EldeLin.Blazor.Shared.Components.Cards;
using EldeLin.Blazor.Shared.Components.Layouts;
using Syncfusion.Blazor.Buttons;
using EldeLin.Blazor.Shared.ViewModels;
using MouseEventArgs = Microsoft.AspNetCore.Components.Web.MouseEventArgs;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Products.ProductOps
{
    public class BundleStockAdjDialog : ComponentBase
    {
        /// <summary>
        /// Set by the parent and overwritten by OpenBundleDialog with the product being opened.
        /// Every filter that separates the bundle product from its components compares
        /// CombinedProductId against this value.
        /// </summary>
        [Parameter] public int MainProductId { get; set; }
        /// <summary>
        /// When no cascading value is supplied, the property keeps the initializer's instance.
        /// Every catch block reports through it, passing the current right-to-left setting.
        /// </summary>
        [CascadingParameter] public Shared.Error Error { get; set; } = new Shared.Error();


        /// <summary>
        /// When true, MultipleLocationsAdj passes the prepared LocationBundles to GetAdjInfo
        /// instead of calling the service, so saving is left to the parent.
        /// </summary>
        [Parameter] public bool NewBundle { get; set; }

        [Parameter] public EventCallback AdjCreated { get; set; }

        /// <summary>
        /// Receives the location bundles only in the NewBundle case. AdjCreated, by contrast, is
        /// raised only after a service call has returned without throwing.
        /// </summary>
        [Parameter] public EventCallback<List<LocationAdjustment>> GetAdjInfo { get; set; }
        [Parameter] public EventCallback CloseAdjDialog { get; set; }

        [Inject] public EldeLin.Blazor.Shared.Services.InventoryServices.Products.IProductOperationsService ProductOperationsService { get; set; }
        [Inject] public SharedAuthService sharedAuthService { get; set; }
        [Inject] public IUserLocationAccessService UserLocationAccessService { get; set; }
        [Inject] public LanguageHelper _languageHelper { get; set; }
        [Inject] public IDictionaryService DictionarySrv { get; set; }
        /// <summary>
        /// Looks up display text in PDictionary. A key missing from the dictionary gives null, so
        /// text renders empty until OpenBundleDialog has loaded the BundlesInfo section.
        /// </summary>
        public string TranslateTxt(string Txt) => PDictionary.GetValueOrDefault(Txt);

        /// <summary>
        /// Number of bundles to build in the single-location dialog. It is bound to the numeric
        /// input and reset to 1 after a successful save.
        /// </summary>
        public double Quantity { get; set; } = 1;
        /// <summary>
        /// Visibility of the single-location dialog. VisibleChanged writes back to it when the
        /// dialog changes its own visibility.
        /// </summary>
        public bool DisplayBundleDialog { get; set; }

        public List<CombinedProduct> combinedProducts { get; set; } = new List<CombinedProduct>();
        /// <summary>
        /// Visibility of the multiple-locations dialog. OpenBundleDialog sets it when any combined
        /// product has no LocationId.
        /// </summary>
        public bool MultipleLocationsBundle { get; set; }

        /// <summary>
        /// True when any combined product is disabled. It disables both SAVE buttons and the Add
        /// location button, and it shows a warning at the top of each dialog.
        /// </summary>
        public bool DisableOperation { get; set; }
        /// <summary>
        /// The user's default location. OpenBundleDialog replaces it with the first accessible
        /// location when the default is not in UserLocations.
        /// </summary>
        public UserLocationAccessView DefaultLoc { get; set; } = new UserLocationAccessView();
        public List<UserLocationAccessView> UserLocations { get; set; } = new List<UserLocationAccessView>();
        /// <summary>
        /// Replaced by the rendered grid instance through the component reference capture in
        /// RenderBundleDialogContent.
        /// </summary>
        public SfGrid<CombinedProduct> CombinedProductsGrid { get; set; } = new SfGrid<CombinedProduct>();
        /// <summary>
        /// Every StockTooltip render writes its instance here, so both save methods open and close
        /// whichever tooltip was captured last.
        /// </summary>
        public SfTooltip QuantityTooltip { get; set; } = new SfTooltip();
        public Dictionary<string, string> PDictionary { get; set; } = new Dictionary<string, string>();

        /// <summary>
        /// Hides the header row of the grid whose id is Combined, and styles the DisableMessage
        /// block that WarningMessage emits. It is rendered as raw markup after both dialogs.
        /// </summary>
        private const string DialogStyles = "<style>\n     #Combined.e-grid .e-gridheader .e-columnheader {\n         display: none !important;\n     }\n\n     .e-bigger #Combined.e-grid.e-row-responsive .e-gridcontent td[data-cell], .e-bigger #Combined.e-grid.e-row-responsive .e-summarycontent td[data-cell], .e-bigger #Combined.e-grid.e-row-responsive .e-gridcontent td[data-cell], .e-bigger #Combined.e-grid.e-row-responsive .e-summarycontent td[data-cell] {\n         padding-left: 5% !important;\n     }\n\n     #Combined.e-grid {\n         color: #17171F !important;\n     }\n\n     .DisableMessage{\n         border: 1px solid red;\n         padding: 2rem;\n         text-align: center;\n         color: red;\n         background-color: #FBEEEA;\n     }\n</style>";


        /// <summary>
        /// Set when the last bundle is removed or when saving with no bundles. It is cleared by
        /// AddLocation and by a save that passes the stock check, and it drives the "at least one
        /// location" warning.
        /// </summary>
        public bool NoLocations { get; set; }
        /// <summary>
        /// Entry point for opening the component on MainProduct. When products is null the combined
        /// products are fetched; otherwise the given list is used. If any product lacks a
        /// LocationId, the method loads the user's locations, picks a location, reloads the
        /// products for it, and opens the multiple-locations dialog. Otherwise it only opens the
        /// single-location dialog.
        /// </summary>
        public async Task OpenBundleDialog(int MainProduct, List<CombinedProduct> products = null)
        {
            try
            {
                if (products == null)
                {
                    combinedProducts = await ProductOperationsService.GetCombinedProducts(MainProduct);
                }
                else
                {
                    combinedProducts = products;
                }
                MainProductId = MainProduct;
                // Loads the translation section that TranslateTxt reads, before StateHasChanged
                // makes a dialog visible.
                PDictionary = await DictionarySrv.GetDictionary((int)TranslateSections.BundlesInfo);

                // A single disabled product blocks saving for the whole bundle in both dialogs.
                DisableOperation = combinedProducts.Any(p => p.Disabled);
                // A product without a location means stock must be chosen per location, so the
                // multiple-locations path is taken.
                if (combinedProducts.Any(p => p.LocationId == null))
                {
                    UserLocations = (await UserLocationAccessService.GetUserLocations(true)).ToList();
                    DefaultLoc = await sharedAuthService.GetUserDefaultLocation();
                    // Keeps the default only when it is one of the accessible locations, otherwise
                    // falls back to the first. With an empty location list First throws, and the
                    // catch block reports it.
                    DefaultLoc = UserLocations.Any(l => l.LocationId == DefaultLoc.LocationId) ? DefaultLoc : UserLocations.First();
                    // Reloads the products with stock for the chosen location, passing the
                    // caller's list (which may be null) to the service.
                    combinedProducts = await ProductOperationsService.GetCombinedProducts(MainProduct, DefaultLoc.LocationId, products);

                    // Seeds the multiple-locations dialog with one bundle for the chosen location
                    // at quantity 1. Its product list holds the Clone() result of each combined
                    // product.
                    LocationBundles = new List<LocationAdjustment>() { new LocationAdjustment()
                {
                    LocationId = DefaultLoc.LocationId,
                    Quantity = 1 ,
                    products = combinedProducts.Select(x => x.Clone()).ToList()
                }};
                    MultipleLocationsBundle = true;
                }
                else
                {
                    DisplayBundleDialog = true;
                }

                // Blazor does not re-render a component after calls that come from outside its own
                // event handlers, so the visibility change needs an explicit render.
                StateHasChanged();


            }
            catch (Exception ex)
            {

                await Error.ProcessError(ex, _languageHelper.IsRTL);
            }

        }

        /// <summary>
        /// ValueChange handler of a bundle's location dropdown. It reloads the products with stock
        /// for the new location, passing combinedProducts to the service, and stores them on the
        /// bundle whose LocationId equals the new value. If no bundle matches, First throws and the
        /// catch block reports it.
        /// </summary>
        public async Task LocationChanged(ChangeEventArgs<short, UserLocationAccessView> args)
        {
            try
            {
                var products = await ProductOperationsService.GetCombinedProducts(MainProductId, args.Value, combinedProducts);
                products.Min(p => p.AvailableStock / p.Quantity);
                LocationBundles.First(l => l.LocationId == args.Value).products = products;
            }
            catch (Exception ex)
            {

                await Error.ProcessError(ex, _languageHelper.IsRTL);
            }
        }

        /// <summary>
        /// One entry per chosen location, each with its own Quantity and product list. Each entry
        /// renders as a field set, and the whole list is sent to the service or to GetAdjInfo.
        /// </summary>
        public List<LocationAdjustment> LocationBundles { get; set; } = new List<LocationAdjustment>();
        /// <summary>
        /// Adds a bundle only while some user location is not yet used by any bundle. The shared
        /// combinedProducts are first stripped of location and stock, so the new bundle's product
        /// copies show zero available stock. They keep that value until a location is picked and
        /// LocationChanged reloads them, and the new bundle's LocationId stays at its default.
        /// </summary>
        public void AddLocation()
        {
            if (UserLocations.Any(u => !LocationBundles.Any(b => b.LocationId == u.LocationId)))
            {
                combinedProducts.ForEach(p => { p.LocationId = null; p.AvailableStock = 0; });
                LocationBundles.Add(new LocationAdjustment()
                {
                    products = combinedProducts.Select(x => x.Clone()).ToList()
                });
                NoLocations = false;
            }
        }

        /// <summary>
        /// Removes every bundle with that LocationId. Once none remain, the "at least one location"
        /// warning is shown.
        /// </summary>
        public void RemoveLocation(short LocationId)
        {
            LocationBundles.RemoveAll(x => x.LocationId == LocationId);
            if (!LocationBundles.Any())
            {
                NoLocations = true;
            }
            StateHasChanged();
        }
        /// <summary>
        /// Single-location save. Each component's NeededStock is QuantityInBaseUnit times Quantity;
        /// for example, 0.5 base units per bundle with Quantity 4 gives 2. If any product needs
        /// more than its AvailableStock, the tooltip opens and nothing is saved. Otherwise the
        /// service builds Quantity bundles, the input resets to 1, the dialog hides and the parent
        /// is notified.
        /// </summary>
        public async Task CreateBundleAdjustment()
        {
            try
            {
                // The bundle product itself is skipped, so only components get a recalculated
                // NeededStock.
                foreach (var item in combinedProducts.Where(p => p.CombinedProductId != MainProductId))
                {
                    item.NeededStock = item.QuantityInBaseUnit * Quantity;

                }

                // This check covers the bundle product as well, using whatever NeededStock it
                // already holds. For example, a component needing 2 with 1.5 available stops the
                // save here.
                if (combinedProducts.Any(p => p.NeededStock > p.AvailableStock))
                {
                    await QuantityTooltip.OpenAsync();
                    return;
                }

                // Closes a warning left open by an earlier failed attempt before the save goes
                // ahead.
                await QuantityTooltip.CloseAsync();
                await ProductOperationsService.BundleAdjustment(MainProductId, Quantity);
                Quantity = 1;
                // Hidden before AdjCreated fires, so the parent is notified with the dialog
                // already closed.
                DisplayBundleDialog = false;

                StateHasChanged();
                await AdjCreated.InvokeAsync();
            }
            catch (Exception ex)
            {

                await Error.ProcessError(ex, _languageHelper.IsRTL);
            }

        }

        /// <summary>
        /// Notifies the parent first, then hides both dialogs. Quantity, LocationBundles and
        /// combinedProducts keep their current values.
        /// </summary>
        public async Task Cancel()
        {
            await CloseAdjDialog.InvokeAsync();
            MultipleLocationsBundle = false;
            DisplayBundleDialog = false;
        }
        /// <summary>
        /// Multiple-locations save. NeededStock is computed per bundle from that bundle's own
        /// Quantity; for example, 3 base units per bundle with Quantity 2 gives 6 for that
        /// location's copy only. A shortage at any location opens the tooltip and stops. With
        /// NewBundle the bundles go to GetAdjInfo without a service call; otherwise one service
        /// call saves all locations and AdjCreated fires.
        /// </summary>
        public async Task MultipleLocationsAdj()
        {
            try
            {
                foreach (var bundle in LocationBundles)
                {
                    foreach (var item in bundle.products.Where(p => p.CombinedProductId != MainProductId))
                    {
                        item.NeededStock = item.QuantityInBaseUnit * bundle.Quantity;

                    }

                }

                // Checked after the loop, which does nothing when the list is empty. The warning
                // then tells the user to add a location.
                if (!LocationBundles.Any())
                {

                    NoLocations = true;

                    return;
                }



                // Each bundle is checked against the stock of its own location's product copies.
                // Bundles are not checked against each other.
                if (LocationBundles.Any(l => l.products.Any(p => p.NeededStock > p.AvailableStock)))
                {
                    await QuantityTooltip.OpenAsync();
                    return;
                }
                await QuantityTooltip.CloseAsync();
                NoLocations = false;
                // In this branch the dialog closes, but AdjCreated is not raised.
                if (NewBundle)
                {
                    await GetAdjInfo.InvokeAsync(LocationBundles);
                    MultipleLocationsBundle = false;
                    StateHasChanged();

                    return;
                }
                await ProductOperationsService.MultipleLocationsBundleAdjustment(MainProductId, LocationBundles);
                MultipleLocationsBundle = false;

                StateHasChanged();
                await AdjCreated.InvokeAsync();
            }
            catch (Exception ex)
            {

                await Error.ProcessError(ex, _languageHelper.IsRTL);
            }
        }

        /// <summary>
        /// The two dialogs use sequence numbers from 0 and from 200, and the style markup uses 400.
        /// Each top-level frame therefore keeps a distinct, fixed sequence number for Blazor's
        /// diffing.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            RenderBundleDialog(builder);
            RenderMultipleLocationsDialog(builder);
            builder.AddMarkupContent(400, DialogStyles);
        }

        private void RenderBundleDialog(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfDialog>(0);
            builder.AddAttribute(1, "IsModal", true);
            builder.AddAttribute(2, "AllowDragging", true);
            builder.AddAttribute(3, "Width", "850");
            builder.AddAttribute(4, "Height", "735");
            builder.AddAttribute(5, "Visible", DisplayBundleDialog);
            // Keeps DisplayBundleDialog in step when the dialog changes its own visibility, so the
            // next render does not reopen it.
            builder.AddAttribute(6, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => DisplayBundleDialog = value));
            builder.AddAttribute(7, "ChildContent", (RenderFragment)(dialog =>
            {
                dialog.OpenComponent<DialogTemplates>(0);
                dialog.AddAttribute(1, "Content", (RenderFragment)RenderBundleDialogContent);
                dialog.CloseComponent();
                dialog.OpenComponent<DialogButtons>(2);
                // SAVE runs CreateBundleAdjustment; DialogActions also adds the shared Cancel
                // button.
                dialog.AddAttribute(3, "ChildContent", DialogActions(CreateBundleAdjustment));
                dialog.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Renders the bundle product's summary with the quantity input, then a grid of its
        /// components. combinedProducts must contain the entry whose CombinedProductId equals
        /// MainProductId; otherwise First throws during rendering.
        /// </summary>
        private void RenderBundleDialogContent(RenderTreeBuilder builder)
        {
            var mainProduct = combinedProducts.First(p => p.CombinedProductId == MainProductId);
            if (DisableOperation)
            {
                builder.AddContent(0, WarningMessage(TranslateTxt("Cannnot Modify Product Stock because one of the involved products is Disabled")));
            }
            builder.OpenComponent<MdFieldSet>(1);
            builder.AddAttribute(2, "TitleTemplate", ProductTitle(mainProduct));
            builder.AddAttribute(3, "ChildContent", (RenderFragment)(body =>
            {
                body.OpenElement(0, "div");
                body.AddAttribute(1, "class", "row");
                body.AddContent(2, ProductImageAndCost(mainProduct));
                body.OpenElement(3, "div");
                body.AddAttribute(4, "class", "col-sm-4");
                body.OpenComponent<GridItem>(5);
                body.AddAttribute(6, "Name", TranslateTxt("Quantity To Create"));
                body.AddAttribute(7, "NameTemplate", (RenderFragment)(name =>
                {
                    name.OpenElement(0, "b");
                    name.AddAttribute(1, "style", "font-size:1.5rem;");
                    name.AddContent(2, TranslateTxt("Quantity To Create"));
                    name.AddContent(3, " [");
                    name.AddContent(4, TranslateTxt("in"));
                    name.AddContent(5, " ");
                    name.AddContent(6, mainProduct.UnitName);
                    name.AddContent(7, "]");
                    name.CloseElement();
                }));
                body.AddAttribute(8, "ChildContent", (RenderFragment)(content =>
                {
                    content.OpenElement(0, "div");
                    // The quantity input sits inside the div with id refdiv, which the stock
                    // tooltip targets.
                    content.AddContent(1, StockTooltip("refdiv", NumericInput(() => Quantity, value => Quantity = value, () => Quantity)));
                    content.CloseElement();
                }));
                body.CloseComponent();
                body.CloseElement();
                body.CloseElement();
            }));
            builder.CloseComponent();

            builder.OpenComponent<SfGrid<CombinedProduct>>(4);
            builder.AddAttribute(5, "ID", "Combined");
            builder.AddAttribute(6, "DataSource", combinedProducts);
            // Leaves the bundle product out of the grid rows, so the grid lists only the
            // components.
            builder.AddAttribute(7, "Query", new Syncfusion.Blazor.Data.Query().Where("CombinedProductId", "notequal", MainProductId, false, false));
            builder.AddAttribute(8, "EnableAdaptiveUI", true);
            builder.AddAttribute(9, "AdaptiveUIMode", Syncfusion.Blazor.Grids.AdaptiveMode.Mobile);
            builder.AddAttribute(10, "RowRenderingMode", Syncfusion.Blazor.Grids.RowDirection.Vertical);
            builder.AddAttribute(11, "ChildContent", (RenderFragment)(grid => RenderGridContent(grid, mainProduct)));
            builder.AddComponentReferenceCapture(12, component => CombinedProductsGrid = (SfGrid<CombinedProduct>)component);
            builder.CloseComponent();
        }

        /// <summary>
        /// The grid is read-only. Its toolbar heading shows the bundle product's Quantity, unit and
        /// name, and two template columns show each component's details and stock.
        /// </summary>
        private void RenderGridContent(RenderTreeBuilder grid, CombinedProduct mainProduct)
        {
            grid.OpenComponent<GridEditSettings>(0);
            grid.AddAttribute(1, "AllowAdding", false);
            grid.AddAttribute(2, "AllowDeleting", false);
            grid.AddAttribute(3, "AllowEditing", false);
            grid.CloseComponent();

            grid.OpenComponent<Syncfusion.Blazor.Navigations.SfToolbar>(4);
            grid.AddAttribute(5, "ChildContent", (RenderFragment)(toolbar =>
            {
                toolbar.OpenComponent<Syncfusion.Blazor.Navigations.ToolbarItems>(0);
                toolbar.AddAttribute(1, "ChildContent", (RenderFragment)(items =>
                {
                    items.OpenComponent<Syncfusion.Blazor.Navigations.ToolbarItem>(0);
                    items.AddAttribute(1, "Template", (RenderFragment)(item =>
                    {
                        item.OpenElement(0, "b");
                        item.AddAttribute(1, "style", "font-size:1.5rem;");
                        item.AddContent(2, TranslateTxt("Product Needed To Create"));
                        item.AddContent(3, " ");
                        item.AddContent(4, mainProduct.Quantity);
                        item.AddContent(5, " (");
                        item.AddContent(6, mainProduct.UnitName);
                        item.AddContent(7, ") ");
                        item.AddContent(8, TranslateTxt("of"));
                        item.AddContent(9, " ");
                        item.AddContent(10, mainProduct.CombinedProductName);
                        item.CloseElement();
                    }));
                    items.CloseComponent();
                }));
                toolbar.CloseComponent();
            }));
            grid.CloseComponent();

            grid.OpenComponent<GridColumns>(6);
            grid.AddAttribute(7, "ChildContent", (RenderFragment)(columns =>
            {
                columns.OpenComponent<GridColumn>(0);
                columns.AddAttribute(1, "Field", "Id");
                columns.AddAttribute(2, "IsPrimaryKey", true);
                columns.AddAttribute(3, "Visible", false);
                columns.CloseComponent();
                columns.OpenComponent<GridColumn>(4);
                columns.AddAttribute(5, "Width", "80%");
                // The grid hands each row over as object. A row that is not a CombinedProduct
                // renders as an empty product instead of throwing.
                columns.AddAttribute(6, "Template", (RenderFragment<object>)(context => ProductDetails(context as CombinedProduct ?? new CombinedProduct())));
                columns.CloseComponent();
                columns.OpenComponent<GridColumn>(7);
                columns.AddAttribute(8, "Template", (RenderFragment<object>)(context => ProductStock(context as CombinedProduct ?? new CombinedProduct())));
                columns.CloseComponent();
            }));
            grid.CloseComponent();
        }

        /// <summary>
        /// A component's title, image, cost and its quantity per bundle in its own unit.
        /// </summary>
        private RenderFragment ProductDetails(CombinedProduct product) => builder =>
        {
            builder.OpenComponent<MdFieldSet>(0);
            builder.AddAttribute(1, "TitleTemplate", ProductTitle(product));
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(body =>
            {
                body.OpenElement(0, "div");
                body.AddAttribute(1, "class", "row");
                body.AddAttribute(2, "style", "color:#17171F;");
                body.AddContent(3, ProductImageAndCost(product));
                body.OpenElement(4, "div");
                body.AddAttribute(5, "class", "col-sm-4");
                body.AddContent(6, GridItemFor(TranslateTxt("Quantity"), HeadingWithUnit(product.Quantity, product.UnitName)));
                body.CloseElement();
                body.CloseElement();
            }));
            builder.CloseComponent();
        };

        /// <summary>
        /// Available stock is always shown. The needed amount appears only when NeededStock is
        /// positive, and turns red when stock falls short; for example, 4 available against 6
        /// needed renders the 6 in red.
        /// </summary>
        private RenderFragment ProductStock(CombinedProduct product) => builder =>
        {
            string color = product.AvailableStock < product.NeededStock ? "color:#d90a60;" : "color:#17171F;";
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "style", "color:#17171F;");
            builder.AddContent(2, GridItemFor(TranslateTxt("Available Stock"), HeadingWithUnit(product.AvailableStock, product.BaseUnit, "color:#17171F;")));
            if (product.NeededStock > 0)
            {
                builder.AddContent(3, GridItemFor(TranslateTxt("Quantity Needed"), HeadingWithUnit(product.NeededStock, product.BaseUnit, color)));
            }
            builder.CloseElement();
        };

        /// <summary>
        /// The second dialog, bound to MultipleLocationsBundle. Its SAVE button runs
        /// MultipleLocationsAdj.
        /// </summary>
        private void RenderMultipleLocationsDialog(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfDialog>(200);
            builder.AddAttribute(201, "IsModal", true);
            builder.AddAttribute(202, "AllowDragging", true);
            builder.AddAttribute(203, "Width", "850");
            builder.AddAttribute(204, "Height", "735");
            builder.AddAttribute(205, "Visible", MultipleLocationsBundle);
            builder.AddAttribute(206, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => MultipleLocationsBundle = value));
            builder.AddAttribute(207, "ChildContent", (RenderFragment)(dialog =>
            {
                dialog.OpenComponent<DialogTemplates>(0);
                dialog.AddAttribute(1, "Content", (RenderFragment)RenderMultipleLocationsContent);
                dialog.CloseComponent();
                dialog.OpenComponent<DialogButtons>(2);
                dialog.AddAttribute(3, "ChildContent", DialogActions(MultipleLocationsAdj));
                dialog.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Shows the disabled-product and no-location warnings, then the bundle list, then the Add
        /// location button. That button is disabled in the same cases as SAVE.
        /// </summary>
        private void RenderMultipleLocationsContent(RenderTreeBuilder builder)
        {
            if (DisableOperation)
            {
                builder.AddContent(0, WarningMessage(TranslateTxt("Cannnot Modify Product Stock because one of the involved products is Disabled")));
            }
            if (NoLocations)
            {
                builder.AddContent(1, WarningMessage(TranslateTxt("You Must Add at least One Location")));
            }
            // The bundle list sits inside the div with id locationsdiv, which this dialog's
            // tooltip targets.
            builder.AddContent(2, StockTooltip("locationsdiv", RenderLocationBundles));
            builder.OpenComponent<SfButton>(3);
            builder.AddAttribute(4, "IsPrimary", true);
            builder.AddAttribute(5, "Disabled", DisableOperation);
            builder.AddAttribute(6, "IconCss", "e-icons e-plus");
            builder.AddAttribute(7, "Content", TranslateTxt("Add location"));
            builder.AddAttribute(8, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, AddLocation));
            builder.CloseComponent();
        }

        private void RenderLocationBundles(RenderTreeBuilder builder)
        {
            foreach (var location in LocationBundles)
            {
                builder.OpenComponent<MdFieldSet>(0);
                builder.AddAttribute(1, "TitleTemplate", LocationTitle(location));
                builder.AddAttribute(2, "ChildContent", LocationContent(location));
                builder.CloseComponent();
            }
        }

        private RenderFragment LocationTitle(LocationAdjustment location) => builder =>
        {
            // Offers the bundle's own location plus every location no bundle uses yet, so the
            // dropdown never lets two bundles pick the same location.
            var locations = UserLocations.Where(l => l.LocationId == location.LocationId || !LocationBundles.Any(b => b.LocationId == l.LocationId));
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "d-flex gap-1");
            builder.OpenComponent<SfDropDownList<short, UserLocationAccessView>>(2);
            builder.AddAttribute(3, "DataSource", locations);
            builder.AddAttribute(4, "Value", location.LocationId);
            // Writes the chosen id straight into the bundle. The ValueChange event set up in
            // RenderLocationDropDownSettings also runs LocationChanged to reload stock.
            builder.AddAttribute(5, "ValueChanged", EventCallback.Factory.Create<short>(this, value => location.LocationId = value));
            builder.AddAttribute(6, "ValueExpression", (System.Linq.Expressions.Expression<Func<short>>)(() => location.LocationId));
            builder.AddAttribute(7, "ChildContent", (RenderFragment)RenderLocationDropDownSettings);
            builder.CloseComponent();
            builder.OpenComponent<SfButton>(8);
            builder.AddAttribute(9, "CssClass", "e-flat e-danger");
            builder.AddAttribute(10, "IconCss", "e-icons e-close");
            // The lambda reads the bundle's LocationId at click time, so it removes every bundle
            // that currently shares that id.
            builder.AddAttribute(11, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => RemoveLocation(location.LocationId)));
            builder.CloseComponent();
            builder.CloseElement();
        };

        /// <summary>
        /// Maps the dropdown text to LocationName and its value to LocationId, and routes
        /// ValueChange to LocationChanged.
        /// </summary>
        private void RenderLocationDropDownSettings(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DropDownListFieldSettings>(0);
            builder.AddAttribute(1, "Text", "LocationName");
            builder.AddAttribute(2, "Value", "LocationId");
            builder.CloseComponent();
            builder.OpenComponent<DropDownListEvents<short, UserLocationAccessView>>(3);
            builder.AddAttribute(4, "ValueChange", EventCallback.Factory.Create<ChangeEventArgs<short, UserLocationAccessView>>(this, LocationChanged));
            builder.CloseComponent();
        }

        /// <summary>
        /// The left column lists this bundle's components, and the right column shows the bundle
        /// product with this bundle's own Quantity input. The bundle's products must include the
        /// MainProductId entry, or First throws while rendering.
        /// </summary>
        private RenderFragment LocationContent(LocationAdjustment location) => builder =>
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "row");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "col-sm-8");
            foreach (var product in location.products.Where(p => p.CombinedProductId != MainProductId))
            {
                builder.OpenComponent<MdFieldSet>(4);
                builder.AddAttribute(5, "TitleTemplate", ProductTitle(product));
                builder.AddAttribute(6, "ChildContent", LocationProductDetails(product));
                builder.CloseComponent();
            }
            builder.CloseElement();
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "col-sm-4");
            var mainProduct = location.products.First(p => p.CombinedProductId == MainProductId);
            builder.OpenComponent<GridItem>(9);
            builder.AddAttribute(10, "ChildContent", ProductTitle(mainProduct));
            builder.CloseComponent();
            builder.OpenComponent<GridItem>(11);
            builder.AddAttribute(12, "NameTemplate", (RenderFragment)(name =>
            {
                name.AddContent(0, TranslateTxt("Quantity To Create"));
                name.AddContent(1, " (");
                name.AddContent(2, mainProduct.UnitName);
                name.AddContent(3, ")");
            }));
            builder.AddAttribute(13, "ChildContent", NumericInput(() => location.Quantity, value => location.Quantity = value, () => location.Quantity));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
        };

        /// <summary>
        /// Shows a component's SKU, quantity per bundle and available stock for this location.
        /// Quantity Needed is added only when positive, and is red when it exceeds the stock.
        /// </summary>
        private RenderFragment LocationProductDetails(CombinedProduct product) => builder =>
        {
            string color = product.AvailableStock < product.NeededStock ? "color:#d90a60;" : "color:#17171F;";
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "row");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "col-sm-4");
            builder.OpenComponent<GridItem>(4);
            builder.AddAttribute(5, "NameTemplate", (RenderFragment)(name => name.AddContent(0, TranslateTxt("SKU"))));
            builder.AddAttribute(6, "ChildContent", (RenderFragment)(content => content.AddContent(0, product.CombinedProductSku)));
            builder.CloseComponent();
            builder.CloseElement();
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "col-sm-4");
            builder.AddContent(9, GridItemFor(TranslateTxt("Quantity"), HeadingWithUnit(product.Quantity, product.UnitName)));
            builder.CloseElement();
            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "col-sm-4");
            builder.AddContent(12, GridItemFor(TranslateTxt("Available Stock"), HeadingWithUnit(product.AvailableStock, product.BaseUnit)));
            if (product.NeededStock > 0)
            {
                builder.AddContent(13, GridItemFor(TranslateTxt("Quantity Needed"), HeadingWithUnit(product.NeededStock, product.BaseUnit, color)));
            }
            builder.CloseElement();
            builder.CloseElement();
        };

        /// <summary>
        /// Bold product name, followed by a red translated "Deactivated" marker when the product is
        /// disabled.
        /// </summary>
        private RenderFragment ProductTitle(CombinedProduct product) => builder =>
        {
            builder.OpenElement(0, "b");
            builder.AddContent(1, product.CombinedProductName);
            if (product.Disabled)
            {
                builder.OpenElement(2, "b");
                builder.AddAttribute(3, "style", "color:red;");
                builder.AddContent(4, " (");
                builder.AddContent(5, TranslateTxt("Deactivated"));
                builder.AddContent(6, ")");
                builder.CloseElement();
            }
            builder.CloseElement();
        };

        /// <summary>
        /// Image column, then a column with the source location (only when LocationId has a value)
        /// and the total cost.
        /// </summary>
        private RenderFragment ProductImageAndCost(CombinedProduct product) => builder =>
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "col-sm-4");
            builder.OpenElement(2, "img");
            // ImageBase64 is used as the src value unchanged.
            builder.AddAttribute(3, "src", product.ImageBase64);
            builder.AddAttribute(4, "style", "width:120px;");
            builder.CloseElement();
            builder.CloseElement();
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "col-sm-4");
            if (product.LocationId.HasValue)
            {
                builder.AddContent(7, GridItemFor(TranslateTxt("Source Location"), Heading(product.LocationName)));
            }
            builder.AddContent(8, GridItemFor(TranslateTxt("Total Cost"), Heading(product.Cost)));
            builder.CloseElement();
        };

        /// <summary>
        /// Wraps content in a GridItem under the given name label.
        /// </summary>
        private static RenderFragment GridItemFor(string name, RenderFragment content) => builder =>
        {
            builder.OpenComponent<GridItem>(0);
            builder.AddAttribute(1, "Name", name);
            builder.AddAttribute(2, "ChildContent", content);
            builder.CloseComponent();
        };

        private static RenderFragment Heading(object value) => builder =>
        {
            builder.OpenElement(0, "h3");
            builder.OpenElement(1, "b");
            builder.AddContent(2, value);
            builder.CloseElement();
            builder.CloseElement();
        };

        /// <summary>
        /// Renders the value followed by the unit in parentheses. The style attribute is added only
        /// when one is passed.
        /// </summary>
        private static RenderFragment HeadingWithUnit(object value, string unit, string style = null) => builder =>
        {
            builder.OpenElement(0, "h3");
            builder.OpenElement(1, "b");
            if (style != null)
            {
                builder.AddAttribute(2, "style", style);
            }
            builder.AddContent(3, value);
            builder.AddContent(4, " (");
            builder.AddContent(5, unit);
            builder.AddContent(6, ")");
            builder.CloseElement();
            builder.CloseElement();
        };

        /// <summary>
        /// Warning heading styled by the DisableMessage rule in DialogStyles.
        /// </summary>
        private static RenderFragment WarningMessage(string text) => builder =>
        {
            builder.OpenElement(0, "h3");
            builder.AddAttribute(1, "class", "DisableMessage");
            builder.OpenElement(2, "b");
            builder.AddContent(3, text);
            builder.CloseElement();
            builder.CloseElement();
        };

        /// <summary>
        /// Wraps the content in a div with the given id and attaches a sticky tooltip to it.
        /// Because OpensOn is Custom, the tooltip opens only through OpenAsync in the save methods.
        /// Each render captures this instance into QuantityTooltip.
        /// </summary>
        private RenderFragment StockTooltip(string targetId, RenderFragment targetContent) => builder =>
        {
            builder.OpenComponent<SfTooltip>(0);
            builder.AddAttribute(1, "Target", "#" + targetId);
            builder.AddAttribute(2, "IsSticky", true);
            builder.AddAttribute(3, "OpensOn", "Custom");
            builder.AddAttribute(4, "Content", TranslateTxt("Not Enough products to Create this many of the item"));
            builder.AddAttribute(5, "ChildContent", (RenderFragment)(target =>
            {
                target.OpenElement(0, "div");
                target.AddAttribute(1, "id", targetId);
                target.AddContent(2, targetContent);
                target.CloseElement();
            }));
            builder.AddComponentReferenceCapture(6, component => QuantityTooltip = (SfTooltip)component);
            builder.CloseComponent();
        };

        /// <summary>
        /// The caller passes the same lambda as getter and as ValueExpression. The getter is read
        /// at render time, and setValue runs on each change from the input.
        /// </summary>
        private RenderFragment NumericInput(Func<double> getValue, Action<double> setValue, System.Linq.Expressions.Expression<Func<double>> valueExpression) => builder =>
        {
            builder.OpenComponent<Syncfusion.Blazor.Inputs.SfNumericTextBox<double>>(0);
            builder.AddAttribute(1, "Value", getValue());
            builder.AddAttribute(2, "ValueChanged", EventCallback.Factory.Create(this, setValue));
            builder.AddAttribute(3, "ValueExpression", valueExpression);
            builder.CloseComponent();
        };

        /// <summary>
        /// SAVE is disabled while DisableOperation is set and runs the save function passed in.
        /// Cancel is always enabled and runs Cancel.
        /// </summary>
        private RenderFragment DialogActions(Func<Task> save) => builder =>
        {
            builder.OpenComponent<DialogButton>(0);
            builder.AddAttribute(1, "IsPrimary", true);
            builder.AddAttribute(2, "Disabled", DisableOperation);
            builder.AddAttribute(3, "Content", TranslateTxt("SAVE"));
            builder.AddAttribute(4, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, save));
            builder.CloseComponent();
            builder.OpenComponent<DialogButton>(5);
            builder.AddAttribute(6, "IsPrimary", true);
            builder.AddAttribute(7, "Content", TranslateTxt("Cancel"));
            builder.AddAttribute(8, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Cancel));
            builder.CloseComponent();
        };
    }
}
