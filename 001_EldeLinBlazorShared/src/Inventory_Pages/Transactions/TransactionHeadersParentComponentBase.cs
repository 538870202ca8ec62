/*
 * Backs a Blazor page that lists transaction headers in a Syncfusion grid, shaped by
 * DocumentTypeId, ScreenCode and BaseRoute. OnInitializedAsync loads policies, a translation
 * dictionary, document statuses and types, company and user locations and screen permissions, and
 * sets Render to true only as its last step. User actions either navigate to a new or existing
 * header with a ServicesOnly query parameter, or build a Query that goes to the parent through the
 * Query callback or is kept in GridQuery. Grid filter actions are intercepted: operator lists are
 * swapped before a filter menu opens, and filters on some columns are cancelled and replaced with
 * a filter column built from HeaderFilter values.
 */
using Microsoft.AspNetCore.Components;
using EldeLin.Application.Shared.Extensions;
using EldeLin.Application.Shared.Helpers;
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.InventoryServices;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.Grids;
using System.Text.Json;
using Blazored.Toast.Services;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions;

public class TransactionHeadersParentComponentBase : ComponentBase
{
    /// <summary>
    /// Static, so all instances of this component share it; OnInitializedAsync replaces it with the
    /// StockDictionary lookup of its current value.
    /// </summary>
    public static string EqualTxt { get; set; } = "Equal";
    public static string ContainsTxt { get; set; } = "Contains";

    /// <summary>
    /// Set to true in OnInitializedAsync for every DocumentTypeId except 1, 4 and 31.
    /// </summary>
    public bool TotalAmountVisibility;

    [Inject]
    public ILocationService LocationService { get; set; }

    [Inject]
    public SharedAuthService Srv_SharedAuthService { get; set; }

    [Inject]
    public NavigationManager Srv_NavigationManager { get; set; }

    [Inject]
    public IPurchaseOrderService PurchaseOrderService { get; set; }

    [Inject]
    public IGrnService GrnService { get; set; }

    [Inject]
    public IUserLocationAccessService UserLocationAccessService { get; set; }

    [Inject]
    public IAuthService authService { get; set; }

    [Inject]
    public IPolicySetupService PolicyService { get; set; }

    [Inject]
    public Blazored.Toast.Services.IToastService _ToastService { get; set; }

    /// <summary>
    /// CallerId 4 changes behaviour: RowDoubleClick hands the reference number to ReferenceNumber
    /// instead of navigating, and FilterIsApprovedOnly acts only for this value.
    /// </summary>
    [Parameter]
    public int CallerId { get; set; } = 1;

    [Parameter]
    public RenderFragment<Dictionary<string, string>>? GridDiv { get; set; }

    [Parameter]
    public RenderFragment? ExtraColumns { get; set; }
    /// <summary>
    /// Receives the Query built by OnSearch.
    /// </summary>
    [Parameter]
    public EventCallback<Query> Query { get; set; }

    [Parameter]
    public List<DocStatuses> FilteredDocStatusesId { get; set; } = new List<DocStatuses>();

    [Parameter]
    public byte DocumentTypeId { get; set; }

    [Parameter]
    public bool ShowSupplier { get; set; } = true;

    [Parameter]
    public bool IsAssets { get; set; } = false;

    [Parameter]
    public bool ServicesOnly { get; set; } = false;

    [Parameter, EditorRequired]
    public string ScreenCode { get; set; } = string.Empty;

    /// <summary>
    /// Raised from RowDoubleClick when CallerId is 4 and a reference number is given.
    /// </summary>
    [Parameter]
    public EventCallback<string> ReferenceNumber { get; set; }

    /// <summary>
    /// First path segment of the New and per-header routes; for example, BaseRoute "Grn" gives
    /// "/Grn/New?ServicesOnly=False".
    /// </summary>
    [Parameter, EditorRequired]
    public string BaseRoute { get; set; } = string.Empty;

    [Parameter]
    public string DataUrl { get; set; } = string.Empty;

    /// <summary>
    /// Supplies the values that FilterGrid puts into grid filters; ChangeInCurrency writes its
    /// CurrencyId.
    /// </summary>
    public TransactionHeaderFilter HeaderFilter { get; set; } = new TransactionHeaderFilter();

    public List<DocumentTypeViewModel> DocumentsTypes { get; set; } = new List<DocumentTypeViewModel>();

    public Dictionary<string, string> StockDictionary { get; set; } = new Dictionary<string, string>();

    /// <summary>
    /// Null until OnInitializedAsync has awaited the permissions; RowDoubleClick requires a VIEW
    /// key.
    /// </summary>
    public Dictionary<string, string> Perms { get; set; }

    /// <summary>
    /// Uses the text as a key into StockDictionary; a missing key returns null, not the original
    /// text.
    /// </summary>
    public string TranslateTxt(string Txt)
    {
        return StockDictionary.GetValueOrDefault(Txt);
    }

    public bool Render { get; set; }

    /// <summary>
    /// Both ClearFiltering and CreateNewFilter dereference this grid, so it must be attached before
    /// they run.
    /// </summary>
    public SfGrid<TransactionHeaderParentView> GrnGrid { get; set; }
    public List<DocumentStatus> DocumentStatuses { get; set; }
    /// <summary>
    /// Subset of DocumentStatuses chosen by DocumentTypeId in OnInitializedAsync.
    /// </summary>
    public List<DocumentStatus> DocumentStatusesPO { get; set; }
    public List<LocationViewModel> Locations { get; set; } = new List<LocationViewModel>();
    public List<UserLocationAccessView> UserLocations { get; set; }

    public bool AllowVoucherDeletion { get; set; } = false;
    public bool AllowQuickTransfer { get; set; } = false;
    public bool IsCustomer { get; set; } = false;
    public TransactionDetailsModal TransactionDetailsModal { get; set; }

    /// <summary>
    /// Defaults to 10 and is replaced by policy 5's BatchSize when that is not null.
    /// </summary>
    public double PageSize { get; set; } = 10;
    protected override async Task OnInitializedAsync()
    {

        var deleteVoucherPolicy = await PolicyService.getSinglePolicy(17);
        AllowVoucherDeletion = deleteVoucherPolicy.PolicyValue;
        if (DocumentTypeId == 11)
        {
            var allowQuickTransfer = await PolicyService.getSinglePolicy(36);
            AllowQuickTransfer = allowQuickTransfer.PolicyValue;
        }
        var pageSize = await PolicyService.getSinglePolicyV2(5);
        PageSize = (pageSize.BatchSize) ?? 10;
        // The six service calls are all started before any is awaited, so they can run at the same
        // time; each is then awaited in turn.
        var getStockDictionaries = GrnService.GetDictionary(169);
        var getDocumentStatues = PurchaseOrderService.getAllDocumentStatus();
        var getDocumentTypes = PurchaseOrderService.getDocumentTypes();
        var LocationQuery = LocationService.GetCompanyLocations();
        var getLocations = UserLocationAccessService.GetUserLocations(!IsAssets && !ServicesOnly);
        var getPermissions = authService.GetUserScreenPerms(ScreenCode);

        // StockDictionary has to be filled before the TranslateTxt calls at the end of this
        // method.
        var dic = await getStockDictionaries;

        StockDictionary = dic;

        DocumentStatuses = (await getDocumentStatues).ToList();
        // Statuses 21 and 1 are kept for every document type and the branches add more; for
        // example, DocumentTypeId 15 gives 21, 1 and 6, and a type that matches no branch gives
        // 21, 1 and 8.
        List<int> filterIds = new List<int>() { 21, 1 };

        if (DocumentTypeId == 11 || DocumentTypeId == 12)
        {
            filterIds.Add(16);
            filterIds.Add(17);
        }
        else if (DocumentTypeId == 15 || DocumentTypeId == 16)
        {
            filterIds.Add(6);
        }
        else if (DocumentTypeId.CheckDocumentTypeMultiple(new List<DocTypes>() {
            DocTypes.GRN,
            DocTypes.ClearingVendorConsignment,
            DocTypes.Beginning_Inventory,
            DocTypes.WS_Beginning_Inventory,
            DocTypes.AdjustStockIncrease,
            DocTypes.AdjustStockDecrease,
            DocTypes.ConsignmentStock
        }))
        {
            // Reached for the DocTypes listed in the CheckDocumentTypeMultiple call.
            filterIds.Add(2);
            filterIds.Add(3);
        }
        else
        {
            filterIds.Add(8);
        }


        // Ids in filterIds that match no loaded status are simply dropped.
        DocumentStatusesPO = DocumentStatuses.Where(x => filterIds.Contains(x.Id)).ToList();

        DocumentsTypes = (await getDocumentTypes).ToList();

        var loca = await LocationQuery;

        Locations = loca.ToList();

        UserLocations = (await getLocations).ToList();
        var getPerms = await getPermissions;
        Perms = getPerms;

        if (DocumentTypeId != 1 && DocumentTypeId != 4 && DocumentTypeId != 31)
        {
            TotalAmountVisibility = true;
        }

        // True only for the five listed DocumentTypeId values.
        IsCustomer = (DocumentTypeId == 27 || DocumentTypeId == 30 || DocumentTypeId == 21 ||
            DocumentTypeId == 25 || DocumentTypeId == 44);

        // A key missing from StockDictionary sets the static text to null.
        EqualTxt = TranslateTxt(EqualTxt);
        ContainsTxt = TranslateTxt(ContainsTxt);
        Render = true;
    }
    /// <summary>
    /// Stops with a translated warning toast if the user has no locations, or if the document type
    /// is a transfer while the active company has cost centres disabled; otherwise navigates to the
    /// New route carrying ServicesOnly.
    /// </summary>
    public void AddNewHeader()
    {
        // check if user has delivery location
        if (UserLocations.IsNullOrEmpty()) { _ToastService.ShowWarning(TranslateTxt("User have no delivery locations")); return; }

        if (DocumentTypeId.IsTransfer() && !Srv_SharedAuthService.ActiveCompany.EnableCostCenteres)
        {
            _ToastService.ShowWarning(TranslateTxt("Unable to create transfer, please enable cost centers"));
            return;
        }

        string newUrl = $"/{BaseRoute}/New";

        List<ParameterFromQuery> parameterFromQueries = new List<ParameterFromQuery>()
        {
            new ParameterFromQuery()
            {
                ParameterName = "ServicesOnly", ParameterValue = ServicesOnly
            }
        };

        var url = GetUrlWithQueryParameter($"{newUrl}", parameterFromQueries);

        // Passing false navigates within the app without forcing a full page reload.
        Srv_NavigationManager.NavigateTo(url, false);
    }
    /// <summary>
    /// Appends "?" to baseUrl and then name=value pairs joined with "&amp;", each value written
    /// with ToString; a null value leaves an empty value, and an empty list leaves a trailing "?".
    /// For example, "/x/5" with ServicesOnly true becomes "/x/5?ServicesOnly=True".
    /// </summary>
    public static string GetUrlWithQueryParameter(string baseUrl, List<ParameterFromQuery> parameterFromQueries)
    {
        baseUrl = baseUrl + "?";

        string allParameter = string.Empty;

        foreach (var (index, item) in parameterFromQueries.Enumerate())
        {
            string result = item.ParameterName + "=" + item.ParameterValue?.ToString();

            // Puts "&" before every pair except the first.
            if (allParameter.Length > 0)
            {
                allParameter += "&";
            }
            allParameter += result;
        }


        return baseUrl + allParameter;
    }

    /// <summary>
    /// With CallerId 4 the reference number goes to the ReferenceNumber callback and no navigation
    /// happens, and a null reference number does nothing. Otherwise navigation to the header's
    /// route happens only when Perms has a VIEW key.
    /// </summary>
    public void RowDoubleClick(int headerId, string refNumber = null)
    {

        if (CallerId == 4)
        {
            if (refNumber is null) return;
            ReferenceNumber.InvokeAsync(refNumber);
            return;
        }

        // Relies on OnInitializedAsync having set Perms.
        if (!Perms.ContainsKey("VIEW")) return;

        string baseUrl = $"/{BaseRoute}/{headerId}";

        //Service only
        List<ParameterFromQuery> parameterFromQueries = new()
        {
            new ParameterFromQuery()
            {
                ParameterName = "ServicesOnly", ParameterValue = ServicesOnly
            }
        };
        var url = GetUrlWithQueryParameter(baseUrl, parameterFromQueries);
        Srv_NavigationManager.NavigateTo(url, false);
    }

    public string GetGridId()
    {
        // For example, DocumentTypeId 3 with ScreenCode "S1" gives "Grn-3-S1", so the id differs
        // per document type and screen.
        return $"Grn-{DocumentTypeId}-{ScreenCode}";
    }

    public void ChangeInCurrency(Currencies args)
    {
        // Only stores the id; it takes effect the next time a CurrencyId filter action passes
        // through FilterGrid.
        HeaderFilter.CurrencyId = args.Id;
    }

    public Query GridQuery { get; set; }
    /// <summary>
    /// Replaces any previous GridQuery with a new Query that carries only the searchString
    /// parameter, passes it to the parent through the Query callback, and re-renders.
    /// </summary>
    public void OnSearch(string searchString)
    {
        GridQuery = new Query().AddParams("searchString", searchString);
        Query.InvokeAsync(GridQuery);
        StateHasChanged();
    }
    [Parameter]
    public List<WhereFilter> ExtraFilters { get; set; }

    /// <summary>
    /// Stores the query without notifying the parent, then requests a re-render.
    /// </summary>
    public void Filter(Query query)
    {
        GridQuery = query;
        StateHasChanged();
    }
    /// <summary>
    /// Acts only when CallerId is 4. Builds one DocumentStatusId equal predicate: status 2 for
    /// assets, otherwise Approved for DocumentTypeId 11 or 12, CheckedService for 15 and Received
    /// for the rest. It adds ExtraFilters, combines everything with WhereFilter.And and passes the
    /// query to Filter.
    /// </summary>
    public void FilterIsApprovedOnly()
    {
        if (CallerId == 4)
        {
            if (IsAssets)
            {
                var Newfilter = new WhereFilter();
                var filters = new List<WhereFilter>();
                filters.Add(new WhereFilter() { Condition = "or", Field = "DocumentStatusId", value = 2, Operator = "equal" });

                if (ExtraFilters is not null)
                {
                    filters.AddRange(ExtraFilters);
                }

                Newfilter = WhereFilter.And(filters);
                var query = new Query().Where(Newfilter);
                Filter(query);
            }
            else
            {
                var Newfilter = new WhereFilter();

                var filters = new List<WhereFilter>();

                if (DocumentTypeId == 11 || DocumentTypeId == 12)
                {
                    filters.Add(new WhereFilter() { Condition = "or", Field = "DocumentStatusId", value = (byte)DocStatuses.Approved, Operator = "equal" });
                }
                else if (DocumentTypeId == 15)
                {
                    filters.Add(new WhereFilter() { Condition = "or", Field = "DocumentStatusId", value = (byte)DocStatuses.CheckedService, Operator = "equal" });
                }
                else
                {
                    filters.Add(new WhereFilter() { Condition = "or", Field = "DocumentStatusId", value = (int)DocStatuses.Received, Operator = "equal" });
                }

                if (ExtraFilters is not null)
                {
                    filters.AddRange(ExtraFilters);
                }

                Newfilter = WhereFilter.And(filters);
                var query = new Query().Where(Newfilter);
                Filter(query);
            }
        }
    }

    public async Task ClearFiltering()
    {
        await GrnGrid.ClearFilteringAsync();
    }
    /// <summary>
    /// Single-option operator lists that OnActionBegin hands to the filter menu; their Text is read
    /// from the static text when each instance is created.
    /// </summary>
    public List<object> CustomIDOperator = new List<object>() { new Operators { Text = EqualTxt, Value = "equal" } };
    public List<object> CustomIDOperatorForVoucher = new List<object>() { new Operators { Text = ContainsTxt, Value = "contains" } };
    /// <summary>
    /// Before a filter menu opens, every column except DocumentDate, ItemCounts and
    /// TotalAmountForList gets a one-operator list, contains for VoucherRefCode and equal for the
    /// others. A Filtering request is then routed to FilterGrid.
    /// </summary>
    public async Task OnActionBegin(ActionEventArgs<TransactionHeaderParentView> args)
    {
        if (args.RequestType == Syncfusion.Blazor.Grids.Action.FilterBeforeOpen)
        {
            if (args.ColumnName != "DocumentDate" && args.ColumnName != "ItemCounts" && args.ColumnName != "TotalAmountForList")
            {
                if (args.ColumnName == "VoucherRefCode")
                {
                    args.FilterOperators = CustomIDOperatorForVoucher;
                }
                else
                {
                    args.FilterOperators = CustomIDOperator;
                }
            }
        }
        if (args.RequestType == Syncfusion.Blazor.Grids.Action.Filtering)
        {
            await FilterGrid(args);
        }
    }

    /// <summary>
    /// Rewrites filters only for the five listed columns, and other columns filter unchanged. The
    /// value comes from HeaderFilter rather than the grid's own input, and TargetLocationId takes
    /// HeaderFilter.LocationId.
    /// </summary>
    private async Task FilterGrid(ActionEventArgs<TransactionHeaderParentView> args)
    {
        switch (args.CurrentFilteringColumn)
        {
            case "SupplierId":
                await CreateNewFilter(HeaderFilter.SupplierId, args);
                break;
            case "TargetLocationId":
                await CreateNewFilter(HeaderFilter.LocationId, args);
                break;
            case "DocumentStatusId":
                await CreateNewFilter(HeaderFilter.StatusId, args);
                break;
            case "CurrencyId":
                await CreateNewFilter(HeaderFilter.CurrencyId, args);
                break;
            case "DocumentDate":
                // Keeps the operator the user picked and sends the HeaderFilter date moved forward
                // one day; for example, a date of 10 March is sent as 11 March.
                var operate = ((PredicateModel<object>)args.CurrentFilterObject).Operator;
                await CreateNewFilter(HeaderFilter.Date.AddDays(1), args, operate);
                break;
        }
    }
    /// <summary>
    /// Removes any existing filter column for the same field so each field has a single entry. It
    /// then looks up the column's Uid (empty if not found), adds a filter column with the given
    /// operator or Equal, and refreshes the grid so the new settings apply.
    /// </summary>
    private async Task CreateNewFilter(object value, ActionEventArgs<TransactionHeaderParentView> args, Syncfusion.Blazor.Operator? @operator = null)
    {
        // Cancelling stops the grid from applying the user's own predicate alongside the
        // replacement built here.
        args.Cancel = true;
        if (@operator is null)
        {
            @operator = Operator.Equal;
        }

        if (GrnGrid.FilterSettings.Columns == null)
        {
            GrnGrid.FilterSettings.Columns = new List<GridFilterColumn>();
        }

        if (GrnGrid.FilterSettings.Columns.Count > 0)
        {
            GrnGrid.FilterSettings.Columns.RemoveAll(c => c.Field == args.CurrentFilteringColumn);
        }
        var columns = await GrnGrid.GetColumnsAsync();
        var uid = columns.FirstOrDefault(x => x.Field == args.CurrentFilteringColumn)?.Uid ?? "";

        GrnGrid.FilterSettings.Columns.Add(new GridFilterColumn()
        {
            Field = args.CurrentFilteringColumn,
            Operator = @operator.Value,
            Predicate = "and",
            Value = value,
            Uid = uid
        });

        await GrnGrid.Refresh();
    }

    /// <summary>
    /// For DocumentTypeId 11 or 12 it returns "From", or "To" when swap is true; for 15 or 16 the
    /// reverse; every other type gets "Location" regardless of swap.
    /// </summary>
    public string GetTargetLocationColumnName(bool swap = false)
    {
        if (DocumentTypeId == 11 || DocumentTypeId == 12)
        {
            if (!swap)
            {
                return "From";
            }
            else
            {
                return "To";
            }
        }
        else if (DocumentTypeId == 15 || DocumentTypeId == 16)
        {
            if (!swap)
            {
                return "To";
            }
            else
            {
                return "From";
            }
        }
        else
        {
            return "Location";
        }
    }
    /// <summary>
    /// Entry shape of the filter operator lists: Value is the operator key, Text is the label shown
    /// in the menu.
    /// </summary>
    public class Operators
    {
        public string Value { get; set; } = string.Empty;

        public string Text { get; set; } = string.Empty;
    }
}

/// <summary>
/// One name/value pair for GetUrlWithQueryParameter; the value is written with ToString, so a bool
/// true appears as "True".
/// </summary>
public class ParameterFromQuery
{
    public string ParameterName { get; set; }
    public object ParameterValue { get; set; }

}
