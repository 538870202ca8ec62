using System.Globalization;
using System.Text.Json;
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.AccountingServices.Contracts;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.InventoryServices;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Popups;
using TransactionHeader = EldeLin.Domain.InventoryQuavoto.TransactionHeader;
using PricingType = EldeLin.Domain.InventoryQuavoto.Product.PricingType;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions;

/// <summary>
/// The details page of a document saved as one record (TMaster) through api/{Controller}, the
/// controller named by TMaster less "MasterRecord": its header (THeader), the lines (TDetail) of
/// its details grid, its status (1 draft, 2 approved, 21 deleted), the user's permissions and the
/// screen's texts. The page loads and saves the document; this class approves, unapproves,
/// deletes and discards it, and keeps the grid, the actions popup and the product search.
/// </summary>
public class STDetailsVM<TMaster, THeader, TDetail> : CommonTransactionFunctions<THeader, TDetail>, IDisposable
    where THeader : TransactionHeader, new()
{
    [Inject] public HttpClientHelper httpClientHelper { get; set; } = null!;
    [Inject] public IGrnService GrnService { get; set; } = null!;
    [Inject] public IPriceGroupService PriceGroupService { get; set; } = null!;
    [Inject] public IUserLocationAccessService UserLocationAccessService { get; set; } = null!;
    [Inject] public ICurrencyService CurrencyService { get; set; } = null!;
    [Inject] public SharedAuthService SharedAuthService { get; set; } = null!;
    [Inject] public ISyncLocalStorageService SyncLocalStorage { get; set; } = null!;

    /// <summary>The document's id from the route; 0 opens a new document.</summary>
    [Parameter] public int POId { get; set; }
    /// <summary>Prints the document after it is saved or approved.</summary>
    [Parameter] public bool AutoPrintOnSave { get; set; }

    #region Document
    public THeader Header { get; set; } = new();
    /// <summary>The header as it was opened or last saved; Discard returns to it.</summary>
    public THeader newHeader { get; set; } = new();
    public int Id { get; set; }
    public bool isNew => Id == 0;
    public ServiceResponse<TMaster> Response { get; set; }
    public ParameterWrapper Wrapper { get; set; }
    public PagePermission RecordPermission { get; set; }
    public Dictionary<string, string> PODictionary { get; set; } = new();

    protected string Controller => typeof(TMaster).Name.Replace("MasterRecord", "");
    public DocumentApiService _Service => service ??= new DocumentApiService(httpClientHelper, _ToastService, Controller);
    private DocumentApiService service;
    public TransactionsService TransactionsService => new(_Service);
    public PageNotifications NotificationService => new(_ToastService, TranslateTxt);
    public BrowserCache CacheStorageAccessor => new(SyncLocalStorage);

    /// <summary>The table of the document's headers and its serial numbers' column, for the next numbers.</summary>
    public string StockTransactionHeaderTableName => Controller;
    public string SerialColumnName => "SerialNumber";
    /// <summary>The browser's cache keys of the document's lines and header.</summary>
    public string StokGenerator => $"{ScreenCode}-{DocumentTypeId}-Details";
    public string StockHeaderGenerator => $"{ScreenCode}-{DocumentTypeId}-Header";
    public HttpMethods FormAction => isNew ? HttpMethods.Post : HttpMethods.Put;
    #endregion

    #region State
    public bool IsChangesHappend { get; set; }
    public bool IsApproved { get; set; }
    public bool IsEditing { get; set; } = true;
    public bool EnableDetailsEdit { get; set; } = true;
    public bool EnableDetailsAdding { get; set; } = true;
    public bool PdfButtonClicked { get; set; }
    public List<PriceGroups> priceGroups { get; set; } = new();
    public PriceGroups ChoosenPriceGroup { get; set; }
    public PricingType ChoosenPricingType { get; set; }
    public SfTooltip ActionTooltip { get; set; } = new();
    public SearchProductComponent SearchModal { get; set; } = new();
    public ExcelExport<TDetail> ExcelExportComp { get; set; }
    public ProductExcel productExcelParameters { get; set; } = new();
    #endregion

    /// <summary>
    /// Before the page starts: the route's values, the user's permissions on the screen, its texts,
    /// the unapprove policy and the number format of the company's currency.
    /// </summary>
    public override async Task SetParametersAsync(ParameterView parameters)
    {
        parameters.SetParameterProperties(this);
        if (Wrapper == null)
        {
            Wrapper = new ParameterWrapper(parameters.ToDictionary(), POId);
            Perms = await authService.GetUserScreenPerms(ScreenCode);
            RecordPermission = new PagePermission(Perms);
            PODictionary = await GrnService.GetDictionary((int)ModulesEnum.fmgr_purchase_order) ?? new();
            AllowUnapprove = (await PolicyService.getSinglePolicy((byte)AdminPolicies.AllowUnapproveDocuments))?.PolicyValue == true;
            var currencyList = (await CurrencyService.GetCurrencies()).ToList();
            var currency = currencyList.FirstOrDefault(c => c.Id == SharedAuthService.ActiveCompany?.MainCurrencyId) ?? currencyList.FirstOrDefault();
            decimalPlaces = currency?.DecimalPlaces ?? 2;
            NumberFormatString = UserCurrencyFormat = GetFormatString(decimalPlaces);
        }
        await base.SetParametersAsync(ParameterView.Empty);
    }

    /// <summary>Once the page has opened its document, keeps it as it was opened for Discard.</summary>
    protected override void OnParametersSet()
    {
        if (!opened)
        {
            opened = true;
            newHeader = Copy(Header);
        }
    }
    private bool opened;
    private byte decimalPlaces = 2;

    public string TranslateTxt(string Txt) => PODictionary.GetValueOrDefault(Txt) ?? Txt;

    /// <summary>Rounds to the decimal places of the company's currency.</summary>
    public double Round(double value) => Math.Round(value, decimalPlaces);

    public void ShowSave()
    {
        IsChangesHappend = true;
        StateHasChanged();
    }

    /// <summary>Draft (1) documents are edited; approved (2), closed (3) and deleted (21) ones are only viewed.</summary>
    public void InitPreviewMode(byte statusId)
    {
        IsApproved = statusId is 2 or 3 or 21;
        IsEditing = EnableDetailsEdit = EnableDetailsAdding = !IsApproved;
    }

    public async Task LoadPriceGroups()
    {
        priceGroups = (await PriceGroupService.getPriceGroups())?.ToList() ?? new();
    }

    public async Task LoadLocations()
    {
        UserLocations = (await UserLocationAccessService.GetUserLocations(false))?.ToList() ?? new();
    }

    #region Saving
    /// <summary>Saves the document; the page sends it.</summary>
    protected virtual Task STSave(bool closeAfterSave = true) => Task.CompletedTask;

    /// <summary>A document needs a date and at least one line with a product.</summary>
    public bool Validate()
    {
        if (Header.DocumentDate == null)
        {
            _ToastService.ShowWarning(TranslateTxt("Please choose date first"));
            return false;
        }
        if (GridComp?.DataSource?.Any() != true)
        {
            _ToastService.ShowWarning(TranslateTxt("Please add products"));
            return false;
        }
        return true;
    }

    /// <summary>Commits the grid's pending edits to the lines, saves, and keeps what was saved for Discard.</summary>
    public async Task SaveBatchHandler()
    {
        await GridCurrentValidation();
        await STSave();
        newHeader = Copy(Header);
    }

    public async Task GridCurrentValidation()
    {
        if (DetailsGrid != null)
            await DetailsGrid.EndEditAsync();
    }

    /// <summary>Redraws the lines, whose templates work their discounts and prices out again.</summary>
    public async Task AfterCalculationsDiscountProcess()
    {
        if (DetailsGrid != null)
            await DetailsGrid.Refresh();
        StateHasChanged();
    }

    public async Task Discard()
    {
        if (DetailsGrid != null)
            await DetailsGrid.CloseEditAsync();
        Header = Copy(newHeader);
        InitPreviewMode(Header.DocumentStatusId);
        IsChangesHappend = false;
    }

    /// <summary>Back to the document list; with unsaved changes the user confirms first, unless saved is true.</summary>
    public async Task CloseAction(bool saved)
    {
        if (!saved && IsChangesHappend)
        {
            await _ConfirmationService.ShowConfirmation(() => { NavigationManager.NavigateTo(BaseRoute); return Task.CompletedTask; },
                TranslateTxt("Discard Changes"), "", TranslateTxt("Yes"), TranslateTxt("No"));
            return;
        }
        NavigationManager.NavigateTo(BaseRoute);
    }

    /// <summary>Shows the saved document as a PDF.</summary>
    public async Task Preview()
    {
        string printed = $"api/{Controller}/Header/{Id}";
        var pdf = await _Service.Get<string>(printed, Helper.Helpers.ExceptionHandler.GetOperations(HttpMethods.Get, "IsPrint=true"));
        if (pdf.Status)
            await JSRuntime.InvokeVoidAsync("openPdfViewerUsingBlob", pdf.Data);
    }
    #endregion

    #region Status
    /// <summary>Approval acts on the saved document: the server sets status 2.</summary>
    public async Task Approve()
    {
        var result = await _Service.Change<THeader>("Approve", Id, Helper.Helpers.ExceptionHandler.GetOperations(HttpMethods.Put));
        if (!result.Status)
            return;
        Header.DocumentStatusId = 2;
        newHeader = Copy(Header);
        InitPreviewMode(Header.DocumentStatusId);
        _ToastService.ShowSuccess(TranslateTxt("Document Approved"));
        if (AutoPrintOnSave)
            await Preview();
    }

    public async Task UnApprove()
    {
        var result = await _Service.Change<THeader>("UnApprove", Id, Helper.Helpers.ExceptionHandler.GetOperations(HttpMethods.Put));
        if (!result.Status)
            return;
        Header.DocumentStatusId = 1;
        newHeader = Copy(Header);
        InitPreviewMode(Header.DocumentStatusId);
    }

    public bool CheckShowDelete() => Perms.ContainsKey("DELETE") && !IsChangesHappend && !isNew && Header.DocumentStatusId == 1;

    /// <summary>The server marks the document deleted (status 21); the page goes back to the list.</summary>
    public async Task DeleteHeader()
    {
        var result = await _Service.Delete<THeader>(Id, Helper.Helpers.ExceptionHandler.GetOperations(HttpMethods.Delete));
        if (result.Status)
            await CloseAction(true);
    }
    #endregion

    #region Grid
    /// <summary>The toolbar's Add is refused while adding is not allowed; Actions opens the actions popup.</summary>
    public async Task STOnToolbarClick(ClickEventArgs args, bool allowAdding)
    {
        if (args.Item.Id == DetailsGrid?.ID + "_add" && !allowAdding)
        {
            args.Cancel = true;
        }
        else if (args.Item.Id == TranslateTxt("Actions"))
        {
            args.Cancel = true;
            await ExportIntoExcelPopUp();
        }
    }

    /// <summary>Opens the actions popup, which holds the Excel export of the selected lines.</summary>
    public async Task ExportIntoExcelPopUp()
    {
        await ActionTooltip.OpenAsync();
    }

    public async Task CloseActionSplit()
    {
        await ActionTooltip.CloseAsync();
    }

    public SfGrid<TDetail> GetActiveGrid() => DetailsGrid!;

    /// <summary>
    /// Deletes the selected lines through the grid (the page's OnBatchDelete takes them off the
    /// document); an approved document's lines are not deleted.
    /// </summary>
    public async Task DeleteSelectedRecords()
    {
        if (IsApproved)
        {
            NotificationService.DisplayToast(TranslateTxt("PO Is Approved"), ToastType.Error);
            return;
        }
        await DetailsGrid!.DeleteRecordAsync();
        await DetailsGrid.EndEditAsync();
        await ActionTooltip.CloseAsync();
        IsChangesHappend = true;
    }

    /// <summary>Opens the product search; the product picked comes back through the page's OnProductSelected.</summary>
    public async Task ShowProductSearchModel(TDetail detail)
    {
        await SearchModal.Open();
    }
    #endregion

    private static THeader Copy(THeader header) => JsonSerializer.Deserialize<THeader>(JsonSerializer.Serialize(header));

    /// <summary>The base holds nothing to release; a page releases what it keeps.</summary>
    public virtual void Dispose()
    {
    }
}

public enum ToastType
{
    Success,
    Info,
    Warning,
    Error,
}

/// <summary>The page's toasts; an empty success message says the document was saved.</summary>
public class PageNotifications
{
    private readonly IToastService toast;
    private readonly Func<string, string> translate;

    public PageNotifications(IToastService toast, Func<string, string> translate)
    {
        this.toast = toast;
        this.translate = translate;
    }

    public void DisplayToast(string message, ToastType type)
    {
        switch (type)
        {
            case ToastType.Success:
                toast.ShowSuccess(string.IsNullOrEmpty(message) ? translate("Document Saved") : message);
                break;
            case ToastType.Info:
                toast.ShowInfo(message);
                break;
            case ToastType.Warning:
                toast.ShowWarning(message);
                break;
            default:
                toast.ShowError(message);
                break;
        }
    }
}

/// <summary>The values a page was opened with, by name; the document's id (POId) is also under Id.</summary>
public class ParameterWrapper
{
    private readonly IReadOnlyDictionary<string, object> body;

    public ParameterWrapper(IReadOnlyDictionary<string, object> parameters, int documentId)
    {
        body = new Dictionary<string, object>(parameters, StringComparer.OrdinalIgnoreCase) { ["Id"] = documentId };
    }

    /// <summary>The named values as text, joined with commas.</summary>
    public string GetBody(string[] names)
    {
        return string.Join(",", names.Select(name => Convert.ToString(body.GetValueOrDefault(name), CultureInfo.InvariantCulture)));
    }
}

/// <summary>What the user may do on a screen, from the screen's permissions (VIEW, ADD, EDIT, DELETE).</summary>
public class PagePermission
{
    public PagePermission(Dictionary<string, string> perms)
    {
        AllowView = perms.ContainsKey("VIEW");
        AllowAdd = perms.ContainsKey("ADD");
        AllowEdit = perms.ContainsKey("EDIT");
        AllowDelete = perms.ContainsKey("DELETE");
    }

    public bool AllowView { get; }
    public bool AllowAdd { get; }
    public bool AllowEdit { get; }
    public bool AllowDelete { get; }
}

/// <summary>Items a page keeps in the browser's storage, each under its area's name.</summary>
public class BrowserCache
{
    private readonly ISyncLocalStorageService storage;

    public BrowserCache(ISyncLocalStorageService storage) => this.storage = storage;

    public void RemoveItem(string key, string area) => storage.RemoveItem($"{area}:{key}");
}

public static class ApplicationConsts
{
    public static class LocalStorage
    {
        public const string User = "User";
    }
}
