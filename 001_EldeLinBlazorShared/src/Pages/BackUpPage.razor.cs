/*
 * Loads full and differential backup schedules plus backup settings from DbBackUpService, then
 * keeps an editable copy and a cloned snapshot of each so the page can save edits or roll them
 * back. CloneData takes the snapshots after loading and after every save, and DiscardHandler
 * restores from them. Child edits report through OnActionEndHandler, which sets ChangesOccured
 * until a save or a discard clears it.
 */
using EldeLin.Blazor.Shared.Services;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels;
using Microsoft.AspNetCore.Components;

namespace EldeLin.Blazor.Shared.Pages
{
    public class BackUpPageBase : ComponentBase
    {
        [Inject]
        public DbBackUpService DbBackUpService { get; set; }

        /// <summary>
        /// Editable values bound to the page; the temp fields below hold cloned snapshots of these
        /// for Discard.
        /// </summary>
        public BackUpSchedule BackUpSchedules = new BackUpSchedule();
        public BackUpSchedule diffBackUpSchedules = new BackUpSchedule();
        public BackUpSchedule tempBackUpSchedules = new BackUpSchedule();
        public BackUpSchedule tempDiffBackUpSchedules = new BackUpSchedule();
        public BackUpSettings backUpSettings = new BackUpSettings();
        public BackUpSettings tempBackUpSettings = new BackUpSettings();
        public bool ChangesOccured { get; set; }
        public bool Render { get; set; }

        [Inject]
        public IDictionaryService Dictionary { get; set; }

        public Dictionary<string, string> PDictionary { get; set; } = new Dictionary<string, string>();

        protected override async Task OnInitializedAsync()
        {
            try
            {
                PDictionary = await Dictionary.GetDictionary(309);
                BackUpSchedules = await DbBackUpService.GetFullBackUpSchedules();
                diffBackUpSchedules = await DbBackUpService.GetDiffBackUpSchedules();
                backUpSettings = await DbBackUpService.GetBackUpSettings();
                // Snapshots must be taken from the loaded values, otherwise a Discard would
                // restore the empty defaults created at construction.
                CloneData();
                // Render is set only after every load and the snapshot succeed; if any call
                // throws, the catch swallows it and Render stays false.
                Render = true;
            }
            catch (Exception)
            {
            }
        }

        public async Task GenerateBackUp()
        {
            await DbBackUpService.GenerateBackUp();
        }

        public void CloneData()
        {
            tempBackUpSchedules = BackUpSchedules.Clone();
            tempDiffBackUpSchedules = diffBackUpSchedules.Clone();
            tempBackUpSettings = backUpSettings.Clone();
        }

        /// <summary>
        /// Restores clones rather than the snapshots themselves, so later edits cannot change the
        /// snapshot. Settings are restored along with the two schedules.
        /// </summary>
        public void DiscardHandler()
        {
            BackUpSchedules = tempBackUpSchedules.Clone();
            diffBackUpSchedules = tempDiffBackUpSchedules.Clone();
            backUpSettings = tempBackUpSettings.Clone();
            ChangesOccured = false;
        }

        /// <summary>
        /// The snapshots are refreshed after saving, so a Discard after saving restores the saved
        /// values.
        /// </summary>
        public async Task SaveHandler()
        {
            // The settings are saved first, then both schedule objects go through the same
            // UpdateBackUpSchedules call, one after the other.
            await DbBackUpService.UpdateBackUpSettings(backUpSettings);
            await DbBackUpService.UpdateBackUpSchedules(BackUpSchedules);
            await DbBackUpService.UpdateBackUpSchedules(diffBackUpSchedules);
            CloneData();
            ChangesOccured = false;
        }

        public void OnActionEndHandler()
        {
            ChangesOccured = true;
        }

        public void DiffBackUpCheckChanged(bool value)
        {
            // The flag is set only on the editable copy and reaches the service on the next save.
            diffBackUpSchedules.IsRunning = value;
            OnActionEndHandler();
        }
    }
}
