/*
 * Backs a Blazor page that shows locations in a Syncfusion grid and lets users add, edit and
 * delete them. On startup it loads the locations, the lookup lists for the edit form and a
 * translated text dictionary, and only then sets Render. An edit goes from Save, which checks that
 * a shop has a price group, to the grid's end-edit, which raises ActionBeginHandler. That handler
 * cancels the grid's own commit, calls the location service and reloads locationDtos, so the grid
 * reflects the service rather than local edits. Deletes are allowed only for locations with no
 * reports, and warnings and labels are looked up in OPDictionary.
 */
using EldeLin.Blazor.Shared.Services;
using EldeLin.Blazor.Shared.Services.AccountingServices;
using EldeLin.Blazor.Shared.Services.AccountingServices.Contracts;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.InventoryServices;
using EldeLin.Blazor.Shared.Shared;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Logging;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Notifications;
using System.Text.RegularExpressions;
using static EldeLin.Blazor.Shared.helper.DictionaryExtension;
using Syncfusion.Blazor.ProgressBar;
using Blazored.Toast.Services;
using EldeLin.Blazor.Shared.helper;


namespace EldeLin.Blazor.Shared.Inventory_Pages
{
    public class LocationsBase : ComponentBase
    {
        [Parameter] public string ModuleCode { get; set; } = string.Empty;

        [Inject] public NavigationManager NavigationManager { get; set; } = null!;
        [Inject] public ILocationService LocationService { get; set; } = null!;
        [Inject] public IEmployeeService EmployeeService { get; set; } = null!;
        [Inject] public IPriceGroupService PriceGroupService { get; set; } = null!;
        [Inject] public IDictionaryService DictionaryService { get; set; } = null!;
        [Inject] public CostCenterSevice _CostCenterSevice { get; set; } = null!;
        [Inject] public IToastService ToastService { get; set; } = null!;
        [Inject] public LanguageHelper _languageHelper { get; set; } = null!;

        /// <summary>
        /// Defaults to a new Error so ProcessError has a target when no value cascades from a
        /// parent.
        /// </summary>
        [CascadingParameter] public Error Error { get; set; } = new Error();
        /// <summary>
        /// Translated texts keyed by their English wording. The indexer throws KeyNotFoundException
        /// on a missing key, while GetValueOrDefault returns null instead.
        /// </summary>
        public Dictionary<string, string> OPDictionary { get; set; } = new();
        public List<string> Toolbar { get; set; } = new List<string>() { "ColumnChooser" };

        public List<LocationViewModel> locationDtos { get; set; } = new();
        /// <summary>
        /// Where is deferred over the list assigned in OnInitializedAsync, so later reloads that
        /// assign a new list to locationDtos do not reach this sequence.
        /// </summary>
        public IEnumerable<LocationViewModel> LocationsDropdown { get; set; }

        public List<CostCenterView> CostCenterList { get; set; } = new List<CostCenterView>();
        public List<PriceGroups> PriceGroupDto { get; set; } = new List<PriceGroups>();
        public List<LocationTypeDto> locationTypeDtos { get; set; } = new();
        public List<ShipmentMethodDto> IncomingShipmentMethods { get; set; } = new();
        public List<ShipmentMethodDto> OutgoingShipmentMethods { get; set; } = new();
        public List<EmployeeViewModel> employeeViewModels { get; set; } = new();
        public List<CompanyDto> companyDtos { get; set; } = new();

        public DialogSettings DialogParams = new DialogSettings() { Width = "50%", Height = "auto" };
        public string[] PagerDropDown { get; set; } = { "All", "5", "10", "15", "20" };

        /// <summary>
        /// Grid rows start grouped by the TypeName column.
        /// </summary>
        public string[] InitialGrouping { get; set; } = { "TypeName" };
        public string ErrorMessage { get; set; } = string.Empty;
        public string SaveButtonText { get; set; } = string.Empty;
        public bool SpinnerVisible { get; set; } = true;
        /// <summary>
        /// Becomes true only after every load in OnInitializedAsync succeeds; any exception leaves
        /// it false.
        /// </summary>
        public bool Render { get; set; }
        public bool IsItOffice = false;
        public bool IsShop = false;



        public SfGrid<LocationViewModel> LocationGrid { get; set; } = new SfGrid<LocationViewModel>();
        public SfComboBox<int?, EmployeeViewModel> Employee = new SfComboBox<int?, EmployeeViewModel>();
        public SfComboBox<int?, PriceGroups> PriceGroup = new SfComboBox<int?, PriceGroups>();

        /// <summary>
        /// Attribute dictionaries that are splatted onto inputs to cap their length at 20, 50 or
        /// 200 characters.
        /// </summary>
        public Dictionary<string, object> MaxChars20 = new Dictionary<string, object>()
        { { "maxlength", "20" }};
        public Dictionary<string, object> MaxChars50 = new Dictionary<string, object>()
        { { "maxlength", "50" }};
        public Dictionary<string, object> MaxChars200 = new Dictionary<string, object>()
        { { "maxlength", "200" }};

        protected override async Task OnInitializedAsync()
        {
            try
            {
                locationDtos = (await LocationService.ReturnLocations()).ToList();
                // IT office locations are left out of the dropdown choices.
                LocationsDropdown = locationDtos.Where(x => !x.IsItOffice);
                CostCenterList = (await _CostCenterSevice.GetCostCenters(1)).ToList();

                locationTypeDtos = (await LocationService.GetAllLocationTypes()).ToList();
                companyDtos = (await LocationService.GetAllCompanies()).ToList();
                PriceGroupDto = (await PriceGroupService.getPriceGroups()).ToList();
                OPDictionary = await DictionaryService.GetDictionary(29);
                employeeViewModels = (await EmployeeService.GetEmployees(1, 3)).ToList();

                // The two calls differ only in their first argument, 0 versus 3, and fill the
                // incoming and outgoing lists separately.
                IncomingShipmentMethods = (await LocationService.GetShipmentMethods(0, 3)).ToList();
                OutgoingShipmentMethods = (await LocationService.GetShipmentMethods(3, 3)).ToList();

                Render = true;
            }
            catch (Exception ex)
            {
                // Failures are reported through the cascading Error, with the text direction taken
                // from the language helper.
                await Error.ProcessError(ex, _languageHelper.IsRTL);
            }
        }

        public async void OnInput(InputEventArgs args)
        {
            // Each input event reruns the grid search with the current text.
            await this.LocationGrid.SearchAsync(args.Value);
        }

        public async Task Cancel()
        {
            await LocationGrid.CloseEditAsync();
        }

        public async Task Save(LocationViewModel location)
        {
            // Type 3 is handled as a shop here and in ChangeInType. Returning before EndEditAsync
            // keeps the row open in edit mode so the user can pick a price group.
            if (location.LocationTypeId == 3)
            {
                if (location.PriceGroupId == null)
                {
                    ToastService.ShowWarning(OPDictionary["You cant save a shop with no piricing group."]);
                    return;
                }
            }
            // Ending the edit makes the grid raise its Save action, which ActionBeginHandler
            // handles.
            await LocationGrid.EndEditAsync();
           
        }

        /// <summary>
        /// Updates the flags of the cached row with the given id to match the chosen type: 1 marks
        /// an IT office, 3 marks a shop, and any other value clears both. An id of 0 is a row not
        /// yet saved, so only the re-render happens. For example, picking 3 for id 12 sets IsShop
        /// to true and IsItOffice to false on that row.
        /// </summary>
        public void ChangeInType(ChangeEventArgs<byte, LocationTypeDto> args, int id)
        {
            // Allows the grid to re-render when StateHasChanged runs below.
            LocationGrid.PreventRender(false);


            if (id != 0)
            {


                if (args.Value == 1)
                {
                    locationDtos.FirstOrDefault(b => b.Id == id).IsShop = false;
                    locationDtos.FirstOrDefault(b => b.Id == id).IsItOffice = true;
                }
                else if (args.Value == 3)
                {
                    locationDtos.FirstOrDefault(b => b.Id == id).IsShop = true;
                    locationDtos.FirstOrDefault(b => b.Id == id).IsItOffice = false;
                }
                else
                {
                    locationDtos.FirstOrDefault(b => b.Id == id).IsShop = false;
                    locationDtos.FirstOrDefault(b => b.Id == id).IsItOffice = false;
                }

            }
            StateHasChanged();
        }
       

        /// <summary>
        /// Besides returning the dialog title, this sets SaveButtonText as a side effect. An Id of
        /// 0 means a new row, so it reads "Add"; any other Id reads "Update". A null location gives
        /// an empty title and leaves the button text unchanged.
        /// </summary>
        public string GetHeaderText(LocationViewModel location)
        {
            if (location != null)
            {
                if (location.Id == 0)
                {
                    SaveButtonText = OPDictionary.GetValueOrDefault("Add");
                    return OPDictionary.GetValueOrDefault("Add New Location");
                }
                else
                {
                    SaveButtonText = OPDictionary.GetValueOrDefault("Update");
                    return OPDictionary.GetValueOrDefault("Edit Location");
                }
            }
            return "";
        }

        /// <summary>
        /// Applies batch changes one at a time: adds first, then deletes, then updates. If one call
        /// throws, the rest are skipped, while the calls already made stay applied.
        /// </summary>
        public async Task BeforeBatchSaveHandler(BeforeBatchSaveArgs<LocationViewModel> args)
        {
            try
            {
                List<LocationViewModel> updates = args.BatchChanges.ChangedRecords as List<LocationViewModel>;
                List<LocationViewModel> adds = args.BatchChanges.AddedRecords as List<LocationViewModel>;
                List<LocationViewModel> deletes = args.BatchChanges.DeletedRecords as List<LocationViewModel>;
                LocationGrid.PreventRender(false);

                foreach (var a in adds)
                {
                    await LocationService.CreateLocation(a);
                }

                foreach (var d in deletes)
                {
                    await LocationService.DeleteLocation(d.Id);
                }

                foreach (var u in updates)
                {
                    await LocationService.UpdateLocation(u);
                }

            }
            catch (Exception ex)
            {
                await Error.ProcessError(ex, _languageHelper.IsRTL);
            }
        }

        /// <summary>
        /// Declared async void because the grid raises it as an event; exceptions thrown after the
        /// first await cannot reach the grid, so every path is caught here and reported.
        /// </summary>
        public async void ActionBeginHandler(ActionEventArgs<LocationViewModel> Args)
        {
            try
            {
                // Lets the grid re-render after the awaited calls below.
                LocationGrid.PreventRender(false);

                if (Args.RequestType.Equals(Syncfusion.Blazor.Grids.Action.Save))
                {
                    Console.WriteLine("Id =" + Args.Data.Id.ToString());
                    // Cancelling stops the grid from committing the row itself. The row changes
                    // only through the service call and the reload that follow.
                    Args.Cancel = true;
                    // The name is cleaned before both the duplicate check and the save, so the
                    // stored name is the cleaned one.
                    Args.Data.LocationName = Args.Data.LocationName.RemoveSpecialCharacters(false);
                    // A row counts as a duplicate when it has the same type and a different Id,
                    // and its stored name, lowercased and trimmed, equals the new name lowercased,
                    // trimmed and stripped of the Arabic diacritic range U+064B to U+0652. For
                    // example, " Main Store" against an existing "main store" of the same type is
                    // rejected. Skipping the same Id lets an edit keep its own name.
                    if (locationDtos.Any(b => (b.LocationName.ToLower().Trim() == (Regex.Replace(Args.Data.LocationName.ToLower().Trim(), "[\u064B-\u0652]", "")) && b.LocationTypeId == Args.Data.LocationTypeId && b.Id != Args.Data.Id)))
                    {
                        ToastService.ShowWarning("Location Already Exists");
                    }
                    else
                    {
                        // The grid's Action text tells a new row apart from an edit of an existing
                        // one.
                        if (Args.Action == "Add")
                        {
                            await LocationService.CreateLocation(Args.Data);
                            // The list is reloaded so later duplicate checks and command
                            // navigation see what the service stored.
                            locationDtos = (await LocationService.ReturnLocations()).ToList();
                            await LocationGrid.Refresh();
                        }
                        else
                        {
                            await LocationService.UpdateLocation(Args.Data);
                            locationDtos = (await LocationService.ReturnLocations()).ToList();
                            // Writes the edited data back into the row at its original index
                            // without a full refresh.
                            await LocationGrid.UpdateRowAsync(Args.RowIndex, Args.Data);
                        }
                    }
                }
                if (Args.RequestType.Equals(Syncfusion.Blazor.Grids.Action.Delete))
                {
                    // Cancelling before the first await stops the grid from removing the row
                    // itself; the row goes only when the service delete succeeds and the list is
                    // reloaded.
                    Args.Cancel = true;

                    // Delete goes ahead only when the service returns no reports for this
                    // location.
                    if ((await LocationService.getAllReports(Args.Data.Id)).ToList().Count() <= 0)
                    {

                        var result = await LocationService.DeleteLocation(Args.Data.Id);
                        // A false result shows nothing and leaves the list and the grid unchanged.
                        if (result == true)
                        {
                            ToastService.ShowSuccess(OPDictionary["Location is Deleted."]);
                            locationDtos = (await LocationService.ReturnLocations()).ToList();
                            await LocationGrid.Refresh();
                            StateHasChanged();
                        }

                    }
                    else
                    {
                        ToastService.ShowWarning(OPDictionary["You cant Delete a Location with transactions."]);
                    }
                }
            }
            catch (ApplicationException ex)
            {
                await Error.ProcessError(ex, _languageHelper.IsRTL);
            }
            catch (Exception ex)
            {
                await Error.ProcessError(ex, _languageHelper.IsRTL);
            }
        }

        public void RowDataBoundHandler(RowDataBoundEventArgs<LocationViewModel> args)
        {
        }

        public void OnCommandClicked(CommandClickEventArgs<LocationViewModel> args)
        {
            LocationGrid.PreventRender(false);

            // The command button is recognised by its icon CSS class. Navigation keeps the PUR or
            // SAL prefix of the current address, so ".../SAL/Locations" with row Id 7 leads to
            // "/SAL/Locations/7". Any other address uses "/Locations/7".
            if (args.CommandColumn.ButtonOption.IconCss == "e-icons e-paste-match-destination")
            {
                if (NavigationManager.Uri.EndsWith("PUR/Locations"))
                {
                    NavigationManager.NavigateTo($"/PUR/Locations/{args.RowData.Id}");
                }
                else if (NavigationManager.Uri.EndsWith("SAL/Locations"))
                {
                    NavigationManager.NavigateTo($"/SAL/Locations/{args.RowData.Id}");
                }
                else
                {
                    NavigationManager.NavigateTo($"/Locations/{args.RowData.Id}");
                }

            }
        }
    }
}
