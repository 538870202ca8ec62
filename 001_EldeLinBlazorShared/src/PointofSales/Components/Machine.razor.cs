/*
 * Creates or edits one machine record and its devices, reloading whenever the component's
 * parameters are set. An Id above zero loads an existing machine; otherwise a new machine is built
 * with an empty name and every device the service returns. After each load or successful save,
 * CloneData snapshots deep copies of the machine and its devices, and ConfirmDiscard restores from
 * that snapshot. Save updates existing records, or checks new ones for a duplicate name before
 * adding them. ShowDialogBox is two-way bound to the parent, and ChangeOccured tracks unsaved
 * edits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.POSServices;
using EldeLin.Blazor.Shared.ViewModels.Machines;

namespace EldeLin.Blazor.Shared.PointofSales.Components
{
    [Authorize]
    public partial class Machine
    {
        /// <summary>
        /// Filled from dictionary 239 on each load; Save reads its success text from here, and
        /// GetValueOrDefault gives null when the key is absent.
        /// </summary>
        public Dictionary<string, string> langDictionary { get; set; } = new();
        private int _Id;
        private bool _ShowDialogBox;

        public MachineView machine { get; set; } = new();
        public MachineView TempMachineStore { get; set; } = new();

        /// <summary>
        /// Device copies are kept apart from TempMachineStore because ConfirmDiscard restores the
        /// devices from this list; it stays null until the first CloneData.
        /// </summary>
        public IEnumerable<MachineDeviceView> TempDeviceStore { get; set; }

        [Inject]
        public EldeLin.Blazor.Shared.Services.POSServices.MachineService machineService { get; set; }

        [Inject]
        public NavigationManager NavigationManager { get; set; }

        [Inject]
        public IDictionaryService dictionaryService { get; set; }

        [Inject]
        public LanguageHelper _languageHelper { get; set; }

        [Inject]
        public Blazored.Toast.Services.IToastService toastService { get; set; }

        [Parameter]
        public int Id
        {
            get { return _Id; }
            // Only a different Id clears ChangeOccured, so a rerender with the same Id keeps the
            // unsaved-edit flag.
            set
            {
                if (_Id == value)
                {
                    return;
                }
                _Id = value;
                ChangeOccured = false;
            }
        }

        [Parameter]
        public bool ShowDialogBox
        {
            get
            {
                return _ShowDialogBox;
            }
            // The parent is notified only on a real change, which keeps @bind from looping; the
            // callback is not awaited.
            set
            {
                if (_ShowDialogBox == value)
                {
                    return;
                }
                _ShowDialogBox = value;
                ShowDialogBoxChanged.InvokeAsync(value);
            }
        }

        [Parameter]
        public EventCallback<bool> ShowDialogBoxChanged { get; set; }

        public bool ChangeOccured { get; set; }

        public string AlertMessage { get; set; } = "No Alert Found";

        public bool ShowAlertDialogBox { get; set; } = false;

        public bool DuplicateRecord { get; set; }

        public bool IsEditPage
        {
            get
            {
                return Id > 0;
            }
        }

        public bool IsRender { get; set; }

        protected override async Task OnParametersSetAsync()
        {
            try
            {
                // IsRender is false while data loads and becomes true only when loading succeeds;
                // a rethrown exception leaves it false.
                IsRender = false;
                langDictionary = await dictionaryService.GetDictionary(239);


                if (IsEditPage)
                {
                    // Edit Page
                    machine = await machineService.GetMachine(Id);
                }
                else
                {
                    // New Page
                    machine = new MachineView();
                    machine.MachineName = string.Empty;
                    machine.MachineDevices = new();
                    // A new machine starts out with every device returned by the service.
                    var details = await machineService.GetMachineDevices();
                    machine.MachineDevices.Clear();
                    machine.MachineDevices.AddRange(details);
                }
                IsRender = true;

                // The snapshot is taken after every load, so a discard returns to the loaded
                // state.
                CloneData();

            }
            catch (Exception)
            {
                throw;
            }

        }

        public void GoToMachines()
        {
            NavigationManager.NavigateTo("Machines");
        }

        public void CloneData()
        {
            TempMachineStore = machine.Clone();
            // Each device is cloned, so edits to machine.MachineDevices leave the snapshot
            // unchanged.
            TempDeviceStore = machine.MachineDevices.Select(d => d.Clone()).ToList();
        }

        public void Discard()
        {
            AlertMessage = $"Are You Sure? You Want To Discard The Changes.";
            ShowAlertDialogBox = true;
            // DuplicateRecord false marks this alert as the discard confirmation rather than the
            // duplicate warning.
            DuplicateRecord = false;
        }

        public void ConfirmDiscard()
        {
            machine = TempMachineStore.Clone();
            // Fresh clones are used so the snapshot stays intact for later discards.
            machine.MachineDevices = TempDeviceStore.Select(d => d.Clone()).ToList();
            ChangeOccured = false;
            ChangeOccured = false;
            ShowAlertDialogBox = false;
        }

        public void close()
        {
            DuplicateRecord = false;
            ShowAlertDialogBox = false;
        }

        public void dialogeClose()
        {
            // Closes the main dialog, notifying the parent, and any open alert.
            ShowDialogBox = false;
            DuplicateRecord = false;
            ShowAlertDialogBox = false;
        }

        public async Task Save()
        {
            try
            {

                if (IsEditPage)
                {
                    await machineService.UpdateMachine(machine);
                }
                else
                {

                    //validate for duplicates
                    var record = await machineService.GetMachineByName(machine.MachineName);

                    if (record != null)
                    {
                        DuplicateRecord = true;
                        AlertMessage = $"The Machine Record Already Exists";
                        ShowAlertDialogBox = true;
                        return;
                    }

                    await machineService.AddMachine(machine);
                }
                // After a successful save, the snapshot is replaced, so a later Discard returns to
                // the saved values.
                CloneData();
                toastService.ShowSuccess(langDictionary.GetValueOrDefault("Machine Record Has been saved"));
                ChangeOccured = false;
                ShowDialogBox = false;
            }
            catch (Exception ex)
            {
                // On failure the error shows as a toast, while the dialog and ChangeOccured stay
                // as they were.
                toastService.ShowError(ex.Message);
            }
        }

        public void Changehappend()
        {
            // No change is flagged while the name is null or empty.
            if (string.IsNullOrEmpty(machine.MachineName))
            {
                return;
            }
            ChangeOccured = true;
        }

        public void Changehappend(string Name)
        {

            // A null or empty name is stored as given and clears the flag; any other name is
            // trimmed before it is stored, so "  Press 1 " becomes "Press 1", and the change is
            // flagged.
            if (string.IsNullOrEmpty(Name))
            {
                machine.MachineName = Name;
                ChangeOccured = false;
                return;
            }
            machine.MachineName = Name.Trim();
            ChangeOccured = true;
        }
    }
}
