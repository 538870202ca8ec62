/*
 * Shows a grid of machines that grows one page at a time, with search, an add or edit dialog, and
 * a delete step that asks for confirmation first. The pagination, the machines list and the
 * fetchVersion counter are shared by every loading path, and each path changes the page number
 * before it calls GetMachines. Closing the dialog reloads all pages loaded so far. A search starts
 * again from page 1 and discards responses that are still on their way.
 */
using Blazored.Toast.Services;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.POSServices;
using EldeLin.Blazor.Shared.ViewModels.Machines;
using Syncfusion.Blazor.Grids;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.PointofSales;

[Authorize]
[Route("/Machines")]
[Layout(typeof(PointofSalesLayout))]
public partial class Machines : ComponentBase
{
    #region Dependency injection

    [Inject]
    public MachineService machineService { get; set; }

    [Inject]
    public NavigationManager NavigationManager { get; set; }

    [Inject]
    public IDictionaryService dictionaryService { get; set; }
    [Inject]
    public LanguageHelper _languageHelper { get; set; }
    [Inject]
    public IToastService toastService { get; set; }

    #endregion

    #region Variables
    /// <summary>
    /// Translated text, looked up with English phrases as keys, such as the toast messages below.
    /// </summary>
    public Dictionary<string, string> langDictionary { get; set; }

    public SfGrid<MachineView> Grid { get; set; }

    public List<MachineView> machines { get; set; } = new List<MachineView>();
    public MetaData metaData { get; set; } = new MetaData();

    public AllowedMachinesView AllowedMachines { get; set; } = new AllowedMachinesView();
    public PaginationParams pagination { get; set; } = new PaginationParams() { PageNumber = 1 };


    public bool ShowAlertDialogBox { get; set; } = false;

    public int TempId { get; set; }
    public string AlertMessage { get; set; } = "No Alert Found";


    public int pageSize { get; set; } = 10;
    public int SelectedMachine { get; set; } = 0;
    private bool _ShowMachineInfo;
    public bool IsRendered { get; set; }
    public bool ShowMachineInfo
    {
        get { return _ShowMachineInfo; }
        set
        {
            // Setting the same value again does nothing. Before the first load finishes,
            // IsRendered is false, so closing the dialog does not reload the grid then.
            if (_ShowMachineInfo == value)
                return;

            _ShowMachineInfo = value;
            if (value == false && IsRendered)
            {
                // Closing the dialog reloads, with the list cleared, every page loaded so far.
                RefreshGrid(true);
            }

        }
    }
    #endregion
    #region Methods
    protected async override Task OnInitializedAsync()
    {
        langDictionary = await dictionaryService.GetDictionary(239);
        AllowedMachines = await machineService.GetAllowedMachines();
        await GetMachines();
        IsRendered = true;

    }

    /// <summary>
    /// Each fetch remembers this value before it awaits. HandleSearch raises it, so a page request
    /// started before a search will not add its rows to the new results.
    /// </summary>
    private int fetchVersion;

    public async Task GetMachines(bool IsRefresh = false)
    {
        var version = fetchVersion;
        AllowedMachines = await machineService.GetAllowedMachines();
        var response = await machineService.GetMachines(pagination);
        // Example: page 3 is still loading when a search raises the counter from 0 to 1. The page
        // 3 response sees 0 != 1 and is dropped.
        if (version != fetchVersion)
            return;

        this.metaData = response.MetaData;

        // After HandleSearch the list is null, so the first page of the new search starts with an
        // empty list.
        if (machines == null)
        {
            this.machines = new List<MachineView>();
        }

        if (IsRefresh)
        {
            this.machines.Clear();
        }

        this.machines.AddRange(response.List);

        // During OnInitializedAsync the grid has not rendered yet, so Grid has no reference and
        // the failure is ignored.
        try
        {
            await Grid.Refresh();
        }
        catch (Exception)
        {
        }

    }
    public async Task RefreshGrid(bool IsRefresh = false)
    {
        // Pages 1 to the last one loaded, so the same rows come back.
        var lastPage = pagination.PageNumber;
        pagination.PageNumber = 1;
        await GetMachines(IsRefresh);
        while (pagination.PageNumber < lastPage)
        {
            pagination.PageNumber++;
            await GetMachines();
        }
        StateHasChanged();
    }
    /// <summary>
    /// Moves back to page 1 and drops the old rows and any fetches still running, so results from
    /// an earlier filter cannot mix with the new ones.
    /// </summary>
    public async Task HandleSearch()
    {
        pagination.PageNumber = 1;
        machines = null;
        fetchVersion++;
        await GetMachines();
    }

    public async Task GetNextSet()
    {
        // Stops at the last page reported by the server, so scrolling further sends no extra
        // requests.
        if (!metaData.HasNext) return;
        pagination.PageNumber++;
        await GetMachines();
    }

    public void GoToMachine(RecordDoubleClickEventArgs<MachineView> recordClickEventArgs)
    {
        SelectedMachine = recordClickEventArgs.RowData.Id;
        ShowMachineInfo = true;
    }

    public void CreateNewMachine()
    {
        // Id 0 opens the dialog for a new machine rather than an existing one.
        SelectedMachine = 0;
        ShowMachineInfo = true;
    }

    public void DeleteMachine(MachineView args)
    {
        // Keeps the id until the user confirms in the alert dialog.
        TempId = args.Id;
        AlertMessage = "Are You Sure? You Want To Delete The Machine.";
        ShowAlertDialogBox = true;
    }

    public async Task ConfirmDeleteMachine()
    {
        try
        {
            await machineService.DeleteMachine(TempId);
            // Removes the row from the local list instead of reloading, so the pages already
            // loaded stay in place.
            machines.Remove(machines.Where(v => v.Id == TempId).FirstOrDefault());
            await Grid.Refresh();
            AllowedMachines = await machineService.GetAllowedMachines();

            toastService.ShowSuccess(langDictionary["Machine Has been Deleted"]);
            ShowAlertDialogBox = false;
            AlertMessage = "No Alert Found";


        }
        catch (Exception e)
        {
            // The exception message is used as a translation key. A message with no entry gives a
            // null toast text.
            toastService.ShowError(langDictionary.GetValueOrDefault(e.Message));
        }


    }
    #endregion
}
