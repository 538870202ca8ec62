/*
 * Code-behind for a page that builds a bundle product out of existing products and submits it as a
 * product operation. OnInitializedAsync loads the user's locations, default location, base units
 * and a translation dictionary. RenderPage turns true only if every one of those loads succeeds.
 * Picking a product runs ValidateProduct, which stages a candidate row priced at the company
 * average cost and asks for confirmation. AddProductToGrid and the grid Save/Delete handler
 * convert that cost by pack units and keep MasterProduct.AutoCalculatedCost equal to the running
 * sum of row costs. ValidateBundleInformation checks the master fields, appends a placeholder row
 * with CombinedProductId 0 and opens the stock adjustment dialog. CancelAdj or SendBundleRequest
 * then strip that placeholder, and SendBundleRequest stores the created ids that the navigation
 * methods use.
 */
using EldeLin.Blazor.Shared.Components.ProductComponents;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.InventoryServices;
using EldeLin.Blazor.Shared.Services.InventoryServices.Products;
using EldeLin.Blazor.Shared.Services.InventoryServices.ProductSetups;
using EldeLin.Blazor.Shared.Shared;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.UOM;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Popups;
using System.Net.Http.Json;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Products.ProductOps
{
    public partial class BundleProducts
    {
        /// <summary>
        /// Receives exceptions from initialisation and bundle validation, together with the current
        /// right-to-left setting.
        /// </summary>
        [CascadingParameter]
        public Error Error { get; set; } = new();
        [Inject] public IProductOperationsService ProductOperationsService { get; set; } = null!;
        [Inject] public IProductsService ProductsService { get; set; } = null!;
        [Inject] public IMastersService MastersService { get; set; } = null!;
        [Inject] public IUnitsOfMeasureService UOMService { get; set; } = null!;
        [Inject] public IGrnService GRNService { get; set; } = null!;
        [Inject] public LanguageHelper _languageHelper { get; set; } = null!;
        [Inject] public IDictionaryService DictionarySrv { get; set; } = null!;
        [Inject] public Blazored.Toast.Services.IToastService ToastService { get; set; } = null!;
        [Inject] public IUserLocationAccessService UserLocationAccessService { get; set; } = null!;
        [Inject] public AuthProvider.SharedAuthService sharedAuthService { get; set; } = null!;
        [Inject] public NavigationManager NavigationManager { get; set; } = null!;
        /// <summary>
        /// Returns null when the key is absent, because Dictionary.GetValueOrDefault yields the
        /// default for string.
        /// </summary>
        public string TranslateTxt(string Txt) => PDictionary.GetValueOrDefault(Txt);
        public SelectProductsModal ProductSelectionModal { get; set; } = new();
        public BundleStockAdjDialog stockAdjDialog { get; set; } = new();

        public SfGrid<CombinedProduct> CombinedProductsGrid { get; set; } = new();
        public SfTooltip StockValidationTooltip { get; set; } = new();
        public SfTooltip RequiredFieldsTooltip { get; set; } = new();

        public BarcodeValidationComponent BarcodeComponent { get; set; } = new();

        /// <summary>
        /// Filled from dictionary 252 at start-up. ValidateProduct indexes it directly, so a
        /// missing key there throws instead of returning null as TranslateTxt would.
        /// </summary>
        public Dictionary<string, string> PDictionary { get; set; } = new();
        public string AddFailMessage { get; set; } = string.Empty;

        public CombineProductRequest CombinedProductRequest { get; set; } = new();
        public CreatedAdjustment CreatedAdj { get; set; } = new();
        public CombinedProduct NewCombinedProduct { get; set; } = new();


        public bool RenderPage { get; set; }

        public List<UserLocationAccessView> UserLocations { get; set; } = new();
        /// <summary>
        /// Stays null if the user has no default location; UserHasLocation records this so that
        /// product selection is blocked before ValidateProduct reads DefaultLoc.LocationId.
        /// </summary>
        public UserLocationAccessView DefaultLoc { get; set; } = new();
        public List<UnitOfMeasureDto> BaseUnits { get; set; } = new();
        public bool SaveSuccess { get; set; }

        public bool UserHasLocation { get; set; }


        protected override async Task OnInitializedAsync()
        {
            try
            {
                UserLocations = (await UserLocationAccessService.GetUserLocations(true)).ToList();
                DefaultLoc = await sharedAuthService.GetUserDefaultLocation();
                UserHasLocation = DefaultLoc != null;

                BaseUnits = await UOMService.BaseUnits();
                PDictionary = await DictionarySrv.GetDictionary(252);
                // Set only after every load above succeeds, so a failure leaves it false and the
                // exception goes to Error.
                RenderPage = true;
            }
            catch (Exception e)
            {
                await Error.ProcessError(e, _languageHelper.IsRTL);
            }
        }

        public async Task OpenProductSelectionModal()
        {
            // Without a default location, stock lookups in ValidateProduct would have no location
            // to match, so the modal is never opened.
            if (!UserHasLocation)
            {
                ToastService.ShowWarning(TranslateTxt("Cannot Bundle if User has No Locations"));
                return;
            }
            await ProductSelectionModal.OpenDialog();
        }
        public async Task ValidateProduct(ProductForSearch SelectedProduct)
        {
            try
            {
                bool valid = false;

                // Duplicates are detected by source product id; a repeat only sets the failure
                // message and shows the failed result in the modal.
                if (CombinedProductRequest.CombinedProducts.Any(p => p.CombinedProductId == SelectedProduct.Id))
                {
                    AddFailMessage = PDictionary["Product Already Added"];
                    valid = false;
                }
                else
                {
                    AddFailMessage = string.Empty;

                    // A null result makes both cost and available stock 0;
                    // ValidateBundleInformation later refuses rows whose cost is not positive.
                    CompanyProductStock? ProductAvgCost = await ProductsService.CompanyProductStock(SelectedProduct.Id);

                    ProductStockDto ProdStock = (await ProductsService.GetProductStock(SelectedProduct.Id,false)).ToList().FirstOrDefault(p => p.locationId == DefaultLoc.LocationId) ?? new();

                    // First throws if the category has no base unit or the product has no unit for
                    // it; the catch rethrows, so the caller sees the exception.
                    UnitOfMeasureDto baseunit = BaseUnits.First(u => u.UnitCategoryId == SelectedProduct.UnitCategoryId);

                    ProductUnitPO? BaseProductUnit = SelectedProduct.ProductUnits.First(u => u.UnitOfMeasureId == baseunit.Id);

                    // The row starts in the base unit: quantity 1, one base unit of stock, and
                    // every cost field equal to the rounded average cost. BaseCost stays per base
                    // unit so that later unit changes can rescale from it. The Id is the current
                    // row count, and a blank image path uses the placeholder image without
                    // fetching.
                    CombinedProduct CombinedToAdd = new()
                    {
                        Id = CombinedProductRequest.CombinedProducts.Count,
                        CombinedProductId = SelectedProduct.Id,
                        CombinedProductName = SelectedProduct.ProductName ?? "",
                        ImageBase64 = SelectedProduct.FeaturedImagePath == null || SelectedProduct.FeaturedImagePath.Trim().Length == 0 ? "PlaceholderImages/NoImage.jpg" : (await ProductsService.GetBase64Image(SelectedProduct.FeaturedImagePath!)).Base64,
                        LocationId = null,
                        ProductUnitId = BaseProductUnit?.Id ?? 0,

                        UnitName = baseunit.UnitName,
                        PackUnits = (double)(BaseProductUnit?.PackUnits ?? 0),

                        UnitCategoryId = SelectedProduct.UnitCategoryId,

                        Quantity = 1,
                        StockInBaseUnit=1,

                        AvailableStock = ProductAvgCost?.StockQty ?? 0,
                        Cost = Math.Round(ProductAvgCost?.AvgCost ?? 0, sharedAuthService.ActiveCompany.DecimalPlaces),
                        BaseCost = Math.Round(ProductAvgCost?.AvgCost ?? 0, sharedAuthService.ActiveCompany.DecimalPlaces),
                        UnitCost = Math.Round(ProductAvgCost?.AvgCost ?? 0, sharedAuthService.ActiveCompany.DecimalPlaces),

                        ProductUnits = SelectedProduct.ProductUnits.ToList()
                    };
                    NewCombinedProduct = CombinedToAdd;

                    valid = true;
                }

                if (valid)
                {
                    ProductSelectionModal.OpenConfirmationDialog();
                }
                else
                {
                    ProductSelectionModal.ValidationResultDisplay(false);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Only the unit name and pack units are refreshed here; costs and base-unit stock are
        /// recomputed when the row is added or saved.
        /// </summary>
        public void BundleUnitChange(ChangeEventArgs<int, ProductUnitPO> args, CombinedProduct combinedProduct)
        {

            ProductUnitPO? newProductUnit = combinedProduct.ProductUnits.First(u => u.Id == args.Value);

            combinedProduct.UnitName = newProductUnit?.UnitOfMeasure?.UnitName ?? string.Empty;
            combinedProduct.PackUnits = (double)(newProductUnit?.PackUnits ?? 0);

        }

        public async Task AddProductToGrid()
        {
            // A zero or negative quantity only opens the tooltip, so the candidate stays pending
            // in the confirmation dialog.
            if (NewCombinedProduct.Quantity <= 0)
            {
                await StockValidationTooltip.OpenAsync();
            }
            else
            {
                // Unit type 3 divides by pack units and every other type multiplies. With BaseCost
                // 10 and PackUnits 12 on another type, UnitCost is 120, and quantity 2 gives Cost
                // 240 and StockInBaseUnit 24. For type 3 with PackUnits 4 the factor is 0.25, so
                // UnitCost is 2.5 and quantity 2 gives Cost 5 and stock 0.5.
                double MultiplyBy = NewCombinedProduct.ProductUnits.First(u => u.Id == NewCombinedProduct.ProductUnitId).UnitOfMeasure.UnitTypeId == 3 ? 1 / NewCombinedProduct.PackUnits : NewCombinedProduct.PackUnits;
                NewCombinedProduct.UnitCost = Math.Round(NewCombinedProduct.BaseCost * MultiplyBy, sharedAuthService.ActiveCompany.DecimalPlaces);
                NewCombinedProduct.Cost = Math.Round(NewCombinedProduct.UnitCost * NewCombinedProduct.Quantity, sharedAuthService.ActiveCompany.DecimalPlaces);
                NewCombinedProduct.StockInBaseUnit= MultiplyBy * NewCombinedProduct.Quantity;

                // The master total adds the rounded row cost, so it matches the sum of the Cost
                // values shown in the grid.
                CombinedProductRequest.MasterProduct.AutoCalculatedCost += NewCombinedProduct.Cost;

                ProductSelectionModal.CloseConfirmationDialog();
                await CombinedProductsGrid.AddRecordAsync(NewCombinedProduct);
                // The field is reset so that the next selection cannot change the row just added.
                NewCombinedProduct = new();
            }
        }

        /// <summary>
        /// Handles grid actions. A delete drops the row and its cost from the total, and a save
        /// recomputes the row the same way AddProductToGrid does.
        /// </summary>
        public async void CombineProductsGridEventhandler(ActionEventArgs<CombinedProduct> args)
        {
            if (args.RequestType.Equals(Syncfusion.Blazor.Grids.Action.Delete))
            {
                CombinedProductRequest.CombinedProducts.Remove(args.Data);
                CombinedProductRequest.MasterProduct.AutoCalculatedCost -= args.Data.Cost;
                await CombinedProductsGrid.Refresh();
            }

            if (args.RequestType.Equals(Syncfusion.Blazor.Grids.Action.Save))
            {
                if (args.Data.Quantity <= 0)
                {
                    await StockValidationTooltip.OpenAsync();
                }
                else
                {
                    // The old cost is captured before recomputation so that the total can swap the
                    // old value for the new one rather than add it twice.
                    double previouscost = args.Data.Cost;

                    double MultiplyBy = args.Data.ProductUnits.First(u => u.Id == args.Data.ProductUnitId).UnitOfMeasure.UnitTypeId == 3 ? 1 / args.Data.PackUnits : args.Data.PackUnits;
                    args.Data.UnitCost = Math.Round(args.Data.BaseCost * MultiplyBy, sharedAuthService.ActiveCompany.DecimalPlaces);
                    args.Data.Cost = Math.Round(args.Data.UnitCost * args.Data.Quantity, sharedAuthService.ActiveCompany.DecimalPlaces);
                    // Unlike AddProductToGrid, this rounds base-unit stock to the company's
                    // decimal places.
                    args.Data.StockInBaseUnit = Math.Round(MultiplyBy * args.Data.Quantity, sharedAuthService.ActiveCompany.DecimalPlaces);

                    CombinedProductRequest.MasterProduct.AutoCalculatedCost -= previouscost;
                    CombinedProductRequest.MasterProduct.AutoCalculatedCost += args.Data.Cost;

                }
            }
        }


        public async Task ValidateBundleInformation()
        {
            try
            {
                MainBundleProduct master = CombinedProductRequest.MasterProduct;
                // The checks run in order: required master fields, then any non-positive component
                // cost, then a duplicate barcode. Only the first failure is reported.
                if (master.CategoryId == 0 || master.ProductTitle == null || master.ProductTitle.Trim().Length == 0 || master.UnitOfMeasureId == 0)
                {
                    await RequiredFieldsTooltip.OpenAsync();
                }
                else if (CombinedProductRequest.CombinedProducts.Any(p => p.Cost <= 0))
                {
                    ToastService.ShowWarning(TranslateTxt("Cannot combine products with no costs"));
                }
                else
                {
                    if (await BarcodeComponent.IsDuplicateBarcode())
                    {
                        return;
                    }

                    // First throws if the master unit is not a base unit; the exception reaches
                    // Error through the catch.
                    string adjustedUnit = BaseUnits.First(u => u.Id == CombinedProductRequest.MasterProduct.UnitOfMeasureId).UnitName;

                    // Placeholder row with CombinedProductId 0 passes the master product's unit
                    // name into the adjustment dialog. CancelAdj and SendBundleRequest find it by
                    // that zero id and remove it.
                    CombinedProductRequest.CombinedProducts.Add(new()
                    {
                        MainProductId = 0,
                        CombinedProductId = 0,
                        Quantity = 0,
                        UnitName = adjustedUnit
                    });

                    await stockAdjDialog.OpenBundleDialog(0, CombinedProductRequest.CombinedProducts);
                }
            }
            catch (Exception ex)
            {
                await Error.ProcessError(ex, _languageHelper.IsRTL);
            }
        }

        public void CancelAdj()
        {
            // Removes the placeholder so that validating again does not stack a second one.
            CombinedProductRequest.CombinedProducts.RemoveAll(p => p.CombinedProductId == 0);
        }

        /// <summary>
        /// Takes the per-location adjustments, strips the placeholder so only real components are
        /// sent, and stores the result for the navigation methods. Errors propagate to the caller.
        /// </summary>
        public async Task SendBundleRequest(List<LocationAdjustment> locations)
        {
            try
            {
                CombinedProductRequest.Locations = locations;

                CombinedProductRequest.CombinedProducts.RemoveAll(p => p.CombinedProductId == 0);

                CreatedAdj = await ProductOperationsService.CreateBundleProduct(CombinedProductRequest);

                SaveSuccess = true;
                // Forces a re-render so that the success state is shown after the awaited service
                // call.
                StateHasChanged();
            }
            catch (Exception)
            {

                throw;
            }

        }

        /// <summary>
        /// Resets the request, created ids and success flag so that a new bundle can be started.
        /// </summary>
        public void ClearData()
        {
            CombinedProductRequest = new CombineProductRequest();
            CreatedAdj = new CreatedAdjustment();
            SaveSuccess = false;
        }

        public void GotToDetailPage()
        {
            // Before a successful save CreatedAdj is a fresh CreatedAdjustment, so the id is its
            // default value.
            NavigationManager.NavigateTo($"/Products/{CreatedAdj.ProductId}");
        }

        public void NavigateToRequest()
        {
            NavigationManager.NavigateTo($"/ProductOperationRequestDetail/{CreatedAdj.RequestId}");
        }


        public bool ShowStockDetails { get; set; }
        public int ProductToDisplayStock { get; set; }
        public string ProductToDisplayStockName { get; set; } = String.Empty;
        /// <summary>
        /// Records which product's stock to show, then sets the flag that displays it.
        /// </summary>
        public void OpenStockDetail(int ProductId, String Name)
        {
            ProductToDisplayStock = ProductId;
            ProductToDisplayStockName = Name;
            StateHasChanged();
            ShowStockDetails = true;
        }
    }
}
