/*
 * Backs a Blazor page that manages custom routes and the ordered stops on each route, using two
 * Syncfusion grids and a shared delete confirmation modal. On start it loads locations, routes,
 * all stops and a translated text dictionary (OPDictionary), which supplies every label and toast
 * message except one. Route grid actions go through CategoryEventHandler and stop grid actions go
 * through UnitsEventHandler. The stop handler validates each stop, chains a new stop onto the
 * route's current final stop, and keeps the route's StopsNo and AllowAddition in step. Deletes are
 * not done by the grids: each handler cancels the grid's delete, stores the target row and a
 * one-character kind, and opens the modal, and Confirmdelete then does the work. Shared flags such
 * as IsEditing, IsFirstStop and LabelToDisplay carry state from one grid event to the next and
 * drive the edit dialog's header and labels.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Blazored.Toast.Services;
using EldeLin.Blazor.Shared.helper;
using Microsoft.AspNetCore.Components;
using EldeLin.Blazor.Shared.Services.Contracts;
using System.Linq;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.Services.InventoryServices;
using EldeLin.Blazor.Shared.Components.Modals;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Grids;
using System.Net.Http.Json;
using Microsoft.AspNetCore.Components.Forms;

namespace EldeLin.Blazor.Shared.Inventory_Pages
{
    public class CustomRouteBase : ComponentBase
    {
        public List<CustomRouteViewModel> CustomRoutes = new List<CustomRouteViewModel>();
        /// <summary>
        /// Cached stops for every route; handlers filter it by CustomRoutesId and reload it from
        /// the service after saves and deletes.
        /// </summary>
        public List<CustomRouteStopViewModel> CustomRouteStops = new List<CustomRouteStopViewModel>();
        public List<LocationViewModel> Locations = new List<LocationViewModel>();
        public List<LocationViewModel> LocationsModel = new List<LocationViewModel>();
        /// <summary>
        /// Set during a stop Add when the route has no stops yet, and read on the following Save to
        /// pick the first-stop path.
        /// </summary>
        public bool IsFirstStop = false;
        public bool IsFirstStopValue = false;
        public bool SavingError = false;
        /// <summary>
        /// Location id of the stop before the one being edited: taken from the route's final stop
        /// SecondStop on Add, or from the row's FirstStop on BeginEdit.
        /// </summary>
        public short previous = 0;
        [Inject]
        public LanguageHelper languageHelper { get; set; }
        /// <summary>
        /// Gives "rtl" when the current language is right-to-left and an empty string otherwise.
        /// </summary>
        public string rtl
        {
            get
            {
                if (languageHelper.IsRTL)
                {
                    return "rtl";
                }
                return "";
            }
        }
        [Inject]
        private ICustomRouteService CustomRouteService { get; set; }
        [Inject]
        public ILocationService LocationService { get; set; }
        [Inject]
        public IToastService toastService { get; set; }
        [Inject]
        public IDictionaryService DictionaryService { get; set; }
        public bool Render { get; set; }
        public Dictionary<string, string> OPDictionary { get; set; }
        public DeleteConfirmModal DeleteConfirmation { get; set; }
        public SfGrid<CustomRouteViewModel> CustomRoutesGrid { get; set; }
        public SfGrid<CustomRouteStopViewModel> CustomRouteStopsGrid { get; set; }
        public SfToast StopExists { get; set; }
        public SfToast CantDeleteNonLastStop { get; set; }
        public SfDialog Dialog { get; set; }
        public bool isVisible { get; set; } = false;
        public bool DeleteConfirm { get; set; } = false;
        public string deleteMessage { get; set; } = string.Empty;
        public List<string> ToolbarAdd { get; set; }

        /// <summary>
        /// Receives exceptions caught in Confirmdelete.
        /// </summary>
        [CascadingParameter]
        public Shared.Error Error { get; set; } = new Shared.Error();

        /// <summary>
        /// The loads run one after another, and OPDictionary must be filled before any handler
        /// indexes it; the Dictionary indexer throws KeyNotFoundException for a missing key.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {

            Locations = (await LocationService.GetLocationsForInventory(1)).ToList();
            CustomRoutes = (await CustomRouteService.GetAllCustomRoutes(1)).ToList();
            CustomRouteStops = (await CustomRouteService.GetAllStops()).ToList();
            OPDictionary = await DictionaryService.GetDictionary(213);

            Render = true;
            LabelToDisplay = OPDictionary["Previous Stop"];

            // A route joins distinct locations, so with fewer than two locations no stop can be
            // formed.
            if (Locations.Count() < 2)
            {
                toastService.ShowInfo("Need to have more locations under the current company to create custom routes.");
            }
        }

        public async Task CategoryEventHandler(ActionEventArgs<CustomRouteViewModel> args)
        {
            // On Save the grid's Action string tells a new row ("Add") apart from an edited one.
            if (args.RequestType.Equals(Syncfusion.Blazor.Grids.Action.Save))
            {
                if (args.Action == "Add")
                {
                    // New routes are sent with CompanyId 0 and AllowAddition true, which leaves
                    // the route open for stops.
                    args.Data.CompanyId = 0;
                    args.Data.AllowAddition = true;
                    var newCustRoute = await CustomRouteService.AddRoute(args.Data);
                    // Putting the returned route into args.Data lets the grid row show the values
                    // the service sent back, such as its Id.
                    if (newCustRoute != null)
                        args.Data = newCustRoute;

                    toastService.ShowSuccess(OPDictionary["Custom Route was added successfully"]);
                }
                else
                {
                    await CustomRouteService.UpdateCustomRoute(args.Data);
                    CustomRoutes = (await CustomRouteService.GetAllCustomRoutes(1)).ToList();
                    toastService.ShowSuccess(OPDictionary["Custom Route was updated successfully"]);
                }

            }

            // Cancelling stops the grid from removing the row itself; the route is deleted only
            // after the modal confirms, as kind 'c'.
            if (args.RequestType.Equals(Syncfusion.Blazor.Grids.Action.Delete))
            {
                args.Cancel = true;
                DataToDelete = args.Data;
                deleteMessage = $"{OPDictionary["Are you sure you want to delete"]} \"{args.Data.RouteName}\"";
                deletedDatatype = 'c';
                DeleteConfirmation.Show();


            }
        }
        /// <summary>
        /// Handles stop grid actions for the route customRoutesId. categoryUnits is a deferred
        /// query, so each Count() re-reads the current CustomRouteStops.
        /// </summary>
        public async Task UnitsEventHandler(ActionEventArgs<CustomRouteStopViewModel> args, int customRoutesId)
        {

            var categoryUnits = CustomRouteStops.Where(u => u.CustomRoutesId == customRoutesId);

            // Fetched fresh from the service, so it is a separate object from the matching entry
            // in CustomRoutes and keeps the StopsNo read before this save.
            var customroutetoedit = (await CustomRouteService.GetAllCustomRoutes(1))
                    .Where(x => x.Id == customRoutesId).FirstOrDefault();


            if (args.RequestType.ToString() == "Add")
            {
                // No stops yet means the row being added is the route's first stop, with both
                // locations chosen by the user.
                if (categoryUnits.Count() == 0)
                {
                    IsFirstStop = true;
                    IsEditing = true;
                }
                else
                {
                    if (Locations.Count() < 2)
                    {
                        DisableAdding = true;
                        toastService.ShowInfo(OPDictionary["Need more locations to create Custom Route"]);
                        args.Cancel = true;
                        return;
                    }
                    else if ((Locations.Count() <= 2) && (categoryUnits.Count() > 0))
                    {
                        DisableAdding = true;
                        toastService.ShowInfo(OPDictionary["Need more locations to create Custom Route"]);
                        args.Cancel = true;
                        return;
                    }
                    else if (categoryUnits.Count() != (Locations.Count() - 1))
                    {
                        IsFirstStop = false;
                        LabelToDisplay = OPDictionary["Previous Stop"];
                        args.Data.FirstStop = Convert.ToInt16(1);
                        IsEditing = true;
                        previous = (await CustomRouteService.GetFinalStop(Convert.ToByte(customRoutesId))).SecondStop;
                    }
                    else
                    {
                        DisableAdding = false;
                        IsEditing = true;
                    }

                }

            }
            else if (args.RequestType.ToString() == "BeginEdit")
            {

                // IsEditing false switches GetHeaderText to the edit header and Update button
                // text.
                IsEditing = false;
                if (args.Data.FirstStop != 0)
                {
                    previous = args.Data.FirstStop;
                }
                var FirstStopUnit = categoryUnits.FirstOrDefault();
                // Only the route's first stop in cache order gets the "First Stop" label; every
                // other stop gets "Previous Stop".
                if ((FirstStopUnit != null) && (FirstStopUnit.Id == args.Data.Id))
                {
                    LabelToDisplay = OPDictionary["First Stop"];
                }
                else
                {
                    LabelToDisplay = OPDictionary["Previous Stop"];
                }
            }
            if (args.RequestType.Equals(Syncfusion.Blazor.Grids.Action.Save))
            {
                // Each check fills one displaymessage field with inline error text and cancels the
                // save before anything is written.
                if (args.Data.FirstStop == 0)
                {
                    displaymessage = OPDictionary["You must choose first stop"];
                    args.Cancel = true;
                    displaymessage2 = string.Empty;
                    displaymessage3 = string.Empty;
                    return;
                }
                else if (args.Data.SecondStop == 0)
                {
                    displaymessage = string.Empty;
                    displaymessage2 = OPDictionary["You must choose second stop"];
                    args.Cancel = true;
                    return;
                }
                else if (args.Data.SecondStop == args.Data.FirstStop)
                {
                    displaymessage = string.Empty;
                    displaymessage2 = string.Empty;
                    displaymessage3 = OPDictionary["You can't choose same location twice"];
                    args.Cancel = true;
                    return;
                }
                else
                {
                    displaymessage = string.Empty;
                    displaymessage2 = string.Empty;
                    displaymessage3 = string.Empty;
                }

                if (args.Action == "Add")
                {


                    SavingError = false;
                    IsEditing = true;
                    StateHasChanged();
                    // The first stop is created as the final stop, and the route's StopsNo becomes
                    // 2 because the first stop joins two locations.
                    if (IsFirstStop == true)
                    {

                        // Convert.ToByte throws OverflowException for ids above 255.
                        args.Data.CustomRoutesId = Convert.ToByte(customRoutesId);
                        args.Data.IsFinalStop = true;
                        await CustomRouteService.CreateRouteStop(args.Data);
                        var customRoute = CustomRoutes
                            .Where(u => u.Id == customRoutesId).FirstOrDefault();
                        customRoute.StopsNo = 2;
                        await CustomRouteService.UpdateCustomRoute(customRoute);
                        await CustomRouteStopsGrid.AddRecordAsync();

                        /// check if this is the last of all stops
                        if (customroutetoedit.StopsNo == Locations.Count())
                        {
                            customroutetoedit.AllowAddition = false;
                            await CustomRouteService.UpdateCustomRoute(customroutetoedit);
                            CustomRoutes = (await CustomRouteService.GetAllCustomRoutes(1)).ToList();

                        }


                        await CustomRouteStopsGrid.Refresh();
                        await CustomRouteStopsGrid.RefreshColumnsAsync();
                        toastService.ShowSuccess(OPDictionary["Route was added successfully"]);

                    }
                    else
                    {

                        // Rejects the new second location if it already appears as either end of
                        // any stop on this route, so no location is visited twice.
                        foreach (var category in categoryUnits)
                        {
                            if ((args.Data.SecondStop == category.SecondStop) || (args.Data.SecondStop == category.FirstStop))
                            {
                                SavingError = true;
                            }
                        }
                        if (SavingError)
                        {
                            toastService.ShowWarning(OPDictionary["You can't choose same location twice"]);
                            args.Cancel = true;
                            return;
                        }

                        args.Data.CustomRoutesId = Convert.ToByte(customRoutesId);
                        args.Data.IsFinalStop = true;
                        // Chains the new stop onto the route. The old final stop loses its final
                        // flag and its SecondStop becomes the new stop's FirstStop. Example: final
                        // stop A→B and a chosen second stop C give a new stop B→C.
                        var temp = await CustomRouteService.GetFinalStop(Convert.ToByte(customRoutesId));
                        temp.IsFinalStop = false;
                        await CustomRouteService.UpdateCustomRouteStop(temp);
                        args.Data.FirstStop = temp.SecondStop;
                        var customRoute = CustomRoutes
                            .Where(u => u.Id == customRoutesId).FirstOrDefault();
                        // Example: StopsNo 3 becomes 4; the route is updated before the new stop
                        // is created.
                        customRoute.StopsNo = Convert.ToByte(customRoute.StopsNo + 1);
                        await CustomRouteService.UpdateCustomRoute(customRoute);
                        await CustomRouteService.CreateRouteStop(args.Data);

                        await CustomRouteStopsGrid.AddRecordAsync();


                        /// check if this is the last of all stops      
                        SavingError = false;
                        // Compared with the StopsNo read before the increment. Example: 5
                        // locations and a StopsNo of 4 before this save copy the new count 5 and
                        // set AllowAddition false, which closes the route to more stops.
                        if (customroutetoedit.StopsNo == (Locations.Count() - 1))
                        {
                            customroutetoedit.StopsNo = customRoute.StopsNo;
                            customroutetoedit.AllowAddition = false;
                            await CustomRouteService.UpdateCustomRoute(customroutetoedit);
                            CustomRoutes = (await CustomRouteService.GetAllCustomRoutes(1)).ToList();

                        }

                        toastService.ShowSuccess(OPDictionary["Route was added successfully"]);


                    }


                }
                else
                {
                    // Both branches send the same update; afterwards the stop cache is reloaded
                    // from the service.
                    if (args.Data.IsFinalStop == true)
                    {
                        await CustomRouteService.UpdateCustomRouteStop(args.Data);
                    }
                    else
                    {
                        await CustomRouteService.UpdateCustomRouteStop(args.Data);
                    }

                    CustomRouteStops = (await CustomRouteService.GetAllStops()).ToList();
                    toastService.ShowSuccess(OPDictionary["Description was updated successfully"]);
                }

            }

            if (args.RequestType.Equals(Syncfusion.Blazor.Grids.Action.Delete))
            {
                // The first stop is the route's first entry in cache order. Deleting it removes
                // the whole route (kind 'f'), deleting the final stop removes only that stop
                // ('l'), and deleting any other stop also removes every stop after it ('m').
                var FirstStopUnit = CustomRouteStops
                            .Where(b => b.CustomRoutesId == args.Data.CustomRoutesId)
                            .FirstOrDefault();

                if (FirstStopUnit.Id == args.Data.Id)
                {
                    args.Cancel = true;
                    DataToDeleteChild = args.Data;
                    deleteMessage = OPDictionary["Are you sure you want to delete this custom route including all its stops?"] ?? "";
                    deletedDatatype = 'f';
                    DeleteConfirmation.Show();

                }
                else if (args.Data.IsFinalStop == true)
                {
                    args.Cancel = true;
                    DataToDeleteChild = args.Data;
                    deleteMessage = OPDictionary["Are you sure you want to delete the last stop of this custom route?"] ?? "";
                    deletedDatatype = 'l';
                    DeleteConfirmation.Show();
                }
                else
                {
                    args.Cancel = true;
                    DataToDeleteChild = args.Data;
                    deleteMessage = OPDictionary["Are you sure you want to delete the this stop of this custom route including all the rest of the stops?"] ?? "";
                    deletedDatatype = 'm';
                    DeleteConfirmation.Show();
                }

            }
        }
        /// <summary>
        /// Reloads the stop cache after a grid save, so the next UnitsEventHandler call sees the
        /// new stop.
        /// </summary>
        public async Task ActionCompleteHandler(Syncfusion.Blazor.Grids.ActionEventArgs<CustomRouteStopViewModel> arg)
        {
            if (arg.RequestType.Equals(Syncfusion.Blazor.Grids.Action.Save))
            {
                CustomRouteStops = (await CustomRouteService.GetAllStops()).ToList();
            }

        }


        public bool DisableAdding = true;
        public void firstUnit(BeginEditArgs<CustomRouteStopViewModel> args, int categoryId)
        {
            var categoryUnits = CustomRouteStops.Where(u => u.CustomRoutesId == categoryId);
            if (categoryUnits == null)
            {
                baseUnit = false;
            }
        }

        /// <summary>
        /// Inline validation text for a missing first stop, a missing second stop and a repeated
        /// location, set during stop Save.
        /// </summary>
        public String displaymessage { get; set; } = String.Empty;
        public String LabelToDisplay { get; set; } = String.Empty;
        public String displaymessage2 { get; set; } = String.Empty;
        public String displaymessage3 { get; set; } = String.Empty;
        public bool baseUnit = true;
        public bool IsEditing = true;
        public string SaveButtonText { get; set; } = String.Empty;
        public CustomRouteViewModel DataToDelete { get; set; }
        public CustomRouteStopViewModel DataToDeleteChild { get; set; }
        /// <summary>
        /// Kind of pending delete: 'c' route from the route grid, 'f' first stop (whole route), 'l'
        /// final stop, 'm' middle stop and the stops after it.
        /// </summary>
        public char deletedDatatype { get; set; }

        /// <summary>
        /// Called with the modal's answer; nothing happens unless deletConfirmed is true. Any
        /// exception is passed to Error.ProcessError along with the RTL flag.
        /// </summary>
        public async Task Confirmdelete(bool deletConfirmed)
        {

            try
            {
                if (deletConfirmed)
                {

                    if (deletedDatatype == 'c')
                    {
                        await CustomRouteService.DeleteRoute(DataToDelete.Id);
                        CustomRoutes = (await CustomRouteService.GetAllCustomRoutes(1)).ToList();
                        DeleteConfirmation.close();
                        toastService.ShowSuccess(OPDictionary["Custom Route was deleted successfully"]);
                    }
                    else if (deletedDatatype == 'l')
                    {
                        // The stop whose SecondStop equals the deleted stop's FirstStop on the
                        // same route is the one before it; it becomes final before the deleted
                        // stop is removed.
                        var secondtolaststop = CustomRouteStops
                            .Where(b => (b.SecondStop == DataToDeleteChild.FirstStop) && (b.CustomRoutesId == DataToDeleteChild.CustomRoutesId))
                            .FirstOrDefault();
                        secondtolaststop.IsFinalStop = true;
                        await CustomRouteService.UpdateCustomRouteStop(secondtolaststop);
                        await CustomRouteService.DeleteRouteStop(DataToDeleteChild.Id);



                        var customRoute = CustomRoutes
                            .Where(c => c.Id == DataToDeleteChild.CustomRoutesId)
                            .FirstOrDefault();
                        // Example: StopsNo 4 becomes 3, and AllowAddition is set true again
                        // because a location is now free.
                        customRoute.StopsNo = Convert.ToByte(customRoute.StopsNo - 1);
                        customRoute.AllowAddition = true;
                        await CustomRouteService.UpdateCustomRoute(customRoute);


                        CustomRouteStops = (await CustomRouteService.GetAllStops()).ToList();
                        await CustomRouteStopsGrid.Refresh();
                        await CustomRouteStopsGrid.RefreshColumnsAsync();
                        DeleteConfirmation.close();
                        toastService.ShowSuccess(OPDictionary["Deleted Successfully!"]);
                    }
                    else if (deletedDatatype == 'm')
                    {

                        // The stop before the chosen one becomes the new final stop. Every stop on
                        // the route with a higher Id is then deleted, which depends on stop ids
                        // rising in route order.
                        var NewLastStop = CustomRouteStops
                       .Where(b => (b.SecondStop == DataToDeleteChild.FirstStop) && (b.CustomRoutesId == DataToDeleteChild.CustomRoutesId))
                       .FirstOrDefault();
                        NewLastStop.IsFinalStop = true;
                        await CustomRouteService.UpdateCustomRouteStop(NewLastStop);

                        // Example: stops with Ids 10, 11, 12 and 13, deleting 12: NewLastStop is
                        // 11, Ids 12 and 13 are deleted, counter is 2 and StopsNo drops by 2.
                        int counter = 0;
                        foreach (var stop in CustomRouteStops.Where(b => b.CustomRoutesId == NewLastStop.CustomRoutesId))
                        {
                            if (stop.Id > NewLastStop.Id)
                            {
                                await CustomRouteService.DeleteRouteStop(stop.Id);
                                counter++;
                            }
                        }
                        var customRoute = CustomRoutes
                            .Where(c => c.Id == DataToDeleteChild.CustomRoutesId)
                            .FirstOrDefault();
                        if (customRoute != null)
                        {
                            customRoute.StopsNo = Convert.ToByte(customRoute.StopsNo - counter);
                            customRoute.AllowAddition = true;
                            await CustomRouteService.UpdateCustomRoute(customRoute);
                        }

                        CustomRouteStops = (await CustomRouteService.GetAllStops()).ToList();
                        await CustomRouteStopsGrid.Refresh();
                        await CustomRouteStopsGrid.RefreshColumnsAsync();
                        DeleteConfirmation.close();
                        toastService.ShowSuccess(OPDictionary["Deleted Successfully!"]);
                    }
                    else
                    {
                        // Kind 'f': deletes every stop on the route with an Id at or above the
                        // first stop's, then the route itself, and reloads both caches.
                        int counter = 0;
                        foreach (var stop in CustomRouteStops.Where(b => b.CustomRoutesId == DataToDeleteChild.CustomRoutesId))
                        {
                            if (stop.Id >= DataToDeleteChild.Id)
                            {
                                await CustomRouteService.DeleteRouteStop(stop.Id);
                                counter++;
                            }
                        }
                        await CustomRouteService.DeleteRoute(DataToDeleteChild.CustomRoutesId);
                        CustomRouteStops = (await CustomRouteService.GetAllStops()).ToList();
                        CustomRoutes = (await CustomRouteService.GetAllCustomRoutes(1)).ToList();
                        DeleteConfirmation.close();
                        toastService.ShowSuccess(OPDictionary["Custom Route was deleted successfully"]);

                        await CustomRoutesGrid.RefreshColumnsAsync();
                        await CustomRoutesGrid.Refresh();
                    }


                };
            }
            catch (Exception e)
            {
                await Error.ProcessError(e, languageHelper.IsRTL);
            }
        }

        /// <summary>
        /// Discards the stop grid's open edit without saving.
        /// </summary>
        public async Task Cancel()
        {
            await CustomRouteStopsGrid.CloseEditAsync();
        }

        /// <summary>
        /// Commits the stop grid's open edit through EndEditAsync.
        /// </summary>
        public async Task Save()
        {
            await CustomRouteStopsGrid.EndEditAsync();
        }

        /// <summary>
        /// Has a side effect: it also sets SaveButtonText. IsEditing true (set on Add) gives the
        /// add texts, and false (set on BeginEdit) gives the edit texts.
        /// </summary>
        public string GetHeaderText(CustomRouteStopViewModel customRouteStopsGrid)
        {
            if (IsEditing)
            {
                SaveButtonText = OPDictionary["Add"];
                return OPDictionary["Add New"];

            }
            SaveButtonText = OPDictionary["Update"];
            return OPDictionary["Edit Details"];
        }


    }
}
