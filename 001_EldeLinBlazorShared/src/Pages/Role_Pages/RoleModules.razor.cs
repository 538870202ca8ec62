/*
 * Shows the modules assigned to a role and lets the user add unassigned modules or switch assigned
 * ones on and off. When the Id parameter changes, both lists are loaded from ModuleService: the
 * role's modules feed the grid, and the unassigned ones feed the add picker. HandleAddModule opens
 * the picker and ConfirmAddition saves the picked codes. Those two methods share the AddModule
 * flag, the selection list and the error text.
 */
using Blazored.Toast.Services;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Grids;
using Microsoft.Extensions.Logging;
using Syncfusion.Blazor.Notifications;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.RequestDtos;
using EldeLin.Blazor.Shared.ViewModels.ResponseDtos;

using EldeLin.Blazor.Shared.Services;

namespace EldeLin.Blazor.Shared.Pages.Role_Pages
{
    public partial class RoleModulesbase :ComponentBase
    {
        [Inject] public ModuleService moduleService { get; set; }
        [Inject] public IToastService toastService { get; set; }        
        [Parameter] public int Id { get; set; }
        [CascadingParameter(Name = "langDict")]
        public System.Collections.Generic.Dictionary<string, string> langDict { get; set; }
        public List<RoleModuleDto> roleModules { get; set; }
        public bool AddModule { get; set; } = false;
        public int PrevId { get; set; } = 0;

        public string AddModuleErrorMessage { get; set; } = string.Empty;
        public List<NonRoleModuleView> NonRoleModules { get; set; } = new();
        public List<NonRoleModuleView> SelectedNonRoleModules { get; set; } = new();
        public SfGrid<RoleModuleDto> Grid { get; set; } = new();



        protected override async Task OnParametersSetAsync()
        {
            try
            {
                // Parameters can be set again with the same Id, so the reload is skipped in that
                // case. PrevId starts at 0, so a first Id of 0 loads nothing.
                if (PrevId == Id)
                {
                    return;
                }

                PrevId = Id;

                roleModules = await moduleService.GetRoleModules(Id);
                var nonRoleModules = await moduleService.GetAllNonRoleModules(Id);

                this.NonRoleModules = nonRoleModules;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public async Task ConfirmAddition()
        {
            try
            {
                // A null or empty selection is reported through the same catch below, so it lands
                // in AddModuleErrorMessage rather than a toast.
                if(SelectedNonRoleModules == null || SelectedNonRoleModules.Count == 0)
                {
                    throw new Exception(langDict.GetValueOrDefault("No Module Has Been Selected"));
                }
                // Every picked module is sent in one request as a list of codes for this role.
                var ConfirmAdditionDto = new UpdateRoleModuleRequestDto() { RoleId = Id, ModuleCodes = SelectedNonRoleModules.Select(v => v.ModuleCode).ToList() };

                var result = await moduleService.AddRoleModule(ConfirmAdditionDto);
                // The rows the service returns are appended to the existing list instead of
                // reloading it, and the grid is then redrawn.
                roleModules.AddRange(result);
                // A failed grid refresh is ignored so the rest of the success path still runs.
                try { await Grid.Refresh(); } catch (Exception) { }

                AddModule = false;

                // The unassigned list is fetched again so the modules just added drop out of the
                // picker, and the selection is cleared for the next use.
                NonRoleModules = await moduleService.GetAllNonRoleModules(Id);
                SelectedNonRoleModules = new List<NonRoleModuleView>();

                toastService.ShowSuccess(langDict.GetValueOrDefault("Changes has been Saved Successfully"));
            }
            catch (Exception ex)
            {
                // Any failure, including the empty-selection check, leaves the picker open with
                // the message shown, because AddModule is only reset on success.
                AddModuleErrorMessage = ex.Message;
            }
            
        }

        public void HandleAddModule()
        {
            // The picker only opens when something is left to assign; otherwise a warning toast is
            // shown.
            if (NonRoleModules == null || NonRoleModules.Count() == 0)
            {
                toastService.ShowWarning(langDict.GetValueOrDefault("All Modules have been Assigned"));
                return;
            }

            AddModuleErrorMessage = string.Empty;
            AddModule = true;
        }


        public async Task ToggleModule(RoleModuleDto roleModuleDto)
        {
            var requestDto = new UpdateRoleModuleRequestDto() { RoleId = roleModuleDto.RoleId, ModuleCode = roleModuleDto.ModuleCode };

            // Active is read as the state to apply: false sends a deactivation request and true
            // sends an activation request, each keyed by role and module code.
            if (roleModuleDto.Active == false)
            {
                await moduleService.DeactivateRoleModule(requestDto); 
            }
            else
            {
                await moduleService.ActivateRoleModule(requestDto); 
            }

            toastService.ShowSuccess(langDict.GetValueOrDefault("Changes has been Saved Successfully"));
        }
    }
}
