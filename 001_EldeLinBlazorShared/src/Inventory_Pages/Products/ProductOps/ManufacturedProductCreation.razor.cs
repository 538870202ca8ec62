/*
 * Builds a manufactured product out of component products and submits it as one combine request.
 * On init it loads the user's locations and default location, the base units and a translation
 * dictionary, and only then lets the page render. A product picked in the selection modal goes to
 * ValidateProduct, which stages a CombinedProduct row with stock and average cost.
 * AddProductToGrid then converts that row's cost and quantity using its unit's pack size and adds
 * it to the grid. Grid delete and save events keep MasterProduct.AutoCalculatedCost equal to the
 * sum of row costs. ValidateBundleInformation checks fields, costs and barcode before calling
 * CombineProducts and storing the returned ids, which are used for navigation or a follow-up stock
 * entry.
 */
using Blazored.Toast.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using EldeLin.Blazor.Shared.Components.ProductComponents;
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.InventoryServices;
using EldeLin.Blazor.Shared.Services.InventoryServices.ProductSetups;
using EldeLin.Blazor.Shared.Services.InventoryServices.Products;
using EldeLin.Blazor.Shared.Shared;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.UOM;
using EldeLin.Blazor.Shared.ViewModels;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Cards;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Popups;
using static EldeLin.Blazor.Shared.Components.inputs.MdButton;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Categories;
using EldeLin.Blazor.Shared.Inventory_Pages.Products.ProductDetails;
using static Syncfusion.Blazor.Navigations.ToolbarItem;
using EldeLin.Blazor.Shared.AuthProvider;


namespace EldeLin.Blazor.Shared.Inventory_Pages.Products.ProductOps;

public partial class ManufacturedProductCreation
{
    [Inject] public IProductOperationsService ProductOperationsService { get; set; } = default!;
    [Inject] public IProductsService ProductsService { get; set; } = default!;
    [Inject] public IMastersService MastersService { get; set; } = default!;
    [Inject] public IUnitsOfMeasureService UOMService { get; set; } = default!;
    [Inject] public IGrnService GRNService { get; set; } = default!;
    [Inject] public LanguageHelper _languageHelper { get; set; } = default!;
    [Inject] public IDictionaryService DictionarySrv { get; set; } = default!;
    [Inject] public IToastService ToastService { get; set; } = default!;
    [Inject] public IUserLocationAccessService UserLocationAccessService { get; set; } = default!;
    [Inject] public SharedAuthService sharedAuthService { get; set; } = default!;
    [Inject] public NavigationManager NavigationManager { get; set; } = default!;
    [CascadingParameter] public Error Error { get; set; } = new Error();

    /// <summary>
    /// Looks the text up as a key in PDictionary; a key that is missing returns null rather than
    /// the original text.
    /// </summary>
    public string TranslateTxt(string Txt)
    {
        return PDictionary.GetValueOrDefault(Txt);
    }

    public SelectProductsModal ProductSelectionModal { get; set; } = new SelectProductsModal();

    public BundleStockAdjDialog stockAdjDialog { get; set; } = new BundleStockAdjDialog();

    public SfGrid<CombinedProduct> CombinedProductsGrid { get; set; } = new SfGrid<CombinedProduct>();

    public Dictionary<string, string> PDictionary { get; set; } = new Dictionary<string, string>();
    public SfTooltip StockValidationTooltip { get; set; } = new SfTooltip();
    public SfTooltip RequiredFieldsTooltip { get; set; } = new SfTooltip();
    public BarcodeValidationComponent BarcodeComponent { get; set; } = new BarcodeValidationComponent();
    public CombineProductRequest CombinedProductRequest { get; set; } = new CombineProductRequest();
    public CreatedAdjustment CreatedAdj { get; set; } = new CreatedAdjustment();

    public CombinedProduct NewCombinedProduct { get; set; } = new CombinedProduct();
    public List<ProductStockDto> NewBundleProductStock { get; set; } = new List<ProductStockDto>();
    /// <summary>
    /// Stock lists for each component product, keyed by product id, so a row's location change can
    /// read stock without calling the service again. ValidateProduct writes entries, and nothing
    /// here removes them.
    /// </summary>
    private Dictionary<int, List<ProductStockDto>> ComponentStocks = new Dictionary<int, List<ProductStockDto>>();

    public int MainProductId { get; set; } = 0;
    public int MainProductMasterId { get; set; } = 0;
    /// <summary>
    /// Set only after every load in OnInitializedAsync succeeds, so a failed load leaves the page
    /// unrendered and the error goes to the cascading Error handler.
    /// </summary>
    public bool RenderPage { get; set; } = false;

    public List<UnitOfMeasureDto> BaseUnits { get; set; } = new List<UnitOfMeasureDto>();
    public List<UserLocationAccessView> UserLocations { get; set; } = new List<UserLocationAccessView>();
    public UserLocationAccessView DefaultLoc { get; set; } = new UserLocationAccessView();
    public bool UserHasLocation { get; set; } = false;


    public string AddFailMessage { get; set; } = string.Empty;


    protected async override Task OnInitializedAsync()
    {
        try
        {

            UserLocations = (await UserLocationAccessService.GetUserLocations()).ToList();
            DefaultLoc = await sharedAuthService.GetUserDefaultLocation();
            // A missing default location blocks product selection later, and the master product's
            // location falls back to 0.
            UserHasLocation = DefaultLoc != null;
            CombinedProductRequest.MasterProduct.LocationId = DefaultLoc?.LocationId ?? 0;

            BaseUnits = await UOMService.BaseUnits();

            // Fills the dictionary read by TranslateTxt and, by direct indexing, by
            // ValidateProduct.
            PDictionary = await DictionarySrv.GetDictionary(252);


            RenderPage = true;

        }
        catch (Exception ex)
        {
            await Error.ProcessError(ex, _languageHelper.IsRTL);
        }
    }


    public async Task OpenProductSelectionModal()
    {
        // ValidateProduct reads DefaultLoc.LocationId, so selection is stopped here when the user
        // has no default location.
        if (UserHasLocation == false)
        {
            ToastService.ShowWarning(TranslateTxt("Cannot Manufacture if User has No Locations"));
            return;
        }
        await ProductSelectionModal.OpenDialog();
    }

    public async Task ValidateProduct(ProductForSearch SelectedProduct)
    {
        try
        {
            bool Success = false;


            // Duplicates are detected by source product id, not by row Id, so the same product
            // can't appear twice even with different units or locations.
            bool ProductExists = CombinedProductRequest.CombinedProducts.Any(p => p.CombinedProductId == SelectedProduct.Id);

            if (ProductExists)
            {
                AddFailMessage = PDictionary["Product Already Added"];
                Success = false;
            }
            else
            {
                AddFailMessage = string.Empty;
                // The full stock list is cached for this product, so BundleLocationChange can
                // switch the row's location later.
                NewBundleProductStock = (await ProductsService.GetProductStock(SelectedProduct.Id)).ToList();
                ComponentStocks[SelectedProduct.Id] = NewBundleProductStock;

                var ProductAvgCost = await ProductsService.CompanyProductStock(SelectedProduct.Id);

                var stock = NewBundleProductStock.FirstOrDefault(p => p.locationId == DefaultLoc.LocationId);
                // The staged row starts in the base unit of the product's unit category. First
                // throws if no base unit or matching product unit exists, and the exception
                // propagates to the caller.
                var baseunit = BaseUnits.First(u => u.UnitCategoryId == SelectedProduct.UnitCategoryId);
                var BaseProductUnit = SelectedProduct.ProductUnits.First(u => u.UnitOfMeasureId == baseunit.Id);
                // Id is the current row count, so the first row gets 0. Cost, BaseCost and
                // UnitCost all start at the average cost. Quantity and StockInBaseUnit are
                // placeholders until AddProductToGrid recalculates them.
                var combProd = new CombinedProduct()
                {
                    Id = CombinedProductRequest.CombinedProducts.Count(),
                    CombinedProductId = SelectedProduct.Id,
                    CombinedProductName = SelectedProduct.ProductName ?? "",
                    UnitCategoryId = SelectedProduct.UnitCategoryId,
                    ImageBase64 = string.IsNullOrEmpty(SelectedProduct.FeaturedImagePath) || SelectedProduct.FeaturedImagePath.Trim().Length == 0 ? "PlaceholderImages/NoImage.jpg" : (await ProductsService.GetBase64Image(SelectedProduct.FeaturedImagePath)).Base64,
                    LocationId = DefaultLoc.LocationId,
                    LocationName = DefaultLoc.LocationName,
                    ProductUnitId = BaseProductUnit?.Id ?? 0,
                    UnitName = baseunit.UnitName,
                    PackUnits = (double)(BaseProductUnit?.PackUnits ?? 0),
                    Quantity = 1,
                    StockInBaseUnit = 1,
                    AvailableStock = stock?.quantity ?? 0,
                    Cost = ProductAvgCost?.AvgCost ?? 0,
                    BaseCost = ProductAvgCost?.AvgCost ?? 0,
                    UnitCost = ProductAvgCost?.AvgCost ?? 0,
                    ProductUnits = SelectedProduct.ProductUnits.ToList()
                };

                NewCombinedProduct = combProd;

                Success = true;
            }

            // On success the modal opens its confirmation dialog, where NewCombinedProduct can be
            // adjusted before it is added. Otherwise the modal is told validation failed, and
            // AddFailMessage holds the reason.
            if (Success)
            {
                ProductSelectionModal.OpenConfirmationDialog();
            }
            else
            {
                ProductSelectionModal.ValidationResultDisplay(Success);

            }

        }
        catch (Exception)
        {
            throw;
        }
    }


    public void BundleLocationChange(Syncfusion.Blazor.DropDowns.ChangeEventArgs<short?, UserLocationAccessView> args, CombinedProduct combinedProduct)
    {
        // Looks up the stock list loaded for this row's product in ValidateProduct.
        var rowStock = ComponentStocks.TryGetValue(combinedProduct.CombinedProductId, out var stocks) ? stocks : new List<ProductStockDto>();
        var loc = rowStock.FirstOrDefault(l => l.locationId == args.ItemData.LocationId);

        // Only the displayed stock and location name are updated here. Costs are unaffected.
        combinedProduct.AvailableStock = loc?.quantity ?? 0;

        combinedProduct.LocationName = args.ItemData.LocationName;


    }


    public void BundleUnitChange(Syncfusion.Blazor.DropDowns.ChangeEventArgs<int, ProductUnitPO> args, CombinedProduct combinedProduct)
    {
        // Only the unit name and pack size change here. Unit cost, cost and base-unit stock are
        // recomputed when the row is added or saved in the grid.
        var unit = combinedProduct.ProductUnits.First(u => u.Id == args.Value);

        combinedProduct.UnitName = unit?.UnitOfMeasure?.UnitName ?? string.Empty;

        combinedProduct.PackUnits = (double)(unit?.PackUnits ?? 0);

    }

    public async Task AddProductToGrid()
    {
        // A zero or negative quantity shows the tooltip and leaves the staged row in place.
        if (NewCombinedProduct.Quantity <= 0)
        {
            await StockValidationTooltip.OpenAsync();
            return;
        }

        var bundleUnit = NewCombinedProduct.ProductUnits.First(u => u.Id == NewCombinedProduct.ProductUnitId);
        // For units with UnitTypeId 3 the pack size divides, otherwise it multiplies. Example:
        // PackUnits 12, BaseCost 2, Quantity 3 with another type gives UnitCost 24, Cost 72 and
        // StockInBaseUnit 36. With type 3 and PackUnits 4, the conversion is 0.25, giving UnitCost
        // 0.5, Cost 1.5 and StockInBaseUnit 0.75.
        double ConversionToBase = bundleUnit.UnitOfMeasure.UnitTypeId == 3 ? 1 / NewCombinedProduct.PackUnits : NewCombinedProduct.PackUnits;

        NewCombinedProduct.UnitCost = NewCombinedProduct.BaseCost * ConversionToBase;
        NewCombinedProduct.Cost = NewCombinedProduct.UnitCost * NewCombinedProduct.Quantity;
        NewCombinedProduct.StockInBaseUnit = ConversionToBase * NewCombinedProduct.Quantity;

        // The running total must grow by exactly this row's cost, because deletes and saves later
        // subtract the row's stored Cost.
        CombinedProductRequest.MasterProduct.AutoCalculatedCost += NewCombinedProduct.Cost;

        ProductSelectionModal.CloseConfirmationDialog();

        await CombinedProductsGrid.AddRecordAsync(NewCombinedProduct);

        // A fresh instance is staged, so the record just handed to the grid is not edited by the
        // next selection.
        NewCombinedProduct = new CombinedProduct();

    }

    public async void CombineProductsGridEventhandler(ActionEventArgs<CombinedProduct> args)
    {
        if (args.RequestType.Equals(Syncfusion.Blazor.Grids.Action.Delete))
        {
            // The row is removed from the request and its cost is taken out of the running total,
            // keeping the total equal to the sum of the remaining rows.
            CombinedProductRequest.CombinedProducts.Remove(args.Data);
            CombinedProductRequest.MasterProduct.AutoCalculatedCost -= args.Data.Cost;
            await CombinedProductsGrid.Refresh();
        }

        if (args.RequestType.Equals(Syncfusion.Blazor.Grids.Action.Save))
        {
            // Cancelling the save keeps the invalid quantity out of the row and the total.
            if (args.Data.Quantity <= 0)
            {
                args.Cancel = true;
                await StockValidationTooltip.OpenAsync();
                return;
            }

            // The old cost is captured before recalculating, so the total can swap old for new.
            // Example: a row going from Cost 72 to 120 raises AutoCalculatedCost by 48.
            var oldCost = args.Data.Cost;
            var bundleUnit = args.Data.ProductUnits.First(u => u.Id == args.Data.ProductUnitId);
            // Uses the same conversion rule as AddProductToGrid, so edited rows and newly added
            // rows are costed alike.
            double ConversionToBase = bundleUnit.UnitOfMeasure.UnitTypeId == 3 ? 1 / args.Data.PackUnits : args.Data.PackUnits;

            args.Data.UnitCost = args.Data.BaseCost * ConversionToBase;
            args.Data.Cost = args.Data.UnitCost * args.Data.Quantity;
            args.Data.StockInBaseUnit = ConversionToBase * args.Data.Quantity;

            CombinedProductRequest.MasterProduct.AutoCalculatedCost -= oldCost;
            CombinedProductRequest.MasterProduct.AutoCalculatedCost += args.Data.Cost;

        }
    }


    public async Task ValidateBundleInformation()
    {
        try
        {
            var mainProd = CombinedProductRequest.MasterProduct;

            // Checks run in order: required master fields, then costs, then barcode uniqueness,
            // and only then the service call. Each failed check returns without saving.
            if (mainProd.CategoryId == 0 || mainProd.ProductTitle == null || mainProd.ProductTitle.Trim().Length == 0 || mainProd.ProductQty <= 0 || mainProd.UnitOfMeasureId == 0)
            {
                await RequiredFieldsTooltip.OpenAsync();
                return;
            }

            // Rejects the request if any row has zero cost, if a custom cost is set but not
            // positive, or if the auto-calculated total is not positive. The last check applies
            // even when a custom cost is used.
            if (CombinedProductRequest.CombinedProducts.Any(p => p.Cost == 0) || ((CombinedProductRequest.MasterProduct.CustomCost && CombinedProductRequest.MasterProduct.Cost <= 0) || CombinedProductRequest.MasterProduct.AutoCalculatedCost <= 0))
            {
                ToastService.ShowWarning(TranslateTxt("Cannot combine products with no costs"));
                return;
            }

            bool IsDuplicateBarcode = await BarcodeComponent.IsDuplicateBarcode();

            if (IsDuplicateBarcode) { return; }

            var adjs = await ProductOperationsService.CombineProducts(CombinedProductRequest);

            // The main product id comes from the first returned adjustment. The master id comes
            // from the adjustment whose CombinedProductId matches it. If no such item exists,
            // First throws and the Error handler receives it, leaving SaveSuccess false.
            MainProductId = adjs.First().MainProductId;
            MainProductMasterId = adjs.First(p => p.CombinedProductId == MainProductId).CombinedProductMaster;
            SaveSuccess = true;

        }
        catch (Exception ex)
        {
            await Error.ProcessError(ex, _languageHelper.IsRTL);
        }
    }


    public bool SaveSuccess { get; set; } = false;

    public void ClearData()
    {
        // A new request also resets the master product, so the running cost total starts again
        // from its default.
        CombinedProductRequest = new();
        CreatedAdj = new();
        MainProductId = 0;
        MainProductMasterId = 0;
        SaveSuccess = false;
    }

    public void GotToDetailPage()
    {
        // Goes to the detail page of the created product's master record, using the id set by
        // ValidateBundleInformation.
        NavigationManager.NavigateTo($"/Products/{MainProductMasterId}", false, false);

    }

    public async Task NewStockEntry()
    {
        // Leaves the success state first, then opens a stock adjustment for the newly created main
        // product.
        SaveSuccess = false;
        await stockAdjDialog.OpenBundleDialog(MainProductId, null);
    }

    public bool ShowStockDetails { get; set; } = false;
    public int ProductToDisplayStock { get; set; } = 0;
    public string ProductToDisplayStockName { get; set; } = string.Empty;
    public void OpenStockDetail(int ProductId, string Name)
    {
        // Product id and name are set before the panel flag, so the panel never shows with the
        // previous product's data.
        ProductToDisplayStock = ProductId;
        ProductToDisplayStockName = Name;
        StateHasChanged();
        ShowStockDetails = true;
    }

    public void CloseStockDetail()
    {
        // Hides the stock panel and requests a re-render so it disappears at once.
        ShowStockDetails = false;
        StateHasChanged();
    }
}
