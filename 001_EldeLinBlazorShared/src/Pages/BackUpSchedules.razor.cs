/*
 * Edits one BackUpSchedule passed in by the parent: its frequency type, the option ids in
 * FrequencyList and the times in TimeList. Frequency types are fetched once from DbBackUpService,
 * and on every parameter set the current type is matched by FrequencyTypeId. Each change made here
 * invokes OnActionEnd so the parent can record that edits occurred. The remove methods never empty
 * either list.
 */
using EldeLin.Blazor.Shared.Services;
using EldeLin.Blazor.Shared.ViewModels;
using Microsoft.AspNetCore.Components;
namespace EldeLin.Blazor.Shared.Pages
{
    public class BackUpSchedulesBase : ComponentBase
    {
        [Inject]
        public DbBackUpService DbBackUpService { get; set; }

        [Parameter]
        public BackUpSchedule BackUpSchedules { get; set; } = new BackUpSchedule();
        [Parameter]
        public EventCallback OnActionEnd { get; set; }
        [Parameter]
        public Dictionary<string, string> Dictionary { get; set; } = new Dictionary<string, string>();
        [Parameter]
        public bool IsDisabled { get; set; }

        public List<BackUpFrequencyType> backUpFrequencyTypes = new List<BackUpFrequencyType>();
        public BackUpFrequencyType frequency { get; set; } = new BackUpFrequencyType();

        protected override async Task OnParametersSetAsync()
        {
            try
            {
                // Options are fetched only while the list is empty, so later parameter updates
                // reuse the first result.
                if (backUpFrequencyTypes.Count == 0)
                {
                    backUpFrequencyTypes = await DbBackUpService.GetBackUpOptions();
                }
                // First throws when no type matches FrequencyTypeId; the catch then leaves
                // frequency at its previous value.
                frequency = backUpFrequencyTypes.First(ft => BackUpSchedules.FrequencyTypeId == ft.Id);
            }
            catch (Exception)
            {
            }
        }

        public void FreqSelectedHandler(BackUpFrequencyType frequencyType)
        {
            BackUpSchedules.FrequencyTypeId = frequencyType.Id;
            // Option ids belong to one frequency type, so switching types drops them all and then
            // selects the new type's first option when it has any.
            BackUpSchedules.FrequencyList.Clear();
            frequency = frequencyType;
            if (frequencyType.Options.Any())
            {
                AddOption(frequencyType.Options.First());
            }
            else
            {
                // With no option to add, the parent is notified here, since AddOption would
                // otherwise do it.
                OnActionEnd.InvokeAsync();
            }
        }

        public void CheckedChangedHandler(bool Check, FrequencyOption frequencyOption)
        {
            if (Check)
            {
                AddOption(frequencyOption);
            }
            else
            {
                RemoveOption(frequencyOption);
            }
        }

        public void AddOption(FrequencyOption frequencyOption)
        {
            // Ids are stored in string form, which is what RemoveOption compares against.
            BackUpSchedules.FrequencyList.Add(frequencyOption.Id.ToString());
            OnActionEnd.InvokeAsync();
        }

        public void RemoveOption(FrequencyOption frequencyOption)
        {
            // The last remaining id is never removed, whatever its value; with ["2"] a request to
            // remove option 5 also returns without change.
            if (BackUpSchedules.FrequencyList.Count == 1)
            {
                return;
            }
            // If the id is not in the list, nothing changes and the parent is not notified.
            var item = BackUpSchedules.FrequencyList.FirstOrDefault(v => v.Equals(frequencyOption.Id.ToString()));
            if (item == null)
                return;
            BackUpSchedules.FrequencyList.Remove(item);
            OnActionEnd.InvokeAsync();
        }

        public void TimeCheckedChangedHandler(bool Check, string Time)
        {
            if (Check)
            {
                AddTime(Time);
            }
            else
            {
                RemoveTime(Time);
            }
        }

        public void AddTime(string Time)
        {
            BackUpSchedules.TimeList.Add(Time);
            OnActionEnd.InvokeAsync();
        }

        public void RemoveTime(string time)
        {
            // At least one time always stays, as with the option ids.
            if (BackUpSchedules.TimeList.Count == 1)
            {
                return;
            }
            BackUpSchedules.TimeList.Remove(time);
            OnActionEnd.InvokeAsync();
        }
    }
}
