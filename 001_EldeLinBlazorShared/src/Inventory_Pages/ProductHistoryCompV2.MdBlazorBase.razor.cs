/*
 * Holds the state and handlers behind the product history screen: the chosen product and filters,
 * the totals and per-location details fetched from the Grn API, and the callbacks used by the
 * grid, toolbar and dialogs. Initialization can take a product id from Values or a SKU from the
 * previous page's navigation arguments, and LoadAndShowProduct resolves that SKU and starts
 * loading. Grid rows come from a data-manager URL built at render time, so most methods here
 * refresh the grid and then re-fetch totals with the same filters. Double-clicking a row routes by
 * document type to a transaction modal.
 */
using Blazored.Toast.Services;
using EldeLin.Application.Shared;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Newtonsoft.Json;
using Syncfusion.Blazor.Grids;
using static EldeLin.Blazor.Shared.Leadsource.LeadsourceComp;
using UnitIndexComp = EldeLin.Blazor.Shared.Components.Inventory.Dialogs.UnitIndexComp;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Components.inputs;
using Syncfusion.Blazor.Calendars;
using System.Globalization;
using System.Linq.Expressions;
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Cards;
using EldeLin.Blazor.Shared.Services;
using EldeLin.Domain.InventoryQuavoto.Product;
using SupplierComp = EldeLin.Blazor.Shared.Sales.SupplierComp;

namespace EldeLin.Blazor.Shared.Inventory_Pages;

/// <summary>
/// Base of the render-tree component; it relies on inherited members such as Caller, Http,
/// PODictionary, PreviousPageArgs, ShowErrorMessage and the progress-bar helpers, none of which are
/// declared here.
/// </summary>
public class ProductHistoryCompV2Base : MdBlazorComponent
{
    [Inject] protected IJSRuntime JSRuntime { get; set; }
    #region ---------------------Global Properties--------------------------
    protected int RecordCount { get; set; } = 0;
    protected bool Show { get; set; }
    protected bool Disable { get; set; }
    public bool Favourite { get; set; } = false;
    public bool isLoading { get; set; }
    public bool showPP { get; set; }
    /// <summary>
    /// Overwritten each time the grid columns are built: true only when LocationIdCheck names a
    /// specific non-zero location. The export column check reads it.
    /// </summary>
    protected bool IsLoc = true;
    protected bool ShowPopUp { get; set; } = false;
    protected SfGrid<ProductHistory> Grid { get; set; }
    /// <summary>
    /// Set together with LocationId by the location selector, which turns a cleared selection into
    /// 0. This copy feeds the grid URL, the totals queries, IsLoc and the filtering of location
    /// cards.
    /// </summary>
    protected short? LocationIdCheck;
    #endregion

    #region ---------------------Entity Variables---------------------------
    public int? ProductId { get; set; }
    public string? Sku { get; set; }
    public List<Product>? ProductList { get; set; }
    /// <summary>
    /// Read by SetGridColumns when deciding Showstock, and sent with exports and the print request.
    /// </summary>
    public short? LocationId { get; set; } = null;
    /// <summary>
    /// When true, LoadAndShowProduct skips resolving the SKU, so ProductId and productForSearch
    /// keep whatever values they already had.
    /// </summary>
    public bool IsMaster { get; set; } = false;
    /// <summary>
    /// Reset to one month before now on initialization and on every product load; the date pickers
    /// change it afterwards.
    /// </summary>
    protected DateTime DateFrom { get; set; }
    protected DateTime DateTo { get; set; }
    public int CompanyId { get; set; }
    public bool IsDescending { get; set; } = true;
    public bool ShowDraftEntries { get; set; } = true;
    protected ProductHistory Totals { get; set; }
    /// <summary>
    /// Starts as an empty list so the location cards render nothing before GetTotals fills it.
    /// </summary>
    protected IEnumerable<ProductHistory> latestDetails { get; set; } = new List<ProductHistory>();
    private string? _previousSku;
    protected ProductForSearch productForSearch;
    /// <summary>
    /// Computed once in SetGridColumns; when true the location selector is left out of the filter
    /// card.
    /// </summary>
    protected bool Showstock = false;
    #endregion

    #region ---------------------Child Components---------------------------
    protected SearchProductComponent searchProductComponent;
    protected ApprovalRequestComp approvalRequestComp { get; set; }
    protected TransactionDetailsModal TransactionDetailsModal { get; set; }
    #endregion
    #region ---------------------Flags--------------------------------------
    public bool isFromJobOrderPrice { get; set; } = false;
    #endregion
    #region Data Saving + LookUps

    /// <summary>
    /// Decides which prompt appears while no product is chosen: true gives the modal dialog, false
    /// the plain button.
    /// </summary>
    public bool ShowAsPopUp { get; set; } = true;
    public int? GridId { get; set; }
    public int? HeaderId { get; set; } = null;


    /// <summary>
    /// Stores the inputs first: product, popup mode and navigation arguments. Base initialization
    /// runs next, and only then are company, dates and the UnitIndex setting read. Exceptions from
    /// any step, including the SKU lookup, are reported through ShowErrorMessage rather than
    /// thrown.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        try
        {
            if (Parameter)
            {
                if (Values != null)
                {
                    // Values is unboxed as int?, so a non-int value throws here and lands in the
                    // catch. A valid id selects the product directly, and the page renders the
                    // history instead of a prompt.
                    ProductId = (int?)Values;

                    ShowAsPopUp = false;
                }
                else
                {
                    ShowAsPopUp = true;
                }
                // The previous page's arguments are kept in _previousArgs and the shared value is
                // cleared, so the same arguments are not picked up again later.
                _previousArgs = PreviousPageArgs;
                PreviousPageArgs = null;
            }

            await base.OnInitializedAsync();
            // CompanyId is read only after base initialization and is sent with every API query
            // this class makes.
            CompanyId = Caller.SelectedCompanyId;
            // Decides Showstock from the UnitIndex setting before the first render. A non-numeric
            // setting value makes Convert.ToInt16 throw, and the catch below reports it.
            await SetGridColumns();
            DateFrom = DateTime.Now.AddMonths(-1);
            DateTo = DateTime.Now;
            // Only arguments that deserialize to navigation arguments with a non-null Value open a
            // product. The value's string form is used as the SKU, and the Master flag becomes
            // IsMaster.
            if (_previousArgs != null && _previousArgs.ToObject<ViewModels.AccountingViewModels.NavigationArgs>() is NavigationArgs args)
            {

                if (args.Value != null)
                {
                    Sku = args.Value.ToString();
                    IsMaster = args.Master;
                    _previousSku = Sku;
                    await LoadAndShowProduct(Sku);

                }
            }
        }
        catch (Exception ex)
        {
            ShowErrorMessage(ex);
        }



    }

    /// <summary>
    /// Load the product and Show the page
    /// </summary>
    /// <param name="sku"></param>
    /// <returns></returns>
    private async Task LoadAndShowProduct(string sku)
    {
        // For a non-master product the SKU is resolved to a ProductForSearch, whose ProductId
        // drives the grid, totals and menu permissions. The date range is then reset to the last
        // month before the grid refresh and the totals reload. GetTotals shows and hides the
        // progress bar itself, nested inside the bar shown here.
        ShowprogressBar();
        if (IsMaster == false)
        {
            productForSearch = await GetProductForSearchBySku(sku, IsMaster);
            ProductId = productForSearch.ProductId;
            Grid?.ClearFilteringAsync();
            _previousSku = Sku;
            MenuPermissions = await base.GetMenuIndexPermissionByProductId(productForSearch.ProductId);
        }
        DateFrom = DateTime.Now.AddMonths(-1);
        DateTo = DateTime.Now;
        await GridDataBind();
        await GetTotals();
        HideProgressBar();
    }

    protected override async Task OnParametersSetAsync()
    {
        // Uses the same condition as the render to decide whether the page is shown, so hidden or
        // unconfigured pages trigger no requests.
        if (Show && PODictionary != null)
            await ReBindGrid();
    }
    #endregion

    #region-----------------Saving fn-------------

    /// <summary>
    /// Returns early when there is no product. Both queries share the product, master, location,
    /// draft and company filters. Only the totals call sends the date range; the
    /// latest-per-location call sends the sort order instead. A null LocationIdCheck is sent as an
    /// empty value. On error the message is shown and the progress bar is still hidden.
    /// </summary>
    private async Task GetTotals()
    {
        if (ProductId == null)
            return;
        ShowprogressBar();
        try
        {
            // Dates here use DateTime's default string for the thread's current culture, which
            // DateFormat may already have switched, and are then escaped.
            Totals = await Http.GetFromJsonAsync<ProductHistory>($"api/Grn/ProductTotalsInLocation?ProductId={ProductId}&isMaster={IsMaster}&locationId={LocationIdCheck}&ShowDraftEntries={ShowDraftEntries}&DateFrom={Uri.EscapeDataString(DateFrom.ToString())}&DateTo={Uri.EscapeDataString(DateTo.ToString())}&CompanyId={CompanyId}");
            latestDetails = await Http.GetFromJsonAsync<List<ProductHistory>>($"api/Grn/latestDetailPerLocationV2?ProductId={ProductId}&isMaster={IsMaster}&locationId={LocationIdCheck}&ShowDraftEntries={ShowDraftEntries}&IsDescending={IsDescending}&CompanyId={CompanyId}");
            StateHasChanged();
        }
        catch (Exception ex)
        {
            ShowErrorMessage(ex);
        }
        HideProgressBar();
        StateHasChanged();
    }

    /// <summary>
    /// Order: grid refresh through GridDataBind, then the totals reload, then a second grid refresh
    /// if the grid has been rendered. Nothing happens without a product.
    /// </summary>
    protected async Task ReBindGrid()
    {
        if (ProductId == null)
            return;
        await GridDataBind();
        await GetTotals();
        if (Grid != null)
        {
            await Grid.Refresh();
        }
    }

    /// <summary>
    /// Handler for the Filter button. It runs ReBindGrid under the progress bar and shows any error
    /// instead of letting it reach the renderer.
    /// </summary>
    protected async Task apply()
    {
        if (ProductId == null)
            return;
        ShowprogressBar();
        try
        {
            await ReBindGrid();
        }
        catch (Exception ex)
        {
            ShowErrorMessage(ex);
        }
        HideProgressBar();
    }

    /// <summary>
    /// Rows are fetched by the grid's own data manager from the URL built during rendering, so
    /// binding here only asks the grid to refresh.
    /// </summary>
    protected async Task GridDataBind()
    {
        if (ProductId == null)
            return;
        if (Grid != null)
        {
            await Grid.Refresh();

        }
    }
    /// <summary>
    /// The item ids must match those declared in Toolbaritems. Both branches pass the same filter
    /// state, totals, location details and product in the export properties; only the file type and
    /// the export call differ.
    /// </summary>
    protected async Task ToolbarClickHandler(Syncfusion.Blazor.Navigations.ClickEventArgs args)
    {
        try
        {
            if (Grid != null)
            {
                if (args.Item.Id == "ProductHistoryGrid_excelexport")
                {
                    ProductHistoryGridExportProperties? eprop = new ProductHistoryGridExportProperties();
                    eprop.DateFrom = DateFrom;
                    eprop.DateTo = DateTo;
                    eprop.ProductId = ProductId;
                    eprop.IsMaster = IsMaster;
                    eprop.LocationId = LocationId;
                    eprop.Sku = Sku;
                    eprop.ShowDraftEntries = ShowDraftEntries;
                    eprop.IsDescending = IsDescending;
                    eprop.Totals = Totals;
                    eprop.latestDetails = latestDetails;
                    eprop.ProductForSearch = productForSearch;
                    eprop.FileType = ExportFileType.Xlsx;
                    eprop.OpenAfterExport = true;
                    await Grid.ExcelExport(eprop);

                }
                if (args.Item.Id == "ProductHistoryGrid_pdfexport")
                {
                    ProductHistoryGridExportProperties? eprop = new ProductHistoryGridExportProperties();
                    eprop.DateFrom = DateFrom;
                    eprop.DateTo = DateTo;
                    eprop.ProductId = ProductId;
                    eprop.IsMaster = IsMaster;
                    eprop.LocationId = LocationId;
                    eprop.Sku = Sku;
                    eprop.ShowDraftEntries = ShowDraftEntries;
                    eprop.IsDescending = IsDescending;
                    eprop.Totals = Totals;
                    eprop.latestDetails = latestDetails;
                    eprop.ProductForSearch = productForSearch;
                    eprop.FileType = ExportFileType.Pdf;
                    eprop.OpenAfterExport = true;
                    await Grid.PdfExport(eprop);

                }
            }
        }
        catch (Exception ex)
        {
            ShowErrorMessage(ex);
        }

    }

    /// <summary>
    /// UnitIndex is stored as a JSON object keyed by company id, e.g. {"7":"1"}. For company 7 that
    /// yields 1, so Showstock is false and the location selector stays visible. A company missing
    /// from the object gets a default pair with a null value, which leaves the index at 0. With no
    /// LocationId, that makes Showstock true.
    /// </summary>
    private async Task SetGridColumns()
    {
        var _unitIndexDict = new Dictionary<string, string>();
        await GetPODictionary("UnitIndex");
        if (PODictionary["UnitIndex"] != null)
        {
            _unitIndexDict = JsonConvert.DeserializeObject<Dictionary<string, string>>(PODictionary["UnitIndex"]);
        }

        short selectedUnitIndex = 0;
        if (_unitIndexDict != null)
        {
            var kvp = _unitIndexDict.Where(kvp => kvp.Key == Caller.SelectedCompanyId.ToString()).FirstOrDefault();
            string val = kvp.Value;
            if (!string.IsNullOrEmpty(val))
                selectedUnitIndex = Convert.ToInt16(val);
        }

        Showstock = selectedUnitIndex != 1 && LocationId == null;
    }

    protected async Task ClearFilter()
    {
        // Wired to the grid's Created event so the grid starts with no column filters.
        Grid?.ClearFiltering();
    }

    protected void OnRowDataBound(Syncfusion.Blazor.Grids.RowDataBoundEventArgs<ProductHistory> args)
    {
        try
        {
            BindRecords(args.Data);

            // A row whose ClosingQty is exactly 0 gets the equal-5 class, which the page CSS
            // shades grey.
            if (args.Data.ClosingQty == 0)
                args.Row.AddClass(new string[] { "equal-5" });
        }
        catch (Exception ex)
        {
            ShowErrorMessage(ex);
        }
    }
    protected async Task NavigateToEntry(int? stockHeaderId, int DocTypeId)
    {
        // Dispatches on document type to a transaction modal. Stock adjustment, time stock
        // adjustment and transfer open unconditionally. Every other type opens only when its
        // PODictionary entry equals V2, ignoring case. The id concatenation pattern always matches
        // a string, so that entry alone decides. Unlisted types do nothing.
        HeaderId = stockHeaderId;
        #region Stock Adjustment
        if (DocTypeId == QuavotoUtil.DocumentTypeStockCorrective)
        {

            await OpenTransactionDetailsModal("StockAdjustmentsV2", new { stockHeaderId = HeaderId });
        }
        #endregion Stock Adjustment

        #region Time Stock Adjustment
        if (DocTypeId == QuavotoUtil.DocumentTypeTimeStockCorrective)
        {

            await OpenTransactionDetailsModal("TimeStockAdjustmentsV2", new { stockHeaderId = HeaderId });
        }
        #endregion Time Stock Adjustment

        #region StockTransfer
        if (DocTypeId == QuavotoUtil.DocumentTypeInventoryTransfer)
        {

            await OpenTransactionDetailsModal("StockTransferV2", new { stockHeaderId = HeaderId });
        }
        #endregion StockTransfer
        #region Grn
        if (DocTypeId == QuavotoUtil.DocumentTypeGRN)
        {
            if (QuavotoUtil.DocumentTypeGRN.ToString() + HeaderId is string id && PODictionary != null && PODictionary["grn"]?.ToLower() == "V2".ToLower())
            {
                await OpenTransactionDetailsModal("GrnV2", new { headerId = HeaderId });

            }

        }
        #endregion grn

        #region Grn Return
        if (DocTypeId == QuavotoUtil.DocumentTypeGRNReturn)
        {
            // A GRN return first loads its stock transaction header. HeaderId is then replaced by
            // the first detail's PurchaseReturnStockHeaderId, and that value is passed as grnId.
            var td = await Http.GetFromJsonAsync<StockTransactionHeader>($"api/Grn/getStockTransHeader?TransId={HeaderId}&CompanyId={CompanyId}");
            HeaderId = td.StockTransactionDetails.FirstOrDefault().PurchaseReturnStockHeaderId;

            if (QuavotoUtil.DocumentTypeGRNReturn.ToString() + HeaderId is string id && PODictionary != null && PODictionary["grnreturn"]?.ToLower() == "V2".ToLower())
            {
                await OpenTransactionDetailsModal("PurchaseReturnV2", new { grnId = HeaderId });
                return;
            }

        }
        #endregion Grn Return

        #region PO
        if (QuavotoUtil.DocumentTypePurchaseOrder == DocTypeId)
        {
            if (QuavotoUtil.DocumentTypePurchaseOrder.ToString() + HeaderId is string id && PODictionary != null && PODictionary["purchaseorder"]?.ToLower() == "V2".ToLower())
            {
                await OpenTransactionDetailsModal("PurchaseOrderV2", new { iD = HeaderId });


            }
            return;

        }
        #endregion PO

        #region PO Return
        if (QuavotoUtil.DocumentTypePurchaseReturn == DocTypeId)
        {
            if (QuavotoUtil.DocumentTypePurchaseReturn.ToString() + HeaderId is string id && PODictionary != null && PODictionary["purchasereturn"]?.ToLower() == "V2".ToLower())
            {
                await OpenTransactionDetailsModal("PurchaseReturnV2", new { iD = HeaderId });
                return;

            }


        }
        #endregion PO Return
        #region SaleOrder
        if (DocTypeId == QuavotoUtil.DocumentTypeSaleOrder)
        {
            if (QuavotoUtil.DocumentTypeSaleOrder.ToString() + HeaderId is string id && PODictionary != null && PODictionary["sales"]?.ToLower() == "V2".ToLower())
            {
                // A sale order with at least one invoice opens as a sales invoice flagged
                // fromSalesOrder. With a null or empty invoice list, the order itself opens.
                var saleInvoiceHeaderDetails = await Http
                    .GetFromJsonAsync<List<SalesInvoiceHeader>>($"api/Invoice/GetSalesInvoiceHeaderBySalesHeaderId?salesHeaderId={HeaderId}&CompanyId={CompanyId}&all=true");

                if (saleInvoiceHeaderDetails == null || saleInvoiceHeaderDetails.Count == 0)
                {
                    await OpenTransactionDetailsModal("SalesOrderHeaderV2", new { iD = HeaderId });

                    return;
                }
                else

                    await OpenTransactionDetailsModal("SalesInvoiceV2", new { iD = HeaderId, fromSalesOrder = true });
            }
            return;
        }
        #endregion SaleOrder
        #region invoice
        if (DocTypeId == QuavotoUtil.DocumentTypeSaleInvoice)
        {
            if (QuavotoUtil.DocumentTypeSaleInvoice.ToString() + HeaderId is string id && PODictionary != null && PODictionary["salesinvoice"]?.ToLower() == "V2".ToLower())
            {

                await OpenTransactionDetailsModal("SalesInvoiceV2", new { iD = HeaderId, fromSalesOrder = false });

            }

        }
        #endregion invoice
        #region sales return
        if (QuavotoUtil.DocumentTypeSalesReturn == DocTypeId)
        {
            if (QuavotoUtil.DocumentTypeSalesReturn.ToString() + HeaderId is string id && PODictionary != null && PODictionary["salesreturn"]?.ToLower() == "V2".ToLower())
            {

                await OpenTransactionDetailsModal("CreditNoteV2", new { iD = HeaderId });

            }

        }
        #endregion sales return


    }
    protected ApiResult ValidatingGridColumnsForExport(GridExcelHeaderQueryCellInfoEventArgs<ProductHistory> args)
    {
        // Fields in the list fail with "Column Not Used". The exception is StockQuantity, which
        // passes while IsLoc is false. Fields not in the list always pass.
        ApiResult status = new ApiResult() { Succeeded = true };
        if (args.Column.Field == "Qty" || args.Column.Field == "FreeOfCost" || args.Column.Field == "GrossAmount" || args.Column.Field == "StockQuantity" || args.Column.Field == "UnitCost" || args.Column.Field == "TotalCost" || args.Column.Field == "UnitName" || args.Column.Field == "CurrencyName" || args.Column.Field == "BalanceQty" || args.Column.Field == "SupplierName" || args.Column.Field == "CreatedByUserName" || args.Column.Field == "SalesRepName" || args.Column.Field == "CityName" || args.Column.Field == "JobOrderName" || args.Column.Field == "JobOrderVersionNo" || args.Column.Field == "CommittedQty" || args.Column.Field == "DamageQty" || args.Column.Field == "PlantId" || args.Column.Field == "Price" || args.Column.Field == "DoesRequireSerial" || args.Column.Field == "TransactionDetailReferenceTypeName" || args.Column.Field == "TargetLocationName" || args.Column.Field == "DocumentStatusId" || args.Column.Field == "ApprovedByUserName" || args.Column.Field == "ReferenceNumber")
        {
            if (IsLoc && args.Column.Field == "CompanyStockQty")
            {
                return status;
            }
            if (!IsLoc && args.Column.Field == "StockQuantity")
            {
                return status;
            }


            status.Succeeded = false;
            status.ErrorMessage = "Column Not Used";
        }
        return status;
    }
    #endregion

    #region Functions

    protected ApiResult ValidateCheckBox(CheckBoxChangeEventArgs<bool> args)
    {
        // Accepts every checkbox change.
        ApiResult status = new ApiResult() { Succeeded = true };

        return status;
    }
    protected async Task NavigateToProduct()
    {
        // Needs productForSearch to be set. The company id is stored as the next page's arguments,
        // then the product index page opens by product id.
        var navigationArgs = new NavigationArgs
        {
            TableId = productForSearch.ProductId,

        };
        PreviousPageArgs = Caller.SelectedCompanyId.ToString();
        NavigationManager.NavigateTo($"{StaticVariable.FormLink}Product-Index/" + navigationArgs.TableId, false);
    }
    protected async Task NavigateToServices()
    {
        // Does nothing for master products; otherwise it navigates like NavigateToProduct, but to
        // the services index page.
        if (IsMaster == false)
        {
            var navigationArgs = new ViewModels.AccountingViewModels.NavigationArgs
            {
                TableId = productForSearch.ProductId

            };
            PreviousPageArgs = Caller.SelectedCompanyId.ToString();
            NavigationManager.NavigateTo($"{StaticVariable.FormLink}Your-Services-Index/" + navigationArgs.TableId, false);
        }
    }

    //Helper Methods
    protected async Task ShowSearchModal()
    {
        // Closes the choose-product prompt before opening the search. searchProductComponent is
        // captured by the render tree, which renders it on every pass.
        ShowPopUp = false;
        await searchProductComponent.ShowSearchModal();
    }
    #endregion
    protected async Task SaveSearchedProduct(ProductForSearch productForSearch)
    {
        // Callback from the search component. It adopts the chosen product's id and SKU, loads its
        // menu permissions, then refreshes the grid and totals. Unlike LoadAndShowProduct, it
        // keeps the current date range and does not check IsMaster.
        ProductId = productForSearch.ProductId;
        Sku = productForSearch.Sku;
        this.productForSearch = productForSearch;
        _previousSku = Sku;
        MenuPermissions = await base.GetMenuIndexPermissionByProductId(productForSearch.ProductId);
        if (Grid != null)
            await Grid.Refresh();
        await GridDataBind();
        await GetTotals();
    }
    bool ShowProductDetailsModal { get; set; } = false;
    SfDialog ProductDetailsModal { get; set; }
    protected bool rtl = false;
    public string DateFormat
    {
        get
        {
            // For the company equal to CompanyItalyId, each read replaces the thread's current
            // culture with a copy using the invariant short date pattern (MM/dd/yyyy). That change
            // stays on the thread and affects later culture-based formatting there. Other
            // companies get the current culture's pattern unchanged.
            var d = System.Threading.Thread.CurrentThread.CurrentCulture;
            if (Caller.SelectedCompanyId == StaticVariable.CompanyItalyId)
            {
                CultureInfo newCulture = new CultureInfo(d.Name);
                newCulture.DateTimeFormat.ShortDatePattern = CultureInfo.InvariantCulture.DateTimeFormat.ShortDatePattern;
                System.Threading.Thread.CurrentThread.CurrentCulture = newCulture;

            }
            return System.Threading.Thread.CurrentThread.CurrentCulture.DateTimeFormat.ShortDatePattern;
        }

    }
    protected void OnGridActionBegin(ActionEventArgs<ProductHistory> args)
    {
        OnGridActionHelp(args);
    }

    /// <summary>
    /// The ids here are the strings ToolbarClickHandler compares against.
    /// </summary>
    protected List<Syncfusion.Blazor.Grids.ItemModel> Toolbaritems = new List<Syncfusion.Blazor.Grids.ItemModel>() {
        new Syncfusion.Blazor.Grids.ItemModel() { Text = "Excel Export", TooltipText = "Excel Export", PrefixIcon = "e-excelexport", Id = "ProductHistoryGrid_excelexport", Tag ="customtag" },
        new Syncfusion.Blazor.Grids.ItemModel() { Text = "PDF Export", TooltipText = "PDF Export", PrefixIcon = "e-pdfexport", Id = "ProductHistoryGrid_pdfexport", Tag ="customtag" }
    };
    protected string ValidateQty(double num)
    {
        // Zero counts as positive: -0.5 gives "number negative-number", while 0 gives "number
        // positive-number". Both class sets are defined in the page CSS.
        if (num < 0)
        {
            return "number negative-number";
        }
        return "number positive-number";
    }

    /// <summary>
    /// Adds the translation for each key whose name matches a property of the values object, then
    /// shows the modal. Entries accumulate across calls, and a key that is already present gets its
    /// value replaced.
    /// </summary>
    protected async Task OpenTransactionDetailsModal(string page, object values)
    {
        foreach (var item in languageHelper.Translate)
        {
            // Matching is by reflected property names, so new { iD = 5 } only picks translation
            // keys whose Name is iD.
            if (values.GetType().GetProperties().Any(p => p.Name == item.Key.Name))
            {
                if (ModalDictionary != null)
                {
                    ModalDictionary[item.Key.Value] = item.Value;
                }
                else
                {
                    ModalDictionary = new Dictionary<string, string>();
                    ModalDictionary[item.Key.Value] = item.Value;
                }
            }
        }
        // TransactionDetailsModal is the instance captured during rendering, so this needs at
        // least one completed render.
        await TransactionDetailsModal.Show(page, values, ModalDictionary);
    }

    protected async Task CloseModal()
    {
        // Closes the transaction modal first, then runs the inherited Cancel.
        TransactionDetailsModal.Close();
        Cancel();
    }
    /// <summary>
    /// Created on first use by OpenTransactionDetailsModal and kept for the component's lifetime.
    /// </summary>
    IDictionary<string, string>? ModalDictionary { get; set; }
}
