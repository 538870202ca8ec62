/*
 * A generic Blazor base component that inventory transaction pages derive from. It holds the
 * injected services, page parameters and policy flags those pages share, along with the chosen
 * currency and location. It provides currency conversion, product unit selection, validation CSS
 * classes, route building and focus helpers for the details grid. OnInitializedAsync loads the
 * special permissions that AllowViewAvgCost reads. SetChoosenCurrency sets CurrencyRate, which
 * LocalToFx and FxToLocal use. BeforeAddNewDetail starts clearing the grid, and AddNewDetailToGrid
 * awaits that work before it appends a row, so the two are meant to be called in that order.
 */
using Blazored.Toast.Services;
using EldeLin.Application.Shared;
using EldeLin.Application.Shared.Custom_Exceptions;
using EldeLin.Application.Shared.Extensions;
using EldeLin.Application.Shared.Helpers;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents;
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases;
using EldeLin.Blazor.Shared.Services.AccountingServices;
using EldeLin.Blazor.Shared.Services.AccountingServices.Contracts;
using EldeLin.Blazor.Shared.Services.Components;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.InventoryServices;
using EldeLin.Blazor.Shared.Shared;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Transaction;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Http;
using Microsoft.JSInterop;
using Neodynamic.Blazor.JSPrintManager;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.RichTextEditor;
using System.Text.Json;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions;

/// <summary>
/// DetailType is the row type of the details grid that GridComp and DetailsGrid expose.
/// </summary>
public class CommonTransactionFunctions<HeaderType, DetailType> : ComponentBase
{

    [Inject] public IAuthService authService { get; set; } = null!;
    [Inject] public IPurchaseOrderService _purchaseOrderService { get; set; } = null!;
    [Inject] public IToastService _ToastService { get; set; } = null!;
    [Inject] public ConfirmationService _ConfirmationService { get; set; } = null!;
    [Inject] public NavigationManager NavigationManager { get; set; } = null!;
    [Inject] public IFinancialYearsService _financialYearsService { get; set; } = null!;
    [Inject] public IPolicySetupService PolicyService { get; set; } = null!;
    [Inject] public LanguageHelper _languageHelper { get; set; } = null!;

    public StockSummary SelectedRowStockSummary { get; set; } = null!;

    #region Paramaters & Filllings


    /// <summary>
    /// Defaults to GRN and drives IsOutGoing, AllowEditingBasedOnReference and
    /// CheckPageDocTypeAndEntryDocType.
    /// </summary>
    [Parameter,EditorRequired]
    public Byte DocumentTypeId { get; set; } = (byte)DocTypes.Grn;


    [Parameter, EditorRequired] public string ScreenCode { get; set; } = String.Empty;

    [Parameter]
    public string ModuleCode { get; set; } = string.Empty;

    /// <summary>
    /// Prefix for the routes NavigateToCorrectRout builds, e.g. "/Grns" with id 42 gives
    /// "/Grns/42".
    /// </summary>
    [Parameter] public string BaseRoute { get; set; } = "";

    [Parameter] public Dictionary<string, string> Perms { get; set; } = new Dictionary<string, string>();

    public double MaxRemarksLength { get; set; } = 200;
    public int MaxTermsLength { get; set; } = 500;

    [CascadingParameter]public Error Error { get; set; } = new Error();
    

    public List<PriceRetrieveMethod> AllPriceRetrieveMethodList { get; set; } = new List<PriceRetrieveMethod>()
    {
        new PriceRetrieveMethod() { Id = 1, Name = "Last landing cost" },
        new PriceRetrieveMethod() { Id = 2, Name = "Avg Cost" },
        new PriceRetrieveMethod() { Id = 3, Name = "Last supplier price" },
        new PriceRetrieveMethod() { Id = 4, Name = "From referenced document" },
        new PriceRetrieveMethod() { Id = 5, Name = "From retail price" },
        new PriceRetrieveMethod() { Id = 6, Name = "Latest sale price" }
    };


    public string NumberFormatString { get; set; } = string.Empty;
    public string UserCurrencyFormat { get; set; } = string.Empty;
    /// <summary>
    /// Starts at 1, so LocalToFx and FxToLocal return their input unchanged until
    /// SetChoosenCurrency assigns a real rate.
    /// </summary>
    public decimal CurrencyRate { get; set; } = decimal.One;
    public Currencies ChoosenCurrency { get; set; } = new Currencies();
    public List<Currencies> currencies { get; set; } = new List<Currencies>();
    public UserLocationAccessView ChoosenLocation { get; set; } = new UserLocationAccessView();
    public List<UserLocationAccessView> UserLocations { get; set; } = new List<UserLocationAccessView>();
    public bool ProductSupplierReferenceRequired { get; set; } = true;

    public DocumentTypeSetting PageDocumentTypeSetting { get; set; } =new DocumentTypeSetting();
    #endregion

    #region Calculations and helper methods

    public string ColumnWidth { get; set; } = "140";

    #region Currency Conversion

    /// <summary>
    /// Divides by the rate through DevideByZeroCheck, so a zero rate yields 0 instead of infinity;
    /// e.g. 150 at rate 3.75 gives 40, and 150 at rate 0 gives 0.
    /// </summary>
    public double LocalToFx(double value)
    {
        return DevideByZeroCheck(value, (double)CurrencyRate).GetValueOrDefault();
    }

    /// <summary>
    /// Inverse of LocalToFx; multiplication needs no zero guard, e.g. 40 at rate 3.75 gives 150.
    /// </summary>
    public double FxToLocal(double value)
    {
        return value * (double)CurrencyRate;
    }
    #endregion

    //Rounding Helper

    public string GetFormatString(byte decimalPlaces)
    {
        // With 2 places the result is "{0:0.##}", so 3.456 formats as "3.46" and 3.5 as "3.5",
        // because '#' drops trailing zeros.
        var hashTags = new string('#', decimalPlaces); // This generates a string of '#' characters repeated decimalPlaces times.
        return "{0:0." + hashTags + "}"; // This formats the string according to the .NET format pattern for double rounding.
    }


    public int RoundToNearestInteger(double number)
    {
        // The "0" custom format rounds midpoints away from zero, so 2.5 gives 3 and -2.5 gives -3;
        // a value outside the int range makes int.Parse throw.
        return int.Parse(String.Format("{0:0}", number));
    }

    public void SetChoosenCurrency(byte currencyId)
    {
        try
        {
            // First throws when no currency has this id; the catch then shows a toast and leaves
            // ChoosenCurrency and CurrencyRate at their previous values.
            ChoosenCurrency = currencies.First(x => x.Id == currencyId);
            CurrencyRate = ChoosenCurrency.Rate;
        }
        catch (Exception ex)
        {

            Console.WriteLine(ex.Message);
            _ToastService.ShowError("Failed to set ChoosenCurrency");
        }
    }


    public void SetChoosenLocation(short locationId)
    {
        try
        {
            // When no location matches, the exception is caught and ChoosenLocation keeps its
            // previous value.
            ChoosenLocation = UserLocations.First(x => x.LocationId == locationId);

        }
        catch (Exception)
        {
            _ToastService.ShowError("Faild to set ChoosenLocation");
        }
    }



    /// <summary>
    /// Returns the pack size of the unit whose UnitOfMeasureId matches; when no unit matches, it
    /// shows a toast and returns null, so callers must handle null.
    /// </summary>
    public decimal? GetProductUnit(ProductPO product, byte unitId)
    {
        var packunit = product.ProductUnits.FirstOrDefault(x => x.UnitOfMeasureId == unitId)?.PackUnits;
        if (packunit == null)
        {
            _ToastService.ShowError("Error getting pack unit");
            return null;
        }
        return packunit;
    }

    /// <summary>
    /// Picks a unit in priority order: an explicit non-zero unit id, then the first unit whose name
    /// contains unitName, then the smallest or largest pack. The pack fallback skips units of
    /// UnitTypeId 3. Any failure, such as every unit being type 3, is rethrown as one generic
    /// Exception.
    /// </summary>
    public ProductUnitPO SetProductUnit(ProductPO product, int? productUnitId = null, bool isMinimumPack = false, string? unitName = null)
    {
        try
        {
            // An id of 0 counts as no id, the same as null, and an id that matches nothing falls
            // through to the name lookup.
            if (productUnitId != null && productUnitId != 0)
            {
                var productUnit = product.ProductUnits.FirstOrDefault(x => x.Id == productUnitId);
                if (productUnit != null)
                    return productUnit;
            }
            if (!unitName.IsNullOrEmpty())
            {
                // string.Contains is an ordinal, case-sensitive substring test, and the first
                // match in list order wins.
                var productUnit = product.ProductUnits.FirstOrDefault(x => x.UnitOfMeasure.UnitName.Contains(unitName!));

                if (productUnit != null)
                    return productUnit;
            }


            // Example: pack sizes 1, 6 and 24 (none of type 3) give 1 when isMinimumPack is true
            // and 24 otherwise; OrderBy is stable, so equal packs keep their list order.
            return isMinimumPack == true ?
                product.ProductUnits.OrderBy(x => x.PackUnits).First(x => x.UnitOfMeasure.UnitTypeId != 3) :
                product.ProductUnits.OrderBy(x => x.PackUnits).Last(x => x.UnitOfMeasure.UnitTypeId != 3);
        }
        catch (Exception)
        {
            throw new Exception("Failed to set the pack unit for product");
        }
    }

    /// <summary>
    /// Passes no unit id, so a GRN line resolves by its UnitName or else by the largest pack. The
    /// chosen unit's ratio and type are then copied onto the line.
    /// </summary>
    public void SetProductUnit(GrnDetail grnDetail)
    {

        var unitPO = SetProductUnit(grnDetail.Products, default, false, grnDetail.UnitName);

        grnDetail.ProductUnitId = unitPO.Id;
        grnDetail.UnitOfMeasuresId = unitPO.UnitOfMeasureId;
        grnDetail.PackageUnitRatio = unitPO.PackUnits;
        grnDetail.PackageUnitTypeId = unitPO.UnitOfMeasure.UnitTypeId;


    }

    /// <summary>
    /// Tries the line's current ProductUnitId first, then its UnitName, then the largest pack; the
    /// unit is returned so callers can read more of it.
    /// </summary>
    public ProductUnitPO SetProductUnit(PurchaseOrderDetail grnDetail)
    {
        var unitPO = SetProductUnit(grnDetail.Products, grnDetail.ProductUnitId, false, grnDetail.UnitName);
        grnDetail.ProductUnitId = unitPO.Id;
        grnDetail.UnitOfMeasuresId = unitPO.UnitOfMeasureId;
        return unitPO;
    }

    /// <summary>
    /// Pricing lines have no name lookup and fall back to the smallest pack instead of the largest.
    /// </summary>
    public ProductUnitPO SetProductUnit(PricingEntryDetail grnDetail)
    {
        var unitPO = SetProductUnit(grnDetail.Products, grnDetail.ProductUnitId, true);
        grnDetail.ProductUnitId = unitPO.Id;
        grnDetail.UnitOfMeasuresId = unitPO.UnitOfMeasureId;

        return unitPO;
    }
    /// <summary>
    /// No id or name is passed, so a transfer line always gets the largest non-type-3 pack,
    /// replacing any unit it had.
    /// </summary>
    public void SetProductUnit(TransferDetail grnDetail)
    {

        var unitPO = SetProductUnit(grnDetail.Products);

        grnDetail.ProductUnitId = unitPO.Id;
        grnDetail.UnitOfMeasuresId = unitPO.UnitOfMeasureId;
        grnDetail.PackageUnitRatio = unitPO.PackUnits;
        grnDetail.PackageUnitTypeId = unitPO.UnitOfMeasure.UnitTypeId;
    }

    /// <summary>
    /// Must be assigned before OpenEntryModal is called; otherwise that call throws a
    /// NullReferenceException.
    /// </summary>
    public TransactionDetailsModal TransactionDetailsModal { get; set; } = null!;
    public void OpenEntryModal(int entryId, byte documentTypeId)
    {
        TransactionDetailsModal.OpenModal(entryId, documentTypeId);
    }

    public ProductHistoryComponentV2<ProductForSearch> ProductHistoryModal { get; set; } = null!;
    /// <summary>
    /// A null product id returns without opening the history modal.
    /// </summary>
    public async Task ShowProductHistory(int? productId)
    {
        if(productId == null)
            return;

        await ProductHistoryModal.Open(productId);
    }

    public Dictionary<string, string>? InvSpecialPerms { get; set; }
    /// <summary>
    /// True only when the permissions loaded in OnInitializedAsync contain the key "ViewAvgCost";
    /// the value is ignored. Before they load, InvSpecialPerms is null and the result is false.
    /// </summary>
    public bool AllowViewAvgCost()
    {
        if (InvSpecialPerms?.ContainsKey("ViewAvgCost") ?? false)
        {
            return true;
        }

        return false;
    }
    #endregion
    /// <summary>
    /// Derived components that override this must call the base method, or InvSpecialPerms stays
    /// null.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        InvSpecialPerms = await authService.GetUserScreenPerms("ISPM");
    }

    #region ErrorHandling
    public void ShowErrorMsg(string msg)
    {
        _ToastService.ShowError(msg);
    }

    #endregion

    #region Navigations

    public void RefreshPage()
    {
        // forceLoad makes the browser reload the current path fully, which discards all component
        // state.
        var relativePath = NavigationManager.ToBaseRelativePath(NavigationManager.Uri);
        NavigationManager.NavigateTo(relativePath, forceLoad: true);
    }

    public void NavToHome()
    {
        NavigationManager.NavigateTo("", replace: false, forceLoad: false);
    }

    /// <summary>
    /// A zero denominator returns 0 even when the numerator is null, while a null operand returns
    /// null; e.g. 10/4 gives 2.5, 10/0 gives 0 and null/4 gives null.
    /// </summary>
    public double? DevideByZeroCheck(double? Numerator, double? Denominator)
    {
        if (Denominator != 0)
        {
            if (Numerator == null || Denominator == null)
                return null;
            return Numerator / Denominator;
        }

        return 0;
    }

    #endregion

    public bool IsOutGoing()
    {
        // True only when the page's DocumentTypeId is in DocumentTypes.OutGoingDocTypeIds.
        if (DocumentTypes.OutGoingDocTypeIds.Contains(DocumentTypeId))
            return true;

        return false;

    }


    public async Task<bool> IsMonthClosed(DateTime date)
    {
        // A null result, meaning no matching accounting month, is treated as open.
        var financialMonth = await _financialYearsService.CheckAccountingMonth(date);
        if (financialMonth != null && financialMonth.IsClosed)
            return true;
        return false;
    }
    public void CheckPageDocTypeAndEntryDocType(byte entryDocType)
    {
        // An entry of a different document type than the page, such as a delivery note id opened
        // on a GRN page, sends the user home.
        if (entryDocType != DocumentTypeId)
            NavToHome();
    }


    public void ValidateProductIsActive(ProductForSearch productForSearch)
    {
        // Disabled is nullable, so only an explicit true throws, while null and false pass.
        if (productForSearch.Disabled == true)
            throw new InventoryDetailException("This product is not active", "");
    }

    /// <summary>
    /// Returns the invalid CSS class for zero or negative input and an empty string otherwise, e.g.
    /// 0 is invalid and 0.5 passes.
    /// </summary>
    public string ValidateClass(double input)
    {
        if (input <= 0)
            return GetInvalidClassName();
        return string.Empty;

    }
    public string ValidateRetrievedQty(double qty, double? retrievedQty)
    {
        // A retrieved quantity that differs from the entered one is invalid even when positive,
        // e.g. qty 5 with retrieved 8. When retrieved is null, only the positivity check applies.
        if (retrievedQty != null && retrievedQty != qty)
            return GetInvalidClassName();
        return ValidateClass(qty);

    }

    public string GetInvalidClassName()
    {
        return "invalid-number";
    }

    public string ValidateProductCode(string? productCode)
    {
        // Only null is flagged, so an empty product code passes.
        if (productCode == null)
            return "invalid-product-code";
        return string.Empty;

    }
    #region Page Settings
    public bool RepresentitiveRequired { get; set; } = false;
    public bool AllowInventoryPosting { get; set; } = false;

    #region Settings
    public bool AllowEditingBasedOnPO { get; set; } = false;
    public bool AllowEditingDeliveryNoteBasedOnSaleOrder { get; set; } = false;
    public bool AllowRecivingGreaterOrdered { get; set; } = false;
    public bool AllowVoucherDeletion { get; set; } = false;
    public double? MaximumAllowedAmount { get; set; } = null;
    public bool AllowNegativeStock { get; set; } = false;
    public bool AllowReturnsWithoutReference { get; set; } = false;
    public bool AllowSellingExpiredProducts { get; set; } = false;
    public bool AutoPostWhenSaving { get; set; } = false;
    public bool AllowUnapprove { get; set; } = false;

    public bool AutoCreateVoucher { get; set; }

    /// <summary>
    /// Fills only PageDocumentTypeSetting; the boolean policy flags above are not set by this
    /// method.
    /// </summary>
    public async Task GetDocuementTypeSetting(byte docTypeId)
    {
        PageDocumentTypeSetting = await PolicyService.GetDocumentTypeSettings(docTypeId);
    }


    #region Helpers
    /// <summary>
    /// Only GRN and delivery note pages consult a flag, and every other document type gets false.
    /// </summary>
    public bool AllowEditingBasedOnReference()
    {
        if (DocumentTypeId == (byte)DocTypes.Grn && AllowEditingBasedOnPO == true)
            return true;
        if (DocumentTypeId == (byte)DocTypes.DeliveryNote && AllowEditingDeliveryNoteBasedOnSaleOrder == true)
            return true;
        return false;

    }
    #endregion

    #endregion
    #endregion

    #region Gridcomponent

    public DetailsGrid<DetailType> GridComp { get; set; } = null!;

    /// <summary>
    /// Null until GridComp is set; the grid methods below dereference it with '!' and would throw
    /// before then.
    /// </summary>
    public SfGrid<DetailType>? DetailsGrid => GridComp?.SfDetailsGrid;

    /// <summary>
    /// Gives the 1-based row number across pages. For example, page 3 with size 10 gives an offset
    /// of 20, and page row index 4 plus 1 gives 25. With no grid, the offset is null, so the sum is
    /// null and the result is 0.
    /// </summary>
    public async Task<double> GetRowCounterPaging(object Id)
    {
        var currentPage = DetailsGrid?.PageSettings?.CurrentPage - 1;
        var pageSize = DetailsGrid?.PageSettings?.PageSize;
        int? pageFirstIndex = currentPage * pageSize;
        int? rowIndex = DetailsGrid == null ? 0 :
            await DetailsGrid.GetRowIndexByPrimaryKeyAsync(Id) + 1;

        var rowCounter = rowIndex + pageFirstIndex;

        return rowCounter ?? 0;
    }
    /// <summary>
    /// Holds the clear-filter task started by BeforeAddNewDetail until AddNewDetailToGrid awaits
    /// it.
    /// </summary>
    private Task? _pendingClearFiltering;

    /// <summary>
    /// ClearFiltering is not awaited here; AddNewDetailToGrid awaits it before adding the row.
    /// </summary>
    public void BeforeAddNewDetail()
    {
        _pendingClearFiltering = ClearFiltering();
    }

    public async Task ClearFiltering()
    {
        // Resets search, filters and sorting before the JS call, so the grid shows its full,
        // unsorted row set before a row is appended.
        await DetailsGrid!.SearchAsync(string.Empty);
        await DetailsGrid.ClearFilteringAsync();
        await DetailsGrid.ClearSortingAsync();
        await JSRuntime.InvokeVoidAsync("removeDataUidAttribute");

    }
    public async Task AddNewDetailToGrid()
    {
        if (_pendingClearFiltering != null)
        {
            // The field is cleared before awaiting, so a later add does not await the same task
            // again.
            var pending = _pendingClearFiltering;
            _pendingClearFiltering = null;
            await pending;
        }

        // The first EndEditAsync commits any open edit before a record is added; the one after
        // AddRecordAsync saves the new row straight away.
        await DetailsGrid!.EndEditAsync();

        await DetailsGrid.AddRecordAsync();

        await DetailsGrid.EndEditAsync();
        decimal pageSize = DetailsGrid.PageSettings.PageSize;

        // Decimal division keeps the fraction for Ceiling, e.g. 21 rows at page size 10 give page
        // 3.
        int lastPage = (int)Math.Ceiling(DetailsGrid.DataSource.Count() / pageSize);

        await DetailsGrid.GoToPageAsync(lastPage);

        var detailItem = DetailsGrid!.DataSource.LastOrDefault();
        // Focuses the product code box of the last row, whose id follows the same
        // "Field_LineNumber" format as GetElementId. Rows without a LineNumber get no focus.
        if (detailItem?.TryGetValue<double?>("LineNumber") is double lineNumber)
            await FocusTextBox("ProductCode_" + lineNumber);
    }

    public void AfterAddNewEntry(int newId, bool ServiceOnly = false)
    {

        NavigateToCorrectRout(newId,  ServiceOnly);
        
    }

    /// <summary>
    /// With ServiceOnly set, "?ServicesOnly=True" is appended, e.g. "/Grns/42?ServicesOnly=True".
    /// </summary>
    public void NavigateToCorrectRout(int newId, bool ServiceOnly = false)
    {
        if (ServiceOnly)
        {
            NavigationManager.NavigateTo($"{BaseRoute}/{newId}?ServicesOnly=True");
            return;
        }

        NavigationManager.NavigateTo($"{BaseRoute}/{newId}");
    }

    /// <summary>
    /// Enables or disables the context menu items with ids "Delete2" and "Add"; a missing item is
    /// skipped.
    /// </summary>
    public void ContextMenuOpen<T>(ContextMenuOpenEventArgs<T> args,bool allowAdding, bool allowDelete)
    {
        var DeleteItem = args.ContextMenu.Items.FirstOrDefault(x => x.Id == "Delete2");
        var AddItem = args.ContextMenu.Items.FirstOrDefault(x => x.Id == "Add");
        if (DeleteItem != null)
        {
            if(allowDelete)
                DeleteItem.Disabled = false;
            else
                DeleteItem.Disabled = true;
        }
        
        if (AddItem != null)
        {
            if(allowAdding)
                AddItem.Disabled = false;
            else
                AddItem.Disabled=true;
            
        }
    }
    #endregion
    #region Navigations

    /// <summary>
    /// An existing document id navigates straight to that document. Otherwise it opens the type's
    /// "/New" page with the reference number as a query value, and adds ServicesOnly only when it
    /// is true. DocTypeUrl throws for types it does not map.
    /// </summary>
    public void GoToReferencePage(string RetrieveReferenceNumber, byte documentTypeId, int? RetrievedDocId = null, bool? ServicesOnly = false)
    {
        if (RetrievedDocId != null)
        {
            NavigationManager.NavigateTo($"{DocTypeUrl((DocTypes)documentTypeId)}/{RetrievedDocId}");
            return;
        }
        var baseUrl = $"{DocTypeUrl((DocTypes)documentTypeId)}/New";

        
        List<ParameterFromQuery> queries = new List<ParameterFromQuery>()
        {
            new ParameterFromQuery() { ParameterName = "RetrieveReferenceNumber", ParameterValue = RetrieveReferenceNumber },
        };
        if(ServicesOnly == true)
            queries.Add(new ParameterFromQuery() { ParameterName = "ServicesOnly", ParameterValue = true });

        string redirectTo = GetUrlWithQueryParameter(baseUrl, queries);

        NavigationManager.NavigateTo(redirectTo);
    }



    /// <summary>
    /// Joins name=value pairs with '&amp;' and adds no separator when Index + 1 equals the list
    /// count. A bool value concatenates as "True", giving e.g.
    /// "/Grns/New?RetrieveReferenceNumber=PO-1&amp;ServicesOnly=True". An empty list returns
    /// baseUrl followed by "?".
    /// </summary>
    public static string GetUrlWithQueryParameter(string baseUrl, List<ParameterFromQuery> parameterFromQueries)
    {

        string urlWithBase = baseUrl + "?";

        string queriesStr = String.Empty;

        foreach (var query in parameterFromQueries.Enumerate())
        {
            int currrentQuerEnumIndex = query.Index + 1;
            var queryObj = query.Item;
            string queryUrl = queryObj.ParameterName + "=" + queryObj.ParameterValue;
            if (currrentQuerEnumIndex != parameterFromQueries.Count())
                queryUrl += "&";

            queriesStr += queryUrl;

        }
        urlWithBase += queriesStr;

        return urlWithBase;
    }
    public class ParameterFromQuery
    {
        public string ParameterName { get; set; }
        public object ParameterValue { get; set; }
    }
    /// <summary>
    /// These compare ModuleCode with the enum member names, so DocTypeUrl can pick module-prefixed
    /// routes.
    /// </summary>
    public bool IsPurchaseModule => ModuleCode == ModuleCodes.PUR.ToString();
    public bool IsSalesModule => ModuleCode == ModuleCodes.SAL.ToString();
    public bool IsAccountingModule => ModuleCode == ModuleCodes.ACC.ToString();

    /// <summary>
    /// Maps a document type to its page route, using a module prefix where the active module
    /// matches, e.g. a GRN in the purchase module maps to "/PUR/Grns". Any type not listed throws.
    /// </summary>
    public string DocTypeUrl(DocTypes documnetType)
    {
        switch (documnetType)
        {
            case DocTypes.TransferRecieve:
                return "/TransfersReceive";
            case DocTypes.TransfersReturn:
                return "/TransfersReturn";
            case DocTypes.TransferReturnReceive:
                return "/TransfersReturnRecieve";
            case DocTypes.Grn:
                if (IsPurchaseModule)
                    return "/PUR/Grns";
                return "/Grns";
            case DocTypes.PurchaseReturn:
                if (IsPurchaseModule)
                    return "/PUR/PurchaseReturn";

                return "/PurchaseReturn";
            case DocTypes.SalesReturn:
                if (IsSalesModule)
                    return "/SAL/SReturns";
                if (IsAccountingModule)
                    return "ACC/SReturns";
                return "/SReturns";
            case DocTypes.PurchaseOrders:
                if (IsPurchaseModule)
                    return "/PurchasesPO";

                return "/PurchaseOrders";
            case DocTypes.SalesOrder:
                if (IsSalesModule)
                    return "/SAL/SalesOrders";

                return "/SalesOrders";
            case DocTypes.DeliveryNote:
                if (IsSalesModule)
                    return "/SAL/DeliveryNote";

                return "/DeliveryNote";
            default:
                throw new Exception("the document type does not have url");
        }
    }

    #endregion

    [Inject] public IJSRuntime JSRuntime { get; set; } = null!;

    /// <summary>
    /// Exceptions from the JS call are swallowed, so a missing element or a JS failure never breaks
    /// the caller.
    /// </summary>
    public async Task FocusTextBox(string elementId)
    {
        try
        {
            await JSRuntime.InvokeVoidAsync("onTextFocus", elementId);
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// For example, ("Qty", 3) gives "Qty_3", and a null line number gives "Qty_".
    /// </summary>
    public string GetElementId(string feildName, double? lineNumber)
    {
        return $"{feildName}_{lineNumber}";
    }
    /// <summary>
    /// Moves focus to the quantity box of the autofilled line, using the id that the detail itself
    /// builds.
    /// </summary>
    public async Task AfterAutoFill(TransactionDetailParentView detail)
    {
        await FocusTextBox(detail.GetElementId("Qty"));
        await FocusTextBox(detail.GetElementId("Qty"));
    }
    /// <summary>
    /// Pricing details build the id through GetElementId from their LineNumber.
    /// </summary>
    public async Task AfterAutoFill(PricingEntryDetail detail)
    {
        await FocusTextBox(GetElementId("Qty", detail.LineNumber));
    }
    public async Task AfterAutoFill(TransferDetail detail)
    {
        await FocusTextBox(detail.GetElementId("Qty"));
    }
}
