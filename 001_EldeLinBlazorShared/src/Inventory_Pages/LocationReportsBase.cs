/*
 * Drives a location's report page. On load it converts the LocationId parameter to a short, then
 * fetches the location, location types, the stock and order-plan dictionaries, document reports,
 * the location's document headers and all document statuses, setting Render last. ActivateToggle
 * uses the loaded headers and OPDictionary to decide whether a location may be deactivated. The
 * two toggle methods switch between the all-reports and grouped views, and the grid handlers
 * search, navigate or refetch.
 */
using Blazored.Toast.Services;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.InventoryServices;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using System.Collections;

namespace EldeLin.Blazor.Shared.Inventory_Pages
{
    public class LocationReportsBase : ComponentBase
    {
        [Parameter]
        public int LocationId { get; set; }
        [Inject]
        public NavigationManager NavigationManager { get; set; }
        [Inject]
        public IPurchaseOrderService PurchaseOrderService { get; set; }
        [Inject]
        public ILocationService LocationService { get; set; }
        [Inject]
        public IDictionaryService DictionaryService { get; set; }
        [Inject]
        public IToastService toastService { get; set; }

        public LocationViewModel Location { get; set; }
        public IEnumerable<DocumentGroupViewModel> DocumentReports { get; set; }
        public List<LocationTypeDto> LocationTypes { get; set; }
        public SfGrid<DocumentHeaderForReportsViewModel> DocumentsGrid { get; set; }
        public SfGrid<DocumentHeaderForReportsViewModel> PurchaseOrderHeaderGrid { get; set; }
        public IEnumerable<DocumentHeaderForReportsViewModel> POHeaders { get; set; }
        public List<DocumentStatus> DocumentStatuses { get; set; }
        public bool IsEditing { get; set; }
        public string SearchKey { get; set; }
        public Dictionary<string, string> OPDictionary { get; set; }
        /// <summary>
        /// Set true only after every load in OnInitializedAsync has finished.
        /// </summary>
        public bool Render { get; set; }
        public short Id { get; set; }

        /// <summary>
        /// Deactivation is refused, with a toast, as soon as any header's status is not Complete;
        /// activation has no such check. Toast texts are read with the dictionary indexer, so a
        /// missing key throws KeyNotFoundException.
        /// </summary>
        public async void ActivateToggle(LocationViewModel location)
        {
            var IsAllStatusCompleted = false;

            if (location.IsActive == true)
            {
                foreach (var POHeader in POHeaders)
                {
                    // an active document with this location exist
                    if (POHeader.DocumentStatusId != (int)DocumentStatusEnum.Complete)
                    {
                        // Whatever its name suggests, true here means a document that is not
                        // Complete was found, which blocks the update below.
                        IsAllStatusCompleted = true;
                        toastService.ShowSuccess(OPDictionary["Unable to DeActivate"]);
                        break;
                    }
                }
                if (!IsAllStatusCompleted)
                {
                    location.IsActive = false;
                    await LocationService.UpdateLocation(location);
                    toastService.ShowSuccess(OPDictionary["Location is DeActivated."]);
                }
            }
            else if (location.IsActive == false)
            {
                location.IsActive = true;
                await LocationService.UpdateLocation(location);
                toastService.ShowSuccess(OPDictionary["Location is Activated."]);
            }
        }
        public bool ShowAllReports = true;
        public bool ShowGroupedReports;
        public bool LocationViewDefault;
        /// <summary>
        /// Flips the all-reports view and always turns the grouped view off. From the defaults
        /// (ShowAllReports true, LocationViewDefault false), one call gives ShowAllReports false
        /// and LocationViewDefault true.
        /// </summary>
        public void ShowAllTOggle()
        {
            LocationViewDefault = !LocationViewDefault;
            ShowAllReports = !ShowAllReports;
            ShowGroupedReports = false;
        }
        /// <summary>
        /// Mirrors ShowAllTOggle: it flips the grouped view and always turns the all-reports view
        /// off.
        /// </summary>
        public void ShowGroupedTOggle()
        {
            LocationViewDefault = !LocationViewDefault;
            ShowGroupedReports = !ShowGroupedReports;
            ShowAllReports = false;
        }

        protected override async Task OnInitializedAsync()
        {

            // Convert.ToInt16 throws OverflowException for ids outside -32768..32767, for example
            // 40000.
            Id = Convert.ToInt16(LocationId);
            Location = await LocationService.GetSingleLocation(Id);
            LocationTypes = (await LocationService.GetAllLocationTypes()).ToList<LocationTypeDto>();
            StockDictionary = await DictionaryService.GetDictionary((int)LanguagesEnum.Stock);

            DocumentReports = (await LocationService.getDocumentsReports(Id)).ToList<DocumentGroupViewModel>();


            OPDictionary = await DictionaryService.GetDictionary((int)LanguagesEnum.OrderPlans);
            // ActivateToggle iterates these headers, so it relies on this load having completed.
            POHeaders = (await LocationService.getAllReports(Id)).ToList<DocumentHeaderForReportsViewModel>();
            DocumentStatuses = (await PurchaseOrderService.getAllDocumentStatus()).ToList<DocumentStatus>();
            Render = true;
        }

        public async void OnInput(InputEventArgs args)
        {
            // Passes the typed text straight to the documents grid's search, so DocumentsGrid must
            // already be bound to a rendered grid.
            await DocumentsGrid.SearchAsync(args.Value);
        }


        public Setup.BarcodeSetup.ShowStickerSettingsDialog StickerSettings { get; set; }

        /// <summary>
        /// Opens the dialog through the component reference, which must already be bound by the
        /// markup.
        /// </summary>
        public async void OpenStickerSettings()
        {
            StickerSettings.OpenDialog();
        }
        public void OnCommandClicked(CommandClickEventArgs<PurchaseOrderHeader> args)
        {
            // Matches the command button by its exact caption text, so renaming the button stops
            // this navigation.
            if (args.CommandColumn.ButtonOption.Content == "Go To Purchase Order")
            {
                NavigationManager.NavigateTo($"/PurchaseOrders/{args.RowData.Id}");
            }
        }

        [Parameter]
        public string ModuleCode { get; set; } = string.Empty;

        public Dictionary<string, string> StockDictionary { get; set; } = new();
        /// <summary>
        /// Only awaits a fetch of location types; the edited cell's values are not read.
        /// </summary>
        public async Task OnCellEditHander(CellSaveArgs<DocumentHeaderForReportsViewModel> args)
        {
            await LocationService.GetAllLocationTypes();
        }
    }
}
