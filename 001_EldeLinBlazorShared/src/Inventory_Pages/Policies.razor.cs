/*
 * Backs a Blazor page that shows policies grouped by feature and lets the user search, toggle,
 * edit, save or discard them through the policy service. Initialization loads a translation
 * dictionary and all groups into FilteredPoliciesList, which the page shows, then stores Clone()
 * copies in PoliciesList as the snapshot that filtering and resetting rebuild from. Edits collect
 * in UpdatedPolicies and raise ShowSaveButton until SavePolicyChanges validates and sends them,
 * reloads the groups and takes a new snapshot. UpdateMultiplePolicies writes to the service at
 * once and does not use the pending list.
 */
using Blazored.Toast.Services;
using Microsoft.AspNetCore.Components;
using EldeLin.Application.Shared.Custom_Exceptions;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.InventoryServices;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Grids;
using SortDirection = Syncfusion.Blazor.Grids.SortDirection;

namespace EldeLin.Blazor.Shared.Inventory_Pages
{
    public class PoliciesBase : ComponentBase
    {
        [Parameter]
        public string ModuleCode { get; set; } = string.Empty;
        [Inject]
        public IToastService _ToastService { get; set; }

        [Inject]
        public IPolicySetupService PolicySetupService { get; set; }
        [Inject]
        private IDictionaryService _dictionaryService { get; set; }
        [Inject]
        public LanguageHelper _languageHelper { get; set; }
        public Dictionary<string, string> Polictionary { get; set; }
        /// <summary>
        /// Looks the text up in the dictionary loaded during initialization and returns null for a
        /// missing key.
        /// </summary>
        public string TranslateTxt(string txt)
        {
            return Polictionary.GetValueOrDefault(txt);
        }
        public List<PolicySetupViewModel> FilteredPoliciesList { get; set; } = new List<PolicySetupViewModel>();
        public List<PolicySetupViewModel> PoliciesList { get; set; } = new List<PolicySetupViewModel>();
        public SfGrid<Policy> PoliciesGrid { get; set; } = new SfGrid<Policy>();
        /// <summary>
        /// Pending edits waiting to be saved; the handlers below keep at most one entry per policy.
        /// </summary>
        public List<Policy> UpdatedPolicies { get; set; } = new List<Policy>();
        public bool ShowSaveButton { get; set; }
        public string SearchString { get; set; } = string.Empty;
        /// <summary>
        /// Becomes true only after the dictionary and the policies have loaded without an
        /// exception.
        /// </summary>
        public bool dic { get; set; }
        protected override async Task OnInitializedAsync()
        {
            try
            {
                // The dictionary is loaded first so that TranslateTxt can serve the later toasts.
                Polictionary = await _dictionaryService.GetDictionary(30);
                FilteredPoliciesList = (await PolicySetupService.GetAllPolicies()).ToList();
                // When policy 11 in group 7 is false or missing, policy 12 is removed from that
                // group, so it is neither shown nor part of the snapshot.
                if ((FilteredPoliciesList.FirstOrDefault(b => b.Id == 7)
                    .Policies?.FirstOrDefault(b => b.Id == 11)?.PolicyValue ?? false) == false)
                {
                    FilteredPoliciesList.FirstOrDefault(b => b.Id == 7).Policies.Remove(
                        FilteredPoliciesList.FirstOrDefault(b => b.Id == 7).Policies.FirstOrDefault(b => b.Id == 12));
                }
                dic = true;
                // The snapshot is taken after that removal, so resets and filters also leave
                // policy 12 out.
                ClonePolicies();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }
        public void ClonePolicies()
        {
            PoliciesList = FilteredPoliciesList.Select(v => v.Clone()).ToList();
        }
        public async Task ResetPolicies()
        {
            // Rebuilds the shown list from the snapshot and clears the search. The grid is
            // refreshed only if a reference to it exists.
            FilteredPoliciesList = PoliciesList.Select(v => v.Clone()).ToList();
            SearchString = string.Empty;
            if (PoliciesGrid != null)
            {
                await PoliciesGrid.Refresh();
            }
            await InvokeAsync(StateHasChanged);
        }
        public void OnCellEditHander(CellSaveArgs<Policy> args)
        {
            if (!args.IsChangeHappend())
            {
                return;
            }
            // Removing by Id before adding means the latest edited data for a policy replaces any
            // earlier entry.
            UpdatedPolicies.RemoveAll(x => x.Id == args.Data.Id);
            UpdatedPolicies.Add(args.Data);
            ShowSaveButton = true;
        }
        public async Task SavePolicyChanges()
        {
            try
            {
                if (UpdatedPolicies == null)
                {
                    return;
                }
                // All pending policies are validated before any update is sent, so a
                // ValidationException stops the save before the service receives anything.
                UpdatedPolicies.ForEach(x => x.ValidatePolicy());
                foreach (var policy in UpdatedPolicies)
                {
                    await PolicySetupService.UpdatePolicy(policy);
                }
                this.UpdatedPolicies = new List<Policy>();
                ShowSaveButton = false;
                // Reloads from the service and applies the same rule for hiding policy 12 as
                // initialization does.
                FilteredPoliciesList = (await PolicySetupService.GetAllPolicies()).ToList();
                if ((FilteredPoliciesList.FirstOrDefault(b => b.Id == 7)
                    .Policies?.FirstOrDefault(b => b.Id == 11)?.PolicyValue ?? false) == false)
                {
                    FilteredPoliciesList.FirstOrDefault(b => b.Id == 7).Policies.Remove(
                        FilteredPoliciesList.FirstOrDefault(b => b.Id == 7).Policies.FirstOrDefault(b => b.Id == 12));
                }
                PoliciesList = FilteredPoliciesList;
                // PoliciesList ends up holding clones of the reloaded groups, kept apart from the
                // shown objects.
                ClonePolicies();
                _ToastService.ShowSuccess("Changes has been saved successfully");
            }
            catch (ValidationException e)
            {
                // Each message key is translated and followed by a space. For example, keys A and
                // B give "tA tB ". A missing key adds nothing, because concatenating null yields
                // an empty string.
                string message = "";
                if (e.Messages != null)
                {
                    foreach (var item in e.Messages)
                    {
                        message += TranslateTxt(item) + " ";
                    }
                }
                _ToastService.ShowWarning(message);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                _ToastService.ShowError("Changes could not be saved");
            }
        }
        public async Task Discard()
        {
            this.UpdatedPolicies = new List<Policy>();
            await ResetPolicies();
            ShowSaveButton = false;
            _ToastService.ShowSuccess("Changes has been discarded successfully");
        }

        public async Task UpdateMultiplePolicies(ChangeEventArgs<bool> args, Policy policy)
        {
            try
            {
                policy.ValidatePolicy();
                // Compares the new value with the stored one, so nothing is written when the value
                // is unchanged.
                var checker = await PolicySetupService.getSinglePolicy(policy.Id);
                if (policy.PolicyValue != checker.PolicyValue)
                {
                    // Every other policy in the toggled policy's feature is set to false and
                    // saved. For example, toggling policy 4 in a feature with policies 3, 4 and 5
                    // sends 3 and 5 as false, then sends 4.
                    foreach (PolicySetupViewModel features in this.PoliciesList)
                    {
                        if (features.Id == checker.FeatureId && features.Policies != null)
                        {
                            foreach (Policy Val in features.Policies)
                            {
                                if (Val.Id != checker.Id)
                                {
                                    Val.PolicyValue = false;
                                    // The shown copy is updated when one exists. If the filter hid
                                    // the policy, the snapshot object is used instead.
                                    Policy shown = FilteredPoliciesList.Where(f => f.Policies != null)
                                        .SelectMany(f => f.Policies).FirstOrDefault(s => s.Id == Val.Id) ?? Val;
                                    shown.PolicyValue = false;
                                    await PolicySetupService.UpdatePolicy(shown);
                                }
                            }
                        }
                    }
                    await PolicySetupService.UpdatePolicy(policy);
                    StateHasChanged();
                }
            }
            catch (ValidationException ex)
            {
                _ToastService.ShowWarning(ex.Message);
            }
        }
        public void CheckedChanged(Policy policy, ChangeEventArgs<bool> value)
        {
            // Policy 27 cannot be unchecked while policy 26 is true. An info toast appears, the
            // value is set back to 26's value and nothing is queued.
            if (policy.Id == 27 && value.Checked == false)
            {
                var autoPrice = FilteredPoliciesList.SelectMany(f => f.Policies)
                    .FirstOrDefault(d => d.Id == 26);
                if (autoPrice != null && autoPrice.PolicyValue == true)
                {
                    _ToastService.ShowInfo(TranslateTxt("If the retail price is set as tax-inclusive, the price printed on the barcode must also be tax-inclusive"));
                    policy.PolicyValue = autoPrice.PolicyValue;
                    return;
                }
            }
            policy.PolicyValue = value.Checked;
            // Removing and then adding by reference keeps a single entry for this instance and
            // moves it to the end.
            UpdatedPolicies.Remove(policy);
            UpdatedPolicies.Add(policy);
            // Checking policy 26 also checks policy 27 and queues it. Unchecking 26 leaves 27
            // unchanged.
            if (policy.Id == 26 && policy.PolicyValue == true)
            {
                var TAXINCLUSIVE = FilteredPoliciesList.SelectMany(f => f.Policies)
                    .FirstOrDefault(d => d.Id == 27);
                if (TAXINCLUSIVE != null)
                {
                    TAXINCLUSIVE.PolicyValue = value.Checked;
                    UpdatedPolicies.Remove(TAXINCLUSIVE);
                    UpdatedPolicies.Add(TAXINCLUSIVE);
                }
            }
            ShowSaveButton = true;
        }
        /// <summary>
        /// Only reveals the save button and queues no policy.
        /// </summary>
        public void ChangeHasOccured()
        {
            ShowSaveButton = true;
        }
        public void Filter(string args)
        {
            // Each call starts again from the snapshot, so a new search replaces the previous
            // filter instead of narrowing it.
            FilteredPoliciesList = PoliciesList.Select(v => v.Clone()).ToList();
            // Keeps only groups with a policy name that contains the untrimmed search text,
            // ignoring case. An empty search keeps every group whose Policies list is not null.
            FilteredPoliciesList = FilteredPoliciesList
                .Where(x => x.Policies != null && x.Policies
                                .Any(a => a.PolicyName.ToLower()
                                    .Contains(args.ToLower()))

                ).ToList();
            foreach (PolicySetupViewModel features in this.FilteredPoliciesList)
            {
                List<Policy> pol = new List<Policy>();
                if (features.Policies != null)
                {
                    foreach (Policy p in features.Policies)
                    {
                        // Inside each kept group, only matching policies remain, and this test
                        // uses the trimmed text. For " tax", a group is kept only if some name
                        // contains " tax", but within it any name containing "tax" stays.
                        if (p.PolicyName.ToLower().Contains(args.Trim().ToLower()))
                        {
                            pol.Add(p);
                        }
                    }
                }

                features.Policies = pol;
            }
        }

    }
}
