/*
 * Runs the authorized CRM tenants page: it loads a translation dictionary and the subscription
 * statuses, then pulls tenants in pages of 18 into a grid. Searches and refreshes restart at page
 * one, and GetNextSet appends the following page. The pagination, metaData and fetchVersion fields
 * are shared by every fetch path, and fetchVersion lets a newer search discard an older response.
 * Termination rows are edited inline: a save is held back until the confirmation modal calls
 * ConfirmUpdate.
 */
#nullable disable
using Ljbc1994.Blazor.IntersectionObserver.Components;
using Microsoft.AspNetCore.Authorization;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.Components.Layouts;
using EldeLin.Blazor.Shared.Components.Modals;
using EldeLin.Blazor.Shared.CustomerRelationships.Components;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.Services;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Blazored.Toast.Services;
using Syncfusion.Blazor.Grids;
using Microsoft.AspNetCore.Routing;

namespace EldeLin.Blazor.Shared.CustomerRelationships;

[Route("/CRM/Tenants")]
[Authorize]
[Layout(typeof(CRLayout))]
public partial class CrmTenants : ComponentBase
{
    [Inject] public ClientAreaService clientAreaService { get; set; }
    [Inject] public IDictionaryService dictionaryService { get; set; }
    [Inject] public IToastService toastService { get; set; }
    [Inject] public LanguageHelper _languageHelper { get; set; }
    [Inject] public IJSRuntime JS { get; set; }
    public SfGrid<TenantView> TenantGrid { get; set; }
    public SfGrid<TenantTerminationView> TenantTerminationGrid { get; set; }
    public TenantTerminationView SelectedTerminationDetail { get; set; }
    public EldeLin.Blazor.Shared.Components.Modals.DeleteConfirmModal UpdateConfirmation { get; set; }
    public int RowIndex { get; set; }
    public TenantTerminationView RowData { get; set; }
    /// <summary>
    /// Returns null for any key missing from langDictionary, so an untranslated text shows as
    /// empty.
    /// </summary>
    public string Translate(string key)
    {
        return langDictionary.GetValueOrDefault(key);
    }
    public PaginationParams pagination { get; set; } = new PaginationParams() { PageNumber = 1 };
    public MetaData metaData { get; set; } = new MetaData();
    public bool isRender { get; set; }
    public bool ShowConnectionDialogBox { get; set; }
    public bool ShowRequestsDialogBox { get; set; }
    public TenantView SelectedTenant { get; set; } = new TenantView();
    public List<TenantView> Tenants { get; set; } = new List<TenantView>();
    public List<SubscriptionStatusView> SubscriptionStatusus { get; set; } = new List<SubscriptionStatusView>();
    public Dictionary<string, string> langDictionary { get; set; } = new Dictionary<string, string>();
    public int selectedTenantId { get; set; }
    public bool showTenantInfo { get; set; }
    public string[] InitSearch = new string[]{"TerminationReason"};
    protected async override Task OnInitializedAsync()
    {
        // Loaded first so that Translate has entries by the time tenants render or toasts fire.
        langDictionary = await dictionaryService.GetDictionary(3405);
        SubscriptionStatusus = await clientAreaService.GetSubscriptionStatusus();
        await GetTenants();
        isRender = true;
    }
    /// <summary>
    /// HandleSearch increments this, and GetTenants compares it after its await. For example, a
    /// page-2 call starts at version 0, a search bumps it to 1, and the late page-2 result is
    /// dropped instead of being appended to the new search's rows.
    /// </summary>
    private int fetchVersion;

    public async Task GetTenants(bool IsRefresh = false)
    {
        try
        {
            if (Tenants == null)
                Tenants = new List<TenantView>();
            if (IsRefresh)
                pagination.PageNumber = 1;
            // The page size is forced to 18 on every fetch, whatever the caller set.
            pagination.PageSize = 18;
            var version = fetchVersion;
            var response = await clientAreaService.GetAllTenantsPaged(pagination);
            if (version != fetchVersion)
                return;
            metaData = response.MetaData;
            // Rows are cleared only after the response arrives, so the old list stays visible
            // while the request runs.
            if (IsRefresh)
            {
                Tenants.Clear();
            }
            Tenants.AddRange(response.List);
            try
            {
                // During OnInitializedAsync the grid reference is not yet assigned, so this call
                // throws and the exception is ignored; the list still fills.
                await TenantGrid.Refresh();
            }
            catch (Exception ex)
            {

            }
        }
        catch (Exception ex)
        {
            // On failure only a console line is written, and Tenants keeps its previous contents.
            Console.WriteLine(ex.Message);
        }
    }
    public async Task HandleSearch()
    {
        pagination.PageNumber = 1;
        pagination.PageSize = 18;
        fetchVersion++;
        await GetTenants(IsRefresh:true);
    }
    public void ShowTenantConnectionStrings(TenantView Tenant)
    {
        // A null or empty settings list shows a toast instead of opening the dialog.
        if (Tenant.SqlServerSettings != null && Tenant.SqlServerSettings.Any())
        {
            SelectedTenant = Tenant;
            ShowConnectionDialogBox = true;
        }
        else
        {
            toastService.ShowInfo(Translate("No Connection Strings are Available"));
        }
    }
    public void ShowTenantInfo(TenantView Tenant = null)
    {
        if (Tenant != null)
        {
            selectedTenantId = Tenant.ID;
        }
        else
        {
            // With no tenant passed, the info view opens with id 0.
            selectedTenantId = 0;
        }
        showTenantInfo=true;
    }

    public void ShowTerminationRequests(TenantView Tenant)
    {
        SelectedTenant = Tenant;
        ShowRequestsDialogBox = true;
    }
    public async Task GetNextSet()
    {
        // Stops once the server reports no further page, so repeated calls never request past the
        // end.
        if (!metaData.HasNext)
            return;
        pagination.PageNumber += 1;
        pagination.PageSize = 18;
        await GetTenants();
    }
    public async Task RefreshGrid(bool IsRefresh = false)
    {
        pagination.PageNumber = 1;
        await GetTenants(IsRefresh);
    }
    public Dictionary<string, string> GetConnectionDetails(string connectionString)
    {
        var dict = new Dictionary<string, string>();
        // For "Server=a;;Password=x=y", the empty entry is removed, and splitting on the first '='
        // only keeps "x=y" whole as the value. Entries without '=' are skipped, and a repeated key
        // keeps its last value.
        var keyValuePairs = connectionString.Split(';', StringSplitOptions.RemoveEmptyEntries);

        foreach (var kvp in keyValuePairs)
        {
            var keyValue = kvp.Split('=', 2);
            if (keyValue.Length == 2)
            {
                dict[keyValue[0].Trim()] = keyValue[1].Trim();
            }
        }

        return dict;
    }
    private async Task DownloadFile(List<SqlServerSettingView> SqlServerSettings, string subdomain="NA")
    {
        var connectionStrings = new List<string>();

        foreach (var setting in SqlServerSettings)
        {
            // Each setting becomes one quoted "name": "value" line, and the lines are joined by
            // newlines before being handed to the JS downloadFile function.
            connectionStrings.Add($"\"{setting.ConnectionStringName}\": \"{setting.ConnectionString}\"");
        }
        var jsonContent = string.Join(Environment.NewLine, connectionStrings);
        await JS.InvokeVoidAsync("downloadFile", $"connectionStrings_{subdomain}.txt", jsonContent);
    }

    public async Task CellSelectHandler(CellSelectEventArgs<TenantTerminationView> args)
    {
        // Only the first selected cell is used; an empty selection makes Indexes[0] throw.
        List<(int RowIndex, int CellIndex)> Indexes = await TenantTerminationGrid.GetSelectedRowCellIndexesAsync();
        // Finding current Edit Grid Cell's RowIndex & CellIndex.
        int CurrentEditRowIndex = Indexes[0].RowIndex;
        int CurrentEditCellIndex = Indexes[0].CellIndex;
        // Retrieve a Column Fields.
        List<string> Columns = await TenantTerminationGrid.GetColumnFieldNamesAsync();
        // The column's field name is found by the cell's position in the grid's column list.
        await TenantTerminationGrid.EditCellAsync(CurrentEditRowIndex, Columns[CurrentEditCellIndex]);
    }
    public void ActionBeginHandler(ActionEventArgs<TenantTerminationView> Args)
    {
        if (Args.RequestType == Syncfusion.Blazor.Grids.Action.Save && Args.Action == "Edit")
        {
            // Cancelling stops the grid from committing the edit itself; the row index and data
            // are kept for ConfirmUpdate to apply after the user confirms.
            Args.Cancel = true;
            RowIndex = Args.RowIndex;
            RowData = Args.Data;
            SelectedTerminationDetail = Args.Data;
            UpdateConfirmation.Show();
        }
    }

    public async Task ConfirmUpdate(bool UpdateConfirmed)
    {
        try
        {
            // If the user declines, nothing is sent and the pending row stays selected.
            if (UpdateConfirmed && SelectedTerminationDetail != null)
            {
                await clientAreaService.UpdateRefundRequest(SelectedTerminationDetail);
                // An unknown status id falls back to an empty view, so the shown status name
                // becomes null.
                var SubscriptionStatus = SubscriptionStatusus.Where(v => v.Id == SelectedTerminationDetail.SubscriptionStatusId).FirstOrDefault() ?? new SubscriptionStatusView();
                RowData.SubscriptionStatus = SubscriptionStatus.SubscriptionStatusName;
                SelectedTerminationDetail.SubscriptionStatus = SubscriptionStatus.SubscriptionStatusName;
                // The grid row is updated locally with the new status name, so the grid is not
                // reloaded from the server.
                await TenantTerminationGrid.UpdateRowAsync(RowIndex, RowData ?? SelectedTerminationDetail);
                await TenantTerminationGrid.Refresh();
                SelectedTerminationDetail = null;
                UpdateConfirmation.close();
                toastService.ShowSuccess(Translate("Changes Have Been Saved Successfully"));
            }
        }
        catch(Exception ex) 
        {
            // On error the modal is not closed, so the user can retry or cancel.
            toastService.ShowError(ex.Message);
        }
    }
}
