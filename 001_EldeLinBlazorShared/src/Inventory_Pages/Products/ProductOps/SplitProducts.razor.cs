/*
 * Runs the inventory page that splits one product into several new products. The modal's
 * ValidateProduct callback checks the chosen product and, if it passes, builds SplitRequestVm with
 * one location row per stock location. The user then adds split rows in a Syncfusion grid, each
 * with a share of the cost that must total 100. Split opens a dialog for choosing a quantity per
 * location, and CompleteSplit sends the request to the operations service. Both the grid handler
 * and the dialogs read and write the same SplitRequestVm, ProductToSplit and Units. ClearFields
 * resets this shared state so the page can start another split.
 */
using Blazored.Toast.Services;
using Blazored.Toast.Configuration;
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Inventory_Pages.Products.ProductDetails;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.InventoryServices;
using EldeLin.Blazor.Shared.Services.InventoryServices.Products;
using EldeLin.Blazor.Shared.Shared;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.UOM;
using EldeLin.Application.Shared.Extensions;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Grids;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products;
using EldeLin.Blazor.Shared.Components.ProductComponents;
using EldeLin.Blazor.Shared.Components.Cards;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.Components.Layouts;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Products.ProductOps
{


     /// <summary>
     /// Routable component at /SplitProducts that requires an authorized user and renders inside
     /// InventoryLayout. The whole render tree is built by hand in BuildRenderTree, not from
     /// markup. All page state lives in the public properties below and is rebuilt each time a
     /// product is validated.
     /// </summary>
     [Microsoft.AspNetCore.Authorization.Authorize]
    [Microsoft.AspNetCore.Components.Layout(typeof(InventoryLayout))]
    [Route("/SplitProducts")]

    public class SplitProducts : ComponentBase
    {

        [Inject]
        public IProductOperationsService ProductOperationsService { get; set; }


        [Inject]
        public IProductsService ProductsService { get; set; }

        [Inject]
        public IUnitsOfMeasureService UOMService { get; set; }

        [Inject]
        public NavigationManager NavigationManager { get; set; }

        /// <summary>
        /// Gives the IsRTL flag passed to Error.ProcessError, so error output can match the text
        /// direction.
        /// </summary>
        [Inject]
        public LanguageHelper _languageHelper { get; set; }

        [Inject]
        public IToastService ToastService { get; set; }

        [Inject]
        public IDictionaryService Dictionary { get; set; }

        /// <summary>
        /// Error handler cascaded from an ancestor. The new() instance is used only when nothing is
        /// cascaded.
        /// </summary>
        [CascadingParameter]
        public Shared.Error Error { get; set; } = new();

        [Inject]
        public SharedAuthService sharedAuthService { get; set; }

        [Inject]
        public IUserLocationAccessService UserLocationAccessService { get; set; }

        /// <summary>
        /// Set true only after the dictionary and locations load without an exception.
        /// BuildRenderTree emits the layout, dialogs and modal only while this flag is true, so a
        /// failed init leaves just the style blocks.
        /// </summary>
        public bool dic { get; set; } = false;

        /// <summary>
        /// Looks up the translated text for an English key in PDictionary. GetValueOrDefault
        /// returns null for a missing key. The PDictionary[...] indexer used elsewhere throws
        /// KeyNotFoundException instead.
        /// </summary>
        public string TranslateTxt(string Txt)
        {
            return PDictionary.GetValueOrDefault(Txt);
        }


        /// <summary>
        /// Translation table for screen 251, loaded once in OnInitializedAsync and keyed by the
        /// English UI text.
        /// </summary>
        public Dictionary<string, string> PDictionary { get; set; } = new();
        /// <summary>
        /// Request built for the product being split. Its details list is the data source of the
        /// split grid, and its locations list drives the per-location quantity inputs.
        /// </summary>
        public ProductOperationRequestVM SplitRequestVm { get; set; } = new ProductOperationRequestVM();
        /// <summary>
        /// Condition rows shown inside the selection modal after a product is picked. Rebuilt on
        /// every call to ValidateProduct.
        /// </summary>
        public List<ConditionResult> ValidationResults { get; set; } = new List<ConditionResult>();
        /// <summary>
        /// Company-wide average cost and stock of the selected product. The zero-valued fallback
        /// makes the cost and stock conditions fail when the service returns null.
        /// </summary>
        public CompanyProductStock MainStock { get; set; } = new();
        /// <summary>
        /// Product that passed validation. While it is null, the Add Split Product button is
        /// disabled and the card lists the conditions instead of product details.
        /// </summary>
        public ProductForSearch ProductToSplit { get; set; } = null;
        /// <summary>
        /// Units of the selected product's unit category. The grid Add handler takes the default
        /// unit of each new row from this list.
        /// </summary>
        public List<UnitOfMeasureDto> Units { get; set; } = new List<UnitOfMeasureDto>();
        /// <summary>
        /// Two-way bound to the Visible attribute of the per-location quantity dialog.
        /// </summary>
        public bool SplitDialog { get; set; } = false;
        /// <summary>
        /// Two-way bound to the success dialog. Closing that dialog runs ClearFields.
        /// </summary>
        public bool SplitSuccess { get; set; } = false;

        public List<UserLocationAccessView> UserLocations { get; set; } = new List<UserLocationAccessView>();
        public UserLocationAccessView Currentlocation { get; set; } = new();
        /// <summary>
        /// True when the user has a default location. OpenProductSelectionModal refuses to open the
        /// picker without one.
        /// </summary>
        public bool UserHasLocation { get; set; }

        /// <summary>
        /// Loads translations, the user's locations and the default location before the first full
        /// render. dic is set last, so it stays false if any await throws.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {


            try
            {

                //[Language]
                PDictionary = await Dictionary.GetDictionary(251);

                UserLocations = (await UserLocationAccessService.GetUserLocations(true)).ToList();
                Currentlocation = await sharedAuthService.GetUserDefaultLocation();
                UserHasLocation = Currentlocation != null;

                dic = true;

            }
            catch (Exception ex)
            {
                // Hands the exception to the cascaded Error component. dic stays false, so the
                // page body is not rendered.
                await Error.ProcessError(ex, _languageHelper.IsRTL);

            }




        }

        /// <summary>
        /// Handler of the Choose Product To Split button. It warns and stops when the user has no
        /// default location.
        /// </summary>
        public async Task OpenProductSelectionModal()
        {
            if(!UserHasLocation)
            {
                ToastService.ShowWarning(TranslateTxt("Cannot Split Products if User has No Locations"));
                return;
            }

            // Opens the captured SelectProductsModal instance. The modal later calls back into
            // ValidateProduct with the chosen product.
            await ProductSelectionModal.OpenDialog(1);
        }

        /// <summary>
        /// Callback the selection modal invokes with the picked product. It fetches the company
        /// stock, checks five conditions and records each result in ValidationResults. Only when
        /// all pass does it load units and per-location stock, set ProductToSplit and build a fresh
        /// SplitRequestVm. On failure, ProductToSplit and SplitRequestVm keep their previous
        /// values.
        /// </summary>
        public async Task ValidateProduct(ProductForSearch SelectedProduct)
        {
            try
            {
                var ValidationPass = true;

                //get main stock and avg cost for product and check if greater than 0
                MainStock = await ProductsService.CompanyProductStock(SelectedProduct.Id) ??
                    new CompanyProductStock() { AvgCost = 0, StockQty = 0 };


                // The five checks: not disabled, ProductTypeId equal to 1, no variants, average
                // cost above 0 and stock quantity above 0. Each Condition string goes through
                // TranslateTxt, so a missing key shows as null text.
                ValidationResults = new List<ConditionResult>()
                                {
                                    new ConditionResult() { Condition = TranslateTxt("Product is Active"), Result = !SelectedProduct.Disabled },
                                    new ConditionResult() { Condition = TranslateTxt("Product is of Type Retail"), Result = SelectedProduct.ProductTypeId == 1 },
                                    new ConditionResult() { Condition = TranslateTxt("Product Has No variants"),
                                        Result = SelectedProduct.HasVariants == false},

                                    new ConditionResult() { Condition = TranslateTxt("Product's Cost is Greater than Zero"), Result = MainStock.AvgCost > 0 },
                                    new ConditionResult() { Condition = TranslateTxt("Product's Stock is Greater than Zero"), Result = MainStock.StockQty > 0 }

                                };

                // One false result is enough to fail. Nothing after this point is loaded for a
                // failing product.
                if(ValidationResults.Any(r => r.Result == false))
                {
                    ValidationPass = false;
                }
                else
                {

                    // Units are loaded before any split row can be added, because the grid Add
                    // handler needs a unit with UnitTypeId 1 from this list.
                    Units = (await UOMService.GetUnitsByCategory(SelectedProduct.UnitCategoryId)).ToList();


                    ProductToSplit = SelectedProduct;
                    // Per-location stock of the product. Each entry becomes one location row in
                    // the request.
                    StockPerLocation = (await ProductsService.GetProductStock(SelectedProduct.Id, false)).ToList();

                    // A new request replaces any earlier one. Rows added for a previous product
                    // are dropped, and the new details list starts empty.
                    SplitRequestVm = new ProductOperationRequestVM
                    {
                        ProductId = SelectedProduct.Id,
                        CompanyId = sharedAuthService.ActiveCompany.Id,

                        ProductOperationRequestDetails = new List<ProductOperationRequestDetailVM>
                        {

                        },
                        ProductOperationRequestLocations = new List<ProductOperationRequestLocationVM>()
                    };

                    // Copies each stock entry into a location row. MaxQty holds the available
                    // quantity, and Quantity is left for the user to fill in the split dialog. For
                    // example, a location with quantity 12 allows at most 12 to be split there.
                    StockPerLocation.ForEach(p =>
                    {
                        SplitRequestVm.ProductOperationRequestLocations.Add(new ProductOperationRequestLocationVM
                        {
                            LocationId = p.locationId,
                            LocationName = p.locationName,
                            MaxQty = p.quantity
                           
                        });
                    });
                }

                //then show the result dialog
                ProductSelectionModal.ValidationResultDisplay(ValidationPass);



            }
            catch (Exception ex)
            {
                await Error.ProcessError(ex, _languageHelper.IsRTL);
            }
        }

        /// <summary>
        /// Handler of the Add Split Product button. It blocks adding when the existing rows' cost
        /// shares already sum to exactly 100, for example 40 and 60. Otherwise it opens the grid's
        /// add dialog.
        /// </summary>
        public async void AddSplitProduct()
        {
            //if already split products that total 100%, return
            if (SplitRequestVm.ProductOperationRequestDetails.Sum(p => p.Cost) == 100)
            {
                // The indexer throws if this key is missing from PDictionary, unlike TranslateTxt.
                ToastService.ShowWarning(PDictionary["Cost Percentages Sum to 100 ! Cannot Add more Products."]);
                return;
            }

            // AddRecordAsync with no record opens the dialog-mode add form, which raises
            // OnActionBegin with RequestType Add.
            await SplitProductsGrid.AddRecordAsync();

        }

        /// <summary>
        /// Placeholder instance replaced by the live grid through the reference capture in
        /// RenderPageContent. Calls made before the first render reach this unrendered instance.
        /// </summary>
        public SfGrid<ProductOperationRequestDetailVM> SplitProductsGrid { get; set; } = new SfGrid<ProductOperationRequestDetailVM>();

        /// <summary>
        /// Width of the grid's edit dialog, passed to GridEditSettings.
        /// </summary>
        public DialogSettings EditDialogParams { get; set; } = new DialogSettings() { Width = "500px" };


        /// <summary>
        /// OnActionBegin handler of the split grid. On Add it presets the row's unit. On Save it
        /// validates the row and either adds it with a new Id or updates it by Id. On Cancel it
        /// clears the error texts.
        /// </summary>
        public async Task SplitProductEventHandler(ActionEventArgs<ProductOperationRequestDetailVM> args)
        {

            if (args.RequestType.Equals(Syncfusion.Blazor.Grids.Action.Add))
            {
                // First throws InvalidOperationException if no unit in Units has UnitTypeId 1, for
                // example when no product has been validated yet.
                var firstUnit = Units.First(u => u.UnitTypeId == 1); //first unit is the smallest unit or retail Unit
                args.Data.UnitOfMeasureId = firstUnit.Id;
                args.Data.UnitName = firstUnit.UnitName;
            }

            if (args.RequestType.Equals(Syncfusion.Blazor.Grids.Action.Save))
            {
                // Cancelling first keeps the edit dialog open on every early return below. Only
                // the final add or update branch sets Cancel back to false.
                args.Cancel = true;
                //validate product
                ClearErrorMessage();

                //product name is required
                if (string.IsNullOrEmpty(args.Data.ProductName))
                {
                    // Shown in red at the top of the edit template. The return keeps the dialog
                    // open.
                    RequiredFields = TranslateTxt("Product Name is Required");
                    return;
                }

                RequiredFields = string.Empty;

                //the percentage of cost must be greater than 0 and less than 100
                if (args.Data.Cost <= 0 || args.Data.Cost > 100)
                {
                    PercentageOutOfBound = TranslateTxt("Cost Percentage Must be Between 1 and 100");
                    return;
                }

                //the total percentage of cost must be equal to 100
                var CostPercentages = SplitRequestVm.ProductOperationRequestDetails.Where(p => p.Id != args.Data.Id).Sum(p => p.Cost);

                // Example: existing rows total 80 and the new row asks for 25, so 105 exceeds 100.
                // The message then suggests a value of at most 100 − 80 = 20.
                if (CostPercentages + args.Data.Cost > 100)
                {
                    PercentageOutOfBound = $"{TranslateTxt("Cost Percentages Must Sum to 100, Choose a value <= ")}{100 - CostPercentages}";
                    return;
                }

                //clear percentage error message
                PercentageOutOfBound = string.Empty;

                
                //if duplicate barcode return
                if(await BarcodeComponent.IsDuplicateBarcode())
                {
                    return;
                }

                //if Barcode is not Empty and a product with that barcode already added, return
                if (!args.Data.Barcode.IsNullOrEmpty() && SplitRequestVm.ProductOperationRequestDetails
                         .Any(p => p.Id != args.Data.Id && p.Barcode == args.Data.Barcode))
                {
                     await BarcodeComponent.OpenTooltip(TranslateTxt("a product with this Barcode is already added"));

                    return;
                }



                // Action is "Add" for a new row and anything else for an edit of an existing one.
                if (args.Action == "Add")
                {
                    args.Cancel = false; //turn off the grid's editing window temporarly

                    // New Id is one more than the largest Id in the list. An empty list gives
                    // DefaultIfEmpty 0, so the first row gets 1, and rows 1, 2 and 3 lead to 4.
                    // This keeps the hidden Id primary key unique within the request.
                    args.Data.Id = SplitRequestVm.ProductOperationRequestDetails.Select(p => p.Id).DefaultIfEmpty().Max() + 1;

                    await SplitProductsGrid.AddRecordAsync();
                    // Refresh makes the grid redraw its bound list after the add.
                    await SplitProductsGrid.Refresh();

                }
                else
                {
                    args.Cancel = false;
                    // Updates the row whose primary key equals the edited Id.
                    await SplitProductsGrid.SetRowDataAsync(args.Data.Id, args.Data);
                }
            }

            // Cancelling the dialog clears the error texts, so they do not appear the next time
            // the dialog opens.
            if (args.RequestType.Equals(Syncfusion.Blazor.Grids.Action.Cancel))
            {
                ClearErrorMessage();
            }

        }

        /// <summary>
        /// Clears both error texts shown in the edit template.
        /// </summary>
        public void ClearErrorMessage()
        {
            RequiredFields = string.Empty;
            PercentageOutOfBound = string.Empty;
        }

        /// <summary>
        /// Required-field error shown at the top of the edit dialog. Empty means no error.
        /// </summary>
        public string RequiredFields { get; set; } = string.Empty;
        /// <summary>
        /// Cost error shown next to the Percentage Of Cost label. Empty means no error.
        /// </summary>
        public string PercentageOutOfBound { get; set; } = string.Empty;

        /// <summary>
        /// Called when the cost share changes in the edit dialog. It takes the retail price of the
        /// product unit with PackUnits 1, using that unit's first retail entry, or 0 when any link
        /// is missing. It sets the row price to that share of the price. Example: retail 20 and 25%
        /// gives 20 × 0.25 = 5.
        /// </summary>
        public void PriceFromCost(double Percent, ProductOperationRequestDetailVM product)
        {

            decimal UnitRetailPrice = ProductToSplit?.ProductUnits.FirstOrDefault(u => u.PackUnits == 1)
                ?.Retails?.FirstOrDefault()?.Retail ?? 0;

            product.Price = (double)UnitRetailPrice * (Percent / 100);

            // Re-enables grid rendering and requests a render, so the edit dialog shows the new
            // price.
            SplitProductsGrid.PreventRender(false);
            StateHasChanged();

        }

        /// <summary>
        /// Placeholder replaced by the rendered SelectProductsModal through the reference capture
        /// in BuildRenderTree.
        /// </summary>
        public EldeLin.Blazor.Shared.Components.ProductComponents.SelectProductsModal ProductSelectionModal { get; set; } = new();







        /// <summary>
        /// Handler of the Start Split button. It requires at least two split rows whose cost shares
        /// sum to exactly 100 before opening the location dialog. Nothing is sent to the server
        /// here.
        /// </summary>
        public void Split()
        {

            if (SplitRequestVm.ProductOperationRequestDetails.Count() < 2)
            {
                ToastService.ShowWarning(TranslateTxt("Must Add at least 2 Split Products"));
                return;
            }

            var CostPercentages = SplitRequestVm.ProductOperationRequestDetails.Sum(p => p.Cost);

            if (CostPercentages != 100)
            {
                // Example: rows of 30 and 50 sum to 80, so the warning suggests 100 − 80 = 20. A
                // sum above 100 yields a negative number.
                ToastService.ShowWarning(TranslateTxt("Cost Percentages Must Sum to 100, Choose a value <= ") + (100 - CostPercentages));
                return;
            }

            //if all ok, open stock per location dialog
            SplitDialog = true;

        }


        /// <summary>
        /// Save handler of the location dialog. It checks the location quantities and sends
        /// SplitRequestVm to SplitProduct. The returned CreatedAdjustment selects which success
        /// content is shown.
        /// </summary>
        public async Task CompleteSplit()
        {
            try
            {

                //check if quantity split for at least one location and show error message
                var NoZeroStock = SplitRequestVm.ProductOperationRequestLocations.Where(s => s.Quantity == 0).Count();
                // When every location is still 0, nothing would be moved. This also triggers when
                // the request has no location rows, since 0 equals 0.
                if (NoZeroStock == SplitRequestVm.ProductOperationRequestLocations.Count())
                {
                    ToastService.ShowWarning(TranslateTxt("Stock To Split must ber greater than Zero for at least one location"));
                    return;
                }

                //check that split qty is not > than max qty
                var StockQtyExceeds = SplitRequestVm.ProductOperationRequestLocations.Any(s => s.Quantity > s.MaxQty);
                if (StockQtyExceeds)
                {
                    ToastService.ShowWarning(TranslateTxt("Stock To Split must not exceed the Available Stock"));
                    return;
                }

                // Any exception from the service lands in the catch below. The split dialog then
                // stays open and SplitSuccess stays false.
                CreatedAdj = await ProductOperationsService.SplitProduct(SplitRequestVm);

                // Closing the split dialog and opening the success dialog happen only after the
                // service call returns.
                SplitDialog = false;
                SplitSuccess = true;
            }
            catch (Exception ex)
            {
                // Shows the exception message as a warning toast, not through the Error component
                // used elsewhere.
                ToastService.ShowWarning(ex.Message);
            }


        }

        /// <summary>
        /// Result of the last split. RenderSuccessContent and both navigation methods read it.
        /// </summary>
        public CreatedAdjustment CreatedAdj { get; set; } = new();

        /// <summary>
        /// Runs when the success dialog closes or New Split is clicked. It resets the request,
        /// stock, units and result, then refreshes the grid and clears ProductToSplit. This
        /// disables Add and brings back the conditions card. StockPerLocation and ValidationResults
        /// stay until the next validation overwrites them.
        /// </summary>
        public async Task ClearFields()
        {
            CreatedAdj = new();
            SplitRequestVm = new();
            MainStock = new();
            Units = new();

            await SplitProductsGrid.Refresh();

            ProductToSplit = null;

            // Setting this false also hides the success dialog through its two-way Visible
            // binding.
            SplitSuccess = false;
        }

        public void NavigateToDetails()
        {
            // Opens the product page for the ProductId returned with the split result.
            NavigationManager.NavigateTo("/Products/" + CreatedAdj.ProductId);
        }

        public void NavigateToRequest()
        {
            // Opens the request page for the RequestId returned when the split became a pending
            // request.
            NavigationManager.NavigateTo("/ProductOperationRequestDetail/" + CreatedAdj.RequestId);
        }

        /// <summary>
        /// Per-location stock of the selected product, copied into the request's location rows by
        /// ValidateProduct.
        /// </summary>
        public List<ProductStockDto> StockPerLocation { get; set; } = new List<ProductStockDto>();

        /// <summary>
        /// Placeholder replaced by the barcode input inside the edit dialog through its reference
        /// capture. The Save handler calls this captured instance.
        /// </summary>
        public BarcodeValidationComponent BarcodeComponent { get; set; } = new();

        /// <summary>
        /// Builds the page body, the two dialogs, the product selection modal and the screen help
        /// component only once init has finished. Each dialog's Visible is paired with a
        /// VisibleChanged callback, so closing it from its own UI writes back to SplitDialog or
        /// SplitSuccess. The style blocks are emitted on every render.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (dic)
            {
                builder.OpenComponent<ProductPagesLayout>(0);
                // Indexer lookup. A missing "Split Products" key throws during render.
                builder.AddAttribute(1, "PageTitle", PDictionary["Split Products"]);
                builder.AddAttribute(2, "ChildContent", (RenderFragment)RenderPageContent);
                builder.CloseComponent();

                builder.OpenComponent<Syncfusion.Blazor.Popups.SfDialog>(3);
                builder.AddAttribute(4, "IsModal", true);
                builder.AddAttribute(5, "ShowCloseIcon", true);
                builder.AddAttribute(6, "CloseOnEscape", true);
                builder.AddAttribute(7, "AllowDragging", true);
                builder.AddAttribute(8, "EnableResize", true);
                builder.AddAttribute(9, "Width", "1000");
                builder.AddAttribute(10, "Visible", SplitDialog);
                builder.AddAttribute(11, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => SplitDialog = value));
                builder.AddAttribute(12, "ChildContent", (RenderFragment)RenderSplitDialog);
                builder.CloseComponent();

                builder.OpenComponent<Syncfusion.Blazor.Popups.SfDialog>(13);
                builder.AddAttribute(14, "ID", "SuccessDialog");
                builder.AddAttribute(15, "IsModal", true);
                builder.AddAttribute(16, "ShowCloseIcon", true);
                builder.AddAttribute(17, "CloseOnEscape", true);
                builder.AddAttribute(18, "AllowDragging", true);
                builder.AddAttribute(19, "Width", "400");
                builder.AddAttribute(20, "Visible", SplitSuccess);
                builder.AddAttribute(21, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => SplitSuccess = value));
                builder.AddAttribute(22, "ChildContent", (RenderFragment)RenderSuccessDialog);
                builder.CloseComponent();

                builder.OpenComponent<EldeLin.Blazor.Shared.Components.ProductComponents.SelectProductsModal>(23);
                // Links the modal's product choice to ValidateProduct, and the capture below keeps
                // the live instance that OpenProductSelectionModal and ValidateProduct call.
                builder.AddAttribute(24, "ValidateProduct", EventCallback.Factory.Create<ProductForSearch>(this, ValidateProduct));
                builder.AddAttribute(25, "ChildContent", (RenderFragment)RenderValidationResults);
                builder.AddComponentReferenceCapture(26, value => ProductSelectionModal = (EldeLin.Blazor.Shared.Components.ProductComponents.SelectProductsModal)value);
                builder.CloseComponent();

                // Screen help component bound to the same screen id, 251, used to load the
                // dictionary.
                builder.OpenComponent<ScreenExplantionComp>(27);
                builder.AddAttribute(28, "Screenid", 251);
                builder.AddAttribute(29, "Customid", (int?)222);
                builder.CloseComponent();
            }

            // Later style blocks have media queries, so their .master-grid rules override the base
            // rule at narrower widths.
            builder.AddMarkupContent(30, PageStyles);
            builder.AddMarkupContent(31, SmallScreenStyles);
            builder.AddMarkupContent(32, MediumScreenStyles);
        }

        /// <summary>
        /// Renders text as a bold h3. It is used as toolbar and fieldset title templates.
        /// </summary>
        private static RenderFragment BoldTitle(string text) => builder =>
        {
            builder.OpenElement(0, "h3");
            builder.OpenElement(1, "b");
            builder.AddContent(2, text);
            builder.CloseElement();
            builder.CloseElement();
        };

        /// <summary>
        /// Wraps a plain string as a RenderFragment for ChildContent and NameTemplate attributes.
        /// </summary>
        private static RenderFragment Text(string text) => builder => builder.AddContent(0, text);

        /// <summary>
        /// Main page body: a top row with the choose and start buttons, the product card, a toolbar
        /// with the add button, and the editable split grid.
        /// </summary>
        private void RenderPageContent(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "row");
            builder.AddAttribute(2, "style", "margin: 1rem;");
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "col-sm FlexStart");
            builder.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(5);
            builder.AddAttribute(6, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OpenProductSelectionModal));
            builder.AddAttribute(7, "ChildContent", Text(TranslateTxt("Choose Product To Split")));
            builder.CloseComponent();
            builder.CloseElement();
            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "col-sm FlexEnd");
            builder.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(10);
            builder.AddAttribute(11, "CssClass", "SplitButton");
            builder.AddAttribute(12, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Split));
            builder.AddAttribute(13, "IsPrimary", true);
            builder.AddAttribute(14, "ChildContent", Text(TranslateTxt("Start Split")));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenComponent<Syncfusion.Blazor.Cards.SfCard>(15);
            builder.AddAttribute(16, "CssClass", "card-style");
            builder.AddAttribute(17, "ChildContent", (RenderFragment)(card =>
            {
                card.OpenComponent<Syncfusion.Blazor.Cards.CardContent>(0);
                card.AddAttribute(1, "ChildContent", (RenderFragment)RenderProductCard);
                card.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenComponent<Syncfusion.Blazor.Navigations.SfToolbar>(18);
            builder.AddAttribute(19, "ChildContent", (RenderFragment)(toolbar =>
            {
                toolbar.OpenComponent<Syncfusion.Blazor.Navigations.ToolbarItems>(0);
                toolbar.AddAttribute(1, "ChildContent", (RenderFragment)RenderSplitToolbarItems);
                toolbar.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenComponent<SfGrid<ProductOperationRequestDetailVM>>(20);
            builder.AddAttribute(21, "ID", "SplitList");
            // The grid is bound to the same details list that AddSplitProduct, the Save handler
            // and Split sum over. Replacing SplitRequestVm binds a new list on the next render.
            builder.AddAttribute(22, "DataSource", SplitRequestVm.ProductOperationRequestDetails);
            builder.AddAttribute(23, "AllowResizing", true);
            builder.AddAttribute(24, "ChildContent", (RenderFragment)RenderSplitProductsGridContent);
            builder.AddComponentReferenceCapture(25, value => SplitProductsGrid = (SfGrid<ProductOperationRequestDetailVM>)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Shows the split conditions while no product is selected, and the selected product's
        /// details card afterwards.
        /// </summary>
        private void RenderProductCard(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "row");
            if (ProductToSplit == null)
            {
                builder.OpenElement(2, "div");
                builder.AddAttribute(3, "class", "col-sm-12 FlexCenter grey-border");
                builder.OpenElement(4, "div");
                builder.AddAttribute(5, "class", "Child");
                builder.OpenElement(6, "h4");
                builder.OpenElement(7, "b");
                builder.AddAttribute(8, "style", "color:darkgray;");
                builder.AddContent(9, TranslateTxt("To Split a Product, it must meet the following Conditions"));
                builder.CloseElement();
                builder.CloseElement();
                builder.OpenElement(10, "div");
                builder.AddAttribute(11, "class", "Child");
                builder.AddAttribute(12, "style", "border: 1px solid darkgray; border-radius: 1rem;");
                builder.OpenComponent<ConditionMeetComp>(13);
                // These labels use the indexer, so each key must exist in PDictionary. The
                // retail-type label goes through TranslateTxt instead.
                builder.AddAttribute(14, "Condition", PDictionary["Product is Active"]);
                builder.CloseComponent();
                builder.OpenComponent<ConditionMeetComp>(15);
                builder.AddAttribute(16, "Condition", PDictionary["Product Has No variants"]);
                builder.CloseComponent();
                builder.OpenComponent<ConditionMeetComp>(17);
                builder.AddAttribute(18, "Condition", TranslateTxt("Product is of Type Retail"));
                builder.CloseComponent();
                builder.OpenComponent<ConditionMeetComp>(19);
                builder.AddAttribute(20, "Condition", PDictionary["Product's Cost is Greater than Zero"]);
                builder.CloseComponent();
                builder.OpenComponent<ConditionMeetComp>(21);
                builder.AddAttribute(22, "Condition", PDictionary["Product's Stock is Greater than Zero"]);
                builder.CloseComponent();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }
            else
            {
                builder.OpenElement(23, "div");
                builder.AddAttribute(24, "class", "col-sm-12");
                builder.OpenComponent<ProductDetailsCard>(25);
                builder.AddAttribute(26, "product", ProductToSplit);
                builder.CloseComponent();
                builder.CloseElement();
            }
            builder.CloseElement();
        }

        /// <summary>
        /// Left item: Add Split Product, disabled while ProductToSplit is null, with a title hint
        /// explaining why. Right item: the list title.
        /// </summary>
        private void RenderSplitToolbarItems(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Syncfusion.Blazor.Navigations.ToolbarItem>(0);
            builder.AddAttribute(1, "Align", Syncfusion.Blazor.Navigations.ItemAlign.Left);
            builder.AddAttribute(2, "Template", (RenderFragment)(item =>
            {
                var htmlAttributes = new Dictionary<string, object> { { "title", TranslateTxt("Must Choose a Product to Split") } };
                item.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(0);
                item.AddAttribute(1, "HtmlAttributes", htmlAttributes);
                item.AddAttribute(2, "Disabled", ProductToSplit == null);
                item.AddAttribute(3, "IsPrimary", true);
                item.AddAttribute(4, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, AddSplitProduct));
                item.AddAttribute(5, "ChildContent", (RenderFragment)(content =>
                {
                    content.AddMarkupContent(0, "<i class=\"e-add e-icons e-btn-icon e-icon-left\"></i>");
                    content.OpenElement(1, "span");
                    content.AddContent(2, TranslateTxt("Add Split Product"));
                    content.CloseElement();
                }));
                item.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenComponent<Syncfusion.Blazor.Navigations.ToolbarItem>(3);
            builder.AddAttribute(4, "Align", Syncfusion.Blazor.Navigations.ItemAlign.Right);
            builder.AddAttribute(5, "Template", BoldTitle(TranslateTxt("Split Products List")));
            builder.CloseComponent();
        }

        /// <summary>
        /// Wires the grid's OnActionBegin to SplitProductEventHandler and enables dialog editing
        /// with the custom template. It also defines the hidden key column, the row template column
        /// and the edit and delete command buttons.
        /// </summary>
        private void RenderSplitProductsGridContent(RenderTreeBuilder builder)
        {
            builder.OpenComponent<GridEvents<ProductOperationRequestDetailVM>>(0);
            builder.AddAttribute(1, "OnActionBegin", EventCallback.Factory.Create<ActionEventArgs<ProductOperationRequestDetailVM>>(this, SplitProductEventHandler));
            // Delete commands are not handled in SplitProductEventHandler, so the grid removes
            // rows by its own handling.
            builder.CloseComponent();

            builder.OpenComponent<GridEditSettings>(2);
            builder.AddAttribute(3, "AllowAdding", true);
            builder.AddAttribute(4, "AllowEditing", true);
            builder.AddAttribute(5, "AllowDeleting", true);
            builder.AddAttribute(6, "Mode", EditMode.Dialog);
            builder.AddAttribute(7, "Dialog", EditDialogParams);
            builder.AddAttribute(8, "Template", (RenderFragment<object>)RenderEditTemplate);
            builder.CloseComponent();

            builder.OpenComponent<GridColumns>(9);
            builder.AddAttribute(10, "ChildContent", (RenderFragment)(columns =>
            {
                columns.OpenComponent<GridColumn>(0);
                // Id is the hidden primary key that SetRowDataAsync and the sum exclusions match
                // on.
                columns.AddAttribute(1, "IsPrimaryKey", true);
                columns.AddAttribute(2, "Field", "Id");
                columns.AddAttribute(3, "Visible", false);
                columns.CloseComponent();

                columns.OpenComponent<GridColumn>(4);
                columns.AddAttribute(5, "Width", "80%");
                columns.AddAttribute(6, "Template", (RenderFragment<object>)RenderSplitProductRow);
                columns.CloseComponent();

                columns.OpenComponent<GridColumn>(7);
                columns.AddAttribute(8, "ChildContent", (RenderFragment)(column =>
                {
                    column.OpenComponent<GridCommandColumns>(0);
                    column.AddAttribute(1, "ChildContent", (RenderFragment)(commands =>
                    {
                        commands.OpenComponent<GridCommandColumn>(0);
                        commands.AddAttribute(1, "Type", CommandButtonType.Edit);
                        commands.AddAttribute(2, "ButtonOption", new CommandButtonOptions { IconCss = "e-icons e-edit colorBlue", CssClass = "e-flat" });
                        commands.CloseComponent();
                        commands.OpenComponent<GridCommandColumn>(3);
                        commands.AddAttribute(4, "Type", CommandButtonType.Delete);
                        commands.AddAttribute(5, "ButtonOption", new CommandButtonOptions { IconCss = "e-icons e-delete colorRed", CssClass = "e-flat" });
                        commands.CloseComponent();
                    }));
                    column.CloseComponent();
                }));
                columns.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Edit dialog body for one split row. Inputs write straight into the row object the grid
        /// passes as context. A fresh empty row is used when the context is not a detail row.
        /// </summary>
        private RenderFragment RenderEditTemplate(object context) => builder =>
        {
            var splitProduct = context as ProductOperationRequestDetailVM ?? new ProductOperationRequestDetailVM();

            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "style", "text-align: center;");
            builder.OpenElement(2, "span");
            builder.OpenElement(3, "b");
            builder.AddAttribute(4, "style", "color:red;");
            // Shows the RequiredFields error set by the Save handler.
            builder.AddContent(5, RequiredFields);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenComponent<GridItem>(6);
            builder.AddAttribute(7, "NameTemplate", (RenderFragment)(name =>
            {
                name.OpenElement(0, "h3");
                name.AddContent(1, PDictionary["Product Name"]);
                name.AddMarkupContent(2, "<label style=\"color:red;\"><h2> * </h2></label>");
                name.CloseElement();
            }));
            builder.AddAttribute(8, "ChildContent", (RenderFragment)(input =>
            {
                input.OpenComponent<Syncfusion.Blazor.Inputs.SfTextBox>(0);
                input.AddAttribute(1, "Enabled", true);
                input.AddAttribute(2, "Placeholder", PDictionary["Product Name"]);
                input.AddAttribute(3, "Value", splitProduct.ProductName);
                input.AddAttribute(4, "ValueChanged", EventCallback.Factory.Create<string>(this, value => splitProduct.ProductName = value));
                input.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenComponent<GridItem>(9);
            builder.AddAttribute(10, "NameTemplate", (RenderFragment)(name =>
            {
                name.OpenElement(0, "h3");
                name.AddContent(1, PDictionary["Percentage Of Cost"]);
                name.AddMarkupContent(2, "<label style=\"color:red;\"><h2> * </h2></label>");
                name.OpenElement(3, "label");
                name.OpenElement(4, "b");
                name.AddAttribute(5, "style", "color:red;");
                // Shows the PercentageOutOfBound error set by the Save handler.
                name.AddContent(6, PercentageOutOfBound);
                name.CloseElement();
                name.CloseElement();
                name.CloseElement();
            }));
            builder.AddAttribute(11, "ChildContent", (RenderFragment)(input =>
            {
                input.OpenComponent<Syncfusion.Blazor.Inputs.SfNumericTextBox<double>>(0);
                input.AddAttribute(1, "Enabled", true);
                // n3 shows the share with three decimals, so fractional percentages can be
                // entered.
                input.AddAttribute(2, "Format", "n3");
                input.AddAttribute(3, "Placeholder", PDictionary["Percentage Of Cost"]);
                // Recomputes the retail price from the new share. It relies on ValueChanged having
                // already stored the value in splitProduct.Cost.
                input.AddAttribute(4, "OnChange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, () => PriceFromCost(splitProduct.Cost, splitProduct)));
                input.AddAttribute(5, "Value", splitProduct.Cost);
                input.AddAttribute(6, "ValueChanged", EventCallback.Factory.Create<double>(this, value => splitProduct.Cost = value));
                input.AddAttribute(7, "ValueExpression", (Expression<Func<double>>)(() => splitProduct.Cost));
                input.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "class", "row");
            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "class", "col-sm-6");
            builder.OpenComponent<GridItem>(16);
            builder.AddAttribute(17, "NameTemplate", (RenderFragment)(name =>
            {
                name.OpenElement(0, "h3");
                name.AddContent(1, PDictionary["Unit Of Measure"]);
                name.CloseElement();
            }));
            builder.AddAttribute(18, "ChildContent", (RenderFragment)(input =>
            {
                input.OpenComponent<Syncfusion.Blazor.Inputs.SfTextBox>(0);
                // The unit shown here is the one set by the Add handler and cannot be edited.
                input.AddAttribute(1, "Value", splitProduct.UnitName);
                input.AddAttribute(2, "Enabled", false);
                input.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.OpenElement(19, "div");
            builder.AddAttribute(20, "class", "col-sm-6");
            builder.OpenComponent<GridItem>(21);
            builder.AddAttribute(22, "NameTemplate", (RenderFragment)(name =>
            {
                name.OpenElement(0, "h3");
                name.AddContent(1, TranslateTxt("Retail Price"));
                name.CloseElement();
            }));
            builder.AddAttribute(23, "ChildContent", (RenderFragment)(input =>
            {
                input.OpenElement(0, "div");
                input.AddAttribute(1, "style", "width:100%");
                input.OpenComponent<Syncfusion.Blazor.Inputs.SfNumericTextBox<double>>(2);
                // The price is prefilled by PriceFromCost but stays editable.
                input.AddAttribute(3, "Value", splitProduct.Price);
                input.AddAttribute(4, "ValueChanged", EventCallback.Factory.Create<double>(this, value => splitProduct.Price = value));
                input.AddAttribute(5, "ValueExpression", (Expression<Func<double>>)(() => splitProduct.Price));
                input.CloseComponent();
                input.CloseElement();
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenComponent<GridItem>(24);
            builder.AddAttribute(25, "NameTemplate", (RenderFragment)(name =>
            {
                name.OpenElement(0, "h3");
                name.AddContent(1, TranslateTxt("Barcode"));
                name.CloseElement();
            }));
            builder.AddAttribute(26, "ChildContent", (RenderFragment)(input =>
            {
                input.OpenComponent<BarcodeValidationComponent>(0);
                input.AddAttribute(1, "Barcode", splitProduct.Barcode);
                input.AddAttribute(2, "BarcodeChanged", EventCallback.Factory.Create<string>(this, value => splitProduct.Barcode = value));
                // Captures the barcode input so the Save handler can run its duplicate check and
                // show its tooltip.
                input.AddComponentReferenceCapture(3, value => BarcodeComponent = (BarcodeValidationComponent)value);
                input.CloseComponent();
            }));
            builder.CloseComponent();
        };

        /// <summary>
        /// Read-only row template of the split grid showing name, cost share with a % sign, and
        /// unit in the master-grid layout.
        /// </summary>
        private RenderFragment RenderSplitProductRow(object context) => builder =>
        {
            var product = context as ProductOperationRequestDetailVM ?? new ProductOperationRequestDetailVM();

            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "master-grid");

            builder.OpenComponent<GridItem>(2);
            builder.AddAttribute(3, "Name", PDictionary["Product Name"]);
            builder.AddAttribute(4, "ChildContent", (RenderFragment)(value =>
            {
                value.OpenElement(0, "b");
                value.AddAttribute(1, "class", "custom-text");
                value.AddContent(2, product.ProductName);
                value.CloseElement();
            }));
            builder.CloseComponent();

            builder.OpenComponent<GridItem>(5);
            builder.AddAttribute(6, "Name", PDictionary["Percentage Of Cost"]);
            builder.AddAttribute(7, "ChildContent", (RenderFragment)(value =>
            {
                value.OpenElement(0, "b");
                value.AddAttribute(1, "class", "custom-text");
                value.AddContent(2, product.Cost);
                value.AddContent(3, " %");
                value.CloseElement();
            }));
            builder.CloseComponent();

            builder.OpenComponent<GridItem>(8);
            builder.AddAttribute(9, "Name", PDictionary["Unit Of Measure"]);
            builder.AddAttribute(10, "ChildContent", (RenderFragment)(value =>
            {
                value.OpenElement(0, "b");
                value.AddAttribute(1, "class", "custom-text");
                value.AddContent(2, product.UnitName);
                value.CloseElement();
            }));
            builder.CloseComponent();

            builder.CloseElement();
        };

        /// <summary>
        /// Body of the location dialog: a summary card and location inputs, plus a footer with the
        /// save button.
        /// </summary>
        private void RenderSplitDialog(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Syncfusion.Blazor.Popups.DialogTemplates>(0);
            builder.AddAttribute(1, "Content", (RenderFragment)RenderSplitDialogContent);
            builder.AddAttribute(2, "FooterTemplate", (RenderFragment)RenderSplitDialogFooter);
            builder.CloseComponent();
        }

        /// <summary>
        /// Summary card above a titled fieldset listing the stock locations.
        /// </summary>
        private void RenderSplitDialogContent(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Syncfusion.Blazor.Cards.SfCard>(0);
            builder.AddAttribute(1, "CssClass", "card-style");
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(card =>
            {
                card.OpenComponent<Syncfusion.Blazor.Cards.CardContent>(0);
                card.AddAttribute(1, "ChildContent", (RenderFragment)RenderSplitSummary);
                card.CloseComponent();
            }));
            builder.CloseComponent();

            builder.AddMarkupContent(3, "<br>");

            builder.OpenComponent<MdFieldSet>(4);
            builder.AddAttribute(5, "TitleTemplate", BoldTitle(TranslateTxt("Locations For Stock Adjustment")));
            builder.AddAttribute(6, "ChildContent", (RenderFragment)RenderSplitLocations);
            builder.CloseComponent();
        }

        /// <summary>
        /// Shows the product's details row and a read-only grid of the split rows with their cost
        /// shares, for a final check before saving.
        /// </summary>
        private void RenderSplitSummary(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "row ");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "col-sm-12");
            builder.OpenComponent<ProductDetailsGridRow>(4);
            builder.AddAttribute(5, "PDictionary", PDictionary);
            builder.AddAttribute(6, "Product", ProductToSplit);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenComponent<SfGrid<ProductOperationRequestDetailVM>>(7);
            builder.AddAttribute(8, "DataSource", SplitRequestVm.ProductOperationRequestDetails);
            builder.AddAttribute(9, "ChildContent", (RenderFragment)(grid =>
            {
                grid.OpenComponent<Syncfusion.Blazor.Navigations.SfToolbar>(0);
                grid.AddAttribute(1, "ChildContent", (RenderFragment)(toolbar =>
                {
                    toolbar.OpenComponent<Syncfusion.Blazor.Navigations.ToolbarItems>(0);
                    toolbar.AddAttribute(1, "ChildContent", (RenderFragment)(items =>
                    {
                        items.OpenComponent<Syncfusion.Blazor.Navigations.ToolbarItem>(0);
                        items.AddAttribute(1, "Align", Syncfusion.Blazor.Navigations.ItemAlign.Left);
                        items.AddAttribute(2, "Template", BoldTitle(TranslateTxt("Split Products List")));
                        items.CloseComponent();
                    }));
                    toolbar.CloseComponent();
                }));
                grid.CloseComponent();

                grid.OpenComponent<GridEditSettings>(2);
                // Editing is turned off because rows are changed only in the main grid.
                grid.AddAttribute(3, "AllowAdding", false);
                grid.AddAttribute(4, "AllowEditing", false);
                grid.AddAttribute(5, "AllowDeleting", false);
                grid.CloseComponent();

                grid.OpenComponent<GridColumns>(6);
                grid.AddAttribute(7, "ChildContent", (RenderFragment)(columns =>
                {
                    columns.OpenComponent<GridColumn>(0);
                    columns.AddAttribute(1, "IsPrimaryKey", true);
                    columns.AddAttribute(2, "Field", "Id");
                    columns.AddAttribute(3, "Visible", false);
                    columns.CloseComponent();
                    columns.OpenComponent<GridColumn>(4);
                    columns.AddAttribute(5, "HeaderText", PDictionary["Product Name"]);
                    columns.AddAttribute(6, "Field", "ProductName");
                    columns.CloseComponent();
                    columns.OpenComponent<GridColumn>(7);
                    columns.AddAttribute(8, "HeaderText", PDictionary["Percentage Of Cost"]);
                    columns.AddAttribute(9, "Field", "Cost");
                    columns.CloseComponent();
                }));
                grid.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// One row per request location with its name, available stock and an input for the
        /// quantity to split. The input writes straight into the location row that CompleteSplit
        /// checks.
        /// </summary>
        private void RenderSplitLocations(RenderTreeBuilder builder)
        {
            foreach (var location in SplitRequestVm.ProductOperationRequestLocations)
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "row grey-border-bottom");

                builder.OpenElement(2, "div");
                builder.AddAttribute(3, "class", "col-sm-4");
                builder.OpenComponent<GridItem>(4);
                builder.AddAttribute(5, "NameTemplate", Text(TranslateTxt("Location")));
                builder.AddAttribute(6, "ChildContent", Text(location.LocationName));
                builder.CloseComponent();
                builder.CloseElement();

                builder.OpenElement(7, "div");
                builder.AddAttribute(8, "class", "col-sm-4");
                builder.OpenComponent<GridItem>(9);
                builder.AddAttribute(10, "NameTemplate", Text(TranslateTxt("Available Stock")));
                builder.AddAttribute(11, "ChildContent", (RenderFragment)(value => value.AddContent(0, location.MaxQty)));
                builder.CloseComponent();
                builder.CloseElement();

                builder.OpenElement(12, "div");
                builder.AddAttribute(13, "class", "col-sm-4");
                builder.OpenComponent<GridItem>(14);
                builder.AddAttribute(15, "NameTemplate", Text(TranslateTxt("Stock To Split")));
                builder.AddAttribute(16, "ChildContent", (RenderFragment)(value =>
                {
                    // Locations with no available stock get a message instead of an input, so
                    // their Quantity keeps the value it was created with.
                    if (location.MaxQty > 0)
                    {
                        value.OpenComponent<Syncfusion.Blazor.Inputs.SfNumericTextBox<double>>(0);
                        value.AddAttribute(1, "Placeholder", PDictionary["Stock To Split"]);
                        value.AddAttribute(2, "Value", location.Quantity);
                        value.AddAttribute(3, "ValueChanged", EventCallback.Factory.Create<double>(this, quantity => location.Quantity = quantity));
                        value.AddAttribute(4, "ValueExpression", (Expression<Func<double>>)(() => location.Quantity));
                        value.CloseComponent();
                    }
                    else
                    {
                        value.OpenElement(5, "b");
                        value.AddAttribute(6, "class", "DisableMessage");
                        value.AddContent(7, TranslateTxt("No Stock To Split"));
                        value.CloseElement();
                    }
                }));
                builder.CloseComponent();
                builder.CloseElement();

                builder.CloseElement();
            }
        }

        /// <summary>
        /// Footer save button. MdButton shows a full-screen loading state while CompleteSplit runs.
        /// </summary>
        private void RenderSplitDialogFooter(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "row");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "col-sm-12 FlexEnd");
            builder.OpenComponent<MdButton>(4);
            builder.AddAttribute(5, "LoadingType", MdButton.LoadingTypes.FullScreen);
            builder.AddAttribute(6, "OnClick", EventCallback.Factory.Create(this, CompleteSplit));
            builder.AddAttribute(7, "ChildContent", Text(TranslateTxt("SAVE")));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Closing the success dialog runs ClearFields, so every way of leaving it resets the page
        /// for a new split.
        /// </summary>
        private void RenderSuccessDialog(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Syncfusion.Blazor.Popups.DialogEvents>(0);
            builder.AddAttribute(1, "OnClose", EventCallback.Factory.Create<Syncfusion.Blazor.Popups.BeforeCloseEventArgs>(this, ClearFields));
            builder.CloseComponent();

            builder.OpenComponent<Syncfusion.Blazor.Popups.DialogTemplates>(2);
            builder.AddAttribute(3, "Content", (RenderFragment)RenderSuccessContent);
            builder.CloseComponent();
        }

        /// <summary>
        /// Chooses between two outcomes from CreatedAdj. A reference number together with a
        /// RequestId means a pending request was created, and the request link is shown. Otherwise
        /// a completed split is shown with New Split and product details buttons.
        /// </summary>
        private void RenderSuccessContent(RenderTreeBuilder builder)
        {
            if (!string.IsNullOrEmpty(CreatedAdj.ReferenceNumber) && CreatedAdj.RequestId.HasValue)
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "row");

                builder.OpenElement(2, "div");
                builder.AddAttribute(3, "class", "col-sm-12 FlexCenter flex-wrap");
                builder.OpenElement(4, "h3");
                builder.OpenElement(5, "b");
                builder.AddContent(6, TranslateTxt("Total Cost Exceeds the Minimum for direct Split operation"));
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();

                builder.OpenElement(7, "div");
                builder.AddAttribute(8, "class", "col-sm-12 FlexCenter flex-wrap");
                builder.OpenElement(9, "b");
                builder.AddContent(10, TranslateTxt("a split request has been created at"));
                builder.CloseElement();
                builder.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(11);
                builder.AddAttribute(12, "CssClass", "e-link");
                builder.AddAttribute(13, "IsPrimary", true);
                builder.AddAttribute(14, "Content", CreatedAdj.ReferenceNumber);
                builder.AddAttribute(15, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, NavigateToRequest));
                builder.CloseComponent();
                builder.CloseElement();

                builder.OpenElement(16, "div");
                builder.AddAttribute(17, "class", "col-sm-12 FlexCenter flex-wrap");
                builder.OpenElement(18, "b");
                builder.AddContent(19, TranslateTxt("The Split Operation will be completed once the request is approved"));
                builder.CloseElement();
                builder.CloseElement();

                builder.CloseElement();
                // Returning here keeps the success content below from also rendering.
                return;
            }

            builder.OpenElement(20, "div");
            builder.AddAttribute(21, "class", "row");
            builder.OpenElement(22, "div");
            builder.AddAttribute(23, "class", "col-sm-12 FlexCenter");
            builder.OpenElement(24, "h1");
            builder.OpenElement(25, "b");
            builder.AddAttribute(26, "style", "color:green");
            builder.AddContent(27, TranslateTxt("Split Successful"));
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.AddMarkupContent(28, "<br>");

            builder.OpenElement(29, "div");
            builder.AddAttribute(30, "class", "row");
            builder.OpenElement(31, "div");
            builder.AddAttribute(32, "class", "col-sm-12");
            builder.AddAttribute(33, "style", "padding:0.5rem;");
            builder.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(34);
            builder.AddAttribute(35, "CssClass", "e-custom");
            builder.AddAttribute(36, "IsPrimary", true);
            builder.AddAttribute(37, "Content", TranslateTxt("New Split"));
            builder.AddAttribute(38, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ClearFields));
            builder.CloseComponent();
            builder.CloseElement();
            builder.OpenElement(39, "div");
            builder.AddAttribute(40, "class", "col-sm-12");
            builder.AddAttribute(41, "style", "padding:0.5rem;");
            builder.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(42);
            builder.AddAttribute(43, "CssClass", "e-custom");
            builder.AddAttribute(44, "Content", TranslateTxt("Go To Product Details Page"));
            builder.AddAttribute(45, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, NavigateToDetails));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Child content of the selection modal. Each validation condition is shown with its pass
        /// or fail state. An empty list renders only the wrapper divs.
        /// </summary>
        private void RenderValidationResults(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "row");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "col-sm");
            foreach (var result in ValidationResults)
            {
                builder.OpenComponent<ConditionMeetComp>(4);
                builder.AddAttribute(5, "Condition", result.Condition);
                builder.AddAttribute(6, "ConditionMeet", (bool?)result.Result);
                builder.CloseComponent();
            }
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Base styles. The first rule hides the column headers of the grid with ID SplitList,
        /// because each row template already labels its fields. .master-grid lays a row out in up
        /// to four columns, each at most 300px wide.
        /// </summary>
        private const string PageStyles = @"<style>
    #SplitList.e-grid .e-gridheader .e-columnheader {
        display: none;
    }

    .grey-border{
        border: 1px solid #adb5bd;
        border-radius: 4px;
    }

    .grey-border-bottom{
        border-bottom: 1px solid #adb5bd
    }

    .FlexEnd {
        display: flex;
        justify-content: flex-end;
    }

    .FlexStart {
        display: flex;
        justify-content: flex-start;
    }

    .FlexCenter {
        display: flex;
        justify-content: center;
        align-items: center;
        text-align: center;
    }

    .container {
        display: flex;
        flex-direction: row;
    }

    .card-style {
        background-color: inherit;
        border: none;
    }

    .e-card:hover {
        background-color: inherit;
        border-color: #adb5bd;
    }

    .SplitButton {
        padding: 0px 20px 0px 20px;
    }

    .e-custom {
        width: 100%;
    }

    #SuccessDialog .e-dlg-header-content {
        background-color: #EDFCD6;
    }

    #SuccessDialog .e-dlg-content {
        background-color: #EDFCD6;
    }

    #SuccessDialog .e-footer-content {
        background-color: #EDFCD6;
    }

    .master-grid {
        white-space: nowrap;
        display: grid;
        grid-template-columns: repeat(4,minmax(min-content,300px));
        justify-content: space-between;
        gap: 0 1rem;
    }

    .custom-text {
        padding: 0 1rem 0 1rem;
        font-size: 1.7rem;
        color: blue
    }

    .DisableMessage {
        border: 1px solid red;
        padding: 1rem;
        text-align: center;
        color: red;
        background-color: #FBEEEA;
    }
</style>";

        /// <summary>
        /// At widths up to 800px, each split row stacks its fields in a single column.
        /// </summary>
        private const string SmallScreenStyles = @"<style media=""only screen and (max-width: 800px)"">
    .master-grid {
        grid-template-columns: repeat(1,1fr);
    }
</style>";

        /// <summary>
        /// Between 801px and 1300px, the row uses two columns of up to 350px each.
        /// </summary>
        private const string MediumScreenStyles = @"<style media=""only screen and ( max-width: 1300px) and (min-width: 801px)"">
    .master-grid {
        grid-template-columns: repeat(2,minmax( min-content,350px));
    }
</style>";
    }
}
