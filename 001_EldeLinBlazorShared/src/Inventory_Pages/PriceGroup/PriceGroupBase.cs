/*
 * Backs a Blazor page that lists price groups in a Syncfusion grid, lets the user add, edit and
 * delete them, and assigns a price group to a location through a dialog. Initialization loads
 * permissions, this screen's translation dictionary, the price group list and the user's
 * locations. Grid saves run through ActionBeginHandler, while grid deletes are cancelled and sent
 * through a confirmation modal to Confirmdelete. Each successful write reloads PriceGroupDto from
 * the service before the grid refreshes. The location dialog shares state (locationToUpdate,
 * PriceGroupToUpdateId, OpenDialog): OpenEditDialog and LocationToUpdate set it, and
 * SaveEditDialog reads it.
 */
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Grids;
using Blazored.Toast.Services;
using EldeLin.Blazor.Shared.Components.Modals;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.InventoryServices;
using EldeLin.Blazor.Shared.Shared;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;

namespace EldeLin.Blazor.Shared.Inventory_Pages.PriceGroup
{
    public class PriceGroupBase : ComponentBase
    {
        [Parameter]
        public string ModuleCode { get; set; } = string.Empty;
        [Inject]
        public NavigationManager NavigationManager { get; set; } = null!;
        [Inject]
        public IDictionaryService _DictionaryService { get; set; } = null!;
        [Inject]
        public IPriceGroupService PriceGroupService { get; set; } = null!;
        [Inject]
        public IToastService _ToastService { get; set; } = null!;
        [Inject]
        public IUserLocationAccessService UserLocationAccessService { get; set; } = null!;
        [Inject]
        public IAuthService authService { get; set; } = null!;
        [Inject]
        public IToastService toastService { get; set; } = null!;
        [Inject]
        public LanguageHelper _languageHelper { get; set; } = null!;
        [CascadingParameter]
        public Error Error { get; set; } = new Error();
        public bool OpenDialog { get; set; }
        public int? PriceGroupToUpdateId { get; set; }
        public PriceGroups? PriceGroupToDelte { get; set; }
        public DeleteConfirmModal? DeleteConfirmation { get; set; }
        public int screenid { get; set; } = 26;
        public bool SpinnerVisible { get; set; } = true;
        public Dictionary<string, string> PGDictionary { get; set; } = new Dictionary<string, string>();
        public Dictionary<string, string> Perms { get; set; } = new Dictionary<string, string>();
        public List<PriceGroups>? PriceGroupDto { get; set; }
        public SfGrid<PriceGroups>? PriceGroupGrid { get; set; }
        public List<UserLocationAccessView> UserLocations { get; set; } = new List<UserLocationAccessView>();
        public List<string> buttons { get; set; } = new List<string> { "Search" };

        public string[] InitSearch = new string[] { "PriceGroupName" };

        public LocationsView? locationToUpdate { get; set; }

        public Dictionary<string, string> TPerms { get; set; }

        /// <summary>
        /// The dictionary is loaded before the list, so TranslateTxt has its entries by the time
        /// the page renders. If any call throws, the exception is rethrown and SpinnerVisible stays
        /// true.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            try
            {
                TPerms = await authService.GetUserScreenPerms("IPG");
                PGDictionary = await _DictionaryService.GetDictionary(screenid);

                await GetPriceGroupDto();
                UserLocations = (await UserLocationAccessService.GetUserLocations(true)).ToList();

                SpinnerVisible = false;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Passes the text to the grid's built-in search. PriceGroupGrid must already be set, or
        /// the dereference throws.
        /// </summary>
        public async void OnSearch(string args)
        {
            await PriceGroupGrid!.SearchAsync(args);
        }

        /// <summary>
        /// Handles the grid's own edit pipeline. A save runs the service call, then reloads the
        /// list, then refreshes the grid, so the grid always shows server state; a failed call is
        /// shown as an error, and the reloaded list is drawn again.
        /// </summary>
        public async void ActionBeginHandler(ActionEventArgs<PriceGroups> Args)
        {
            if (Args.RequestType == Syncfusion.Blazor.Grids.Action.Save)
            {
                try
                {
                    if (Args.Action == "Add")
                    {
                        await PriceGroupService.AddPriceGroupsAsync(Args.Data);
                        await GetPriceGroupDto();
                        await PriceGroupGrid!.Refresh();
                        toastService.ShowSuccess(TranslateTxt("Record is added successfully"));
                    }
                    else
                    {
                        await PriceGroupService.ChangePriceGroupAsync(Args.Data);
                        await GetPriceGroupDto();
                        await PriceGroupGrid!.Refresh();
                        toastService.ShowSuccess(TranslateTxt("Record is updated successfully"));
                    }
                }
                catch (Exception error)
                {
                    await Error.ProcessError(error, _languageHelper.IsRTL);
                    await GetPriceGroupDto();
                    StateHasChanged();
                }
            }
            else if (Args.RequestType == Syncfusion.Blazor.Grids.Action.Delete)
            {
                // Cancelling stops the grid from removing the row itself. The row is kept in
                // PriceGroupToDelte, and the real delete waits for the modal's answer in
                // Confirmdelete. DeleteConfirmation must be set before any delete is requested.
                Args.Cancel = true;
                PriceGroupToDelte = Args.Data;
                DeleteConfirmation!.Show();
            }
        }

        /// <summary>
        /// Deletes only when the modal reports confirmation and a row was stored; a false answer
        /// does nothing. If any step throws, the exception is caught and dropped, so the modal
        /// stays open and no success toast appears.
        /// </summary>
        public async Task Confirmdelete(bool deletConfirmed)
        {
            try
            {
                if (deletConfirmed && PriceGroupToDelte != null)
                {
                    await PriceGroupService.DeletePriceGroupAsync(PriceGroupToDelte);
                    await GetPriceGroupDto();
                    await PriceGroupGrid!.Refresh();
                    DeleteConfirmation!.close();
                    toastService.ShowSuccess(TranslateTxt("Record is deleted successfully"));
                }
            }
            catch (Exception)
            {

            }
        }
        public async Task GetPriceGroupDto()
        {
            // Replaces the whole list with a fresh copy from the service. Callers run it after
            // every write, so the grid binds to server state.
            PriceGroupDto = (await PriceGroupService.getPriceGroups()).ToList();
        }

        public string TranslateTxt(string txt)
        {
            // Uses the English text as a key into the screen dictionary. A missing key yields
            // null, not the original text.
            return PGDictionary.GetValueOrDefault(txt)!;
        }

        /// <summary>
        /// Records the target location and price group and opens the dialog; SaveEditDialog later
        /// reads both values.
        /// </summary>
        public void OpenEditDialog(LocationsView locationsView, int priceGroupId)
        {
            locationToUpdate = locationsView;
            OpenDialog = true;
            PriceGroupToUpdateId = priceGroupId;
        }

        /// <summary>
        /// Opens the dialog with a fresh LocationsView. The location is then picked through
        /// LocationToUpdate before saving.
        /// </summary>
        public void OpenEditDialog(int priceGroupId)
        {
            OpenDialog = true;
            PriceGroupToUpdateId = priceGroupId;
            locationToUpdate = new LocationsView();
        }

        public async Task SaveEditDialog()
        {
            // Only HttpRequestException is caught, and it leaves the dialog open; any other
            // exception escapes to the caller.
            try
            {
                // Saves only when a location with a nonzero Id and a price group Id are both set.
                // Otherwise the method returns without a message and the dialog stays open.
                if (locationToUpdate != null && locationToUpdate.Id != 0
                    && PriceGroupToUpdateId != null)
                {
                    await PriceGroupService.UpdateLocationPriceGroup(locationToUpdate?.Id ?? 0,
                        PriceGroupToUpdateId ?? 0);
                    await GetPriceGroupDto();
                    // The triple braces emit literal braces around the name. A location named Main
                    // gives the text The location ({Main}) price group updated successful, which
                    // is then passed to ReplaceAndTranslateTxt.
                    _ToastService.ShowSuccess(PGDictionary.ReplaceAndTranslateTxt($"The location ({{{locationToUpdate.LocationName}}}) price group updated successful"));
                    CloseDialog();
                    locationToUpdate = new LocationsView();
                }
            }
            catch (HttpRequestException)
            {

            }
        }
        public void CloseDialog()
        {
            // Resets all dialog state. PriceGroupToUpdateId becomes 0 here, not null.
            locationToUpdate = new LocationsView();
            OpenDialog = false;
            OpenDialog = false;
            PriceGroupToUpdateId = 0;
        }

        public void LocationToUpdate(UserLocationAccessView userLocation)
        {
            // Builds the location from the chosen access entry. A null entry gives Id 0, which
            // SaveEditDialog refuses to save.
            locationToUpdate = new LocationsView()
            {
                Id = userLocation?.LocationId ?? 0,
                LocationName = userLocation?.LocationName ?? string.Empty,
            };
        }
    }
}
