/*
 * Backs a view that lists one user's modules and assigns more of them, keyed by the userId
 * parameter. USRM permissions load once at initialization. The assigned and unassigned module
 * lists load only when userId differs from the last id loaded. Toggling a module sends an activate
 * or deactivate request. Adding starts in HandleAddClicked, which opens a dialog, and ends in
 * HandleAddConfirmed, which appends the new modules and refetches the unassigned list.
 */
using Blazored.Toast.Services;
using Microsoft.AspNetCore.Components;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.Services;
using EldeLin.Blazor.Shared.Services.Contracts;
using Syncfusion.Blazor.Grids;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EldeLin.Blazor.Shared.helper;

namespace EldeLin.Blazor.Shared.Pages
{
    public class UserModulesBase : ComponentBase
    {
        [Parameter]
        public int userId { get; set; }
        [Inject]
        public ModuleService moduleService { get; set; }
        [Inject]
        public IAuthService authService { get; set; }
        [Inject]
        public IToastService toastService { get; set; }
        [CascadingParameter(Name = "LangDict")]
        public Dictionary<string,string> langDict { get; set; } = new Dictionary<string, string>();
        public Dictionary<string, string> Perms { get; set; } = new Dictionary<string, string>();
        public List<UserModuleDto> userModuleDtos { get; set; }
        public List<NonUserModuleView> NonUserRoleModules { get; set; } = new List<NonUserModuleView>();
        public List<NonUserModuleView> SelectedNonUserRoleModules { get; set; } = new List<NonUserModuleView>();
        public SfGrid<UserModuleDto> Grid { get; set; } = new SfGrid<UserModuleDto>();
        public bool AddModule { get; set; }
        public string AddModuleErrorMessage { get; set; } = string.Empty;
        public int PrevId { get; set; }
        protected override async Task OnInitializedAsync() {
            Perms = await authService.GetUserScreenPerms("USRM");
        }
        protected override async Task OnParametersSetAsync()
        {
            try
            {
                // PrevId starts at 0, so a userId of 0 loads nothing, and because PrevId is set
                // before the awaits, a failed load is not retried for the same id.
                if (userId == PrevId)
                {
                    return;
                }
                PrevId = userId;

                userModuleDtos = await moduleService.GetUserModules(userId);
                var nonUser = await moduleService.GetAllNonUserModules(userId);
                NonUserRoleModules = nonUser;
            }
            catch (Exception)
            {

                throw;
            }
        }
        public async Task HandleToggleSwitch(UserModuleDto userModuleDto)
        {
            var UpdateUserModulesRequest = new UpdateUserModulesRequestDto {userId = userId,moduleCode = userModuleDto.ModuleCode};        
           
            // Active is read as the state to apply: false sends a deactivate request and true an
            // activate request, each carrying only userId and the module code.
            if (!userModuleDto.Active)
            {
                await moduleService.DeactivateUserModule(UpdateUserModulesRequest);
            }
            else
            {
               await moduleService.ActivateUserModule(UpdateUserModulesRequest);
            }
            toastService.ShowSuccess(langDict.GetValueOrDefault("Changes has been Saved Successfully"), null);
        }
     
        public void HandleAddClicked()
        {
            // The dialog opens only when something is left to assign, and any error text from an
            // earlier attempt is cleared first.
            if(NonUserRoleModules == null || NonUserRoleModules.Count == 0)
            {
                 
                toastService.ShowWarning(langDict.GetValueOrDefault("All Modules has been Assigned"), null);
                return;
            }
            AddModuleErrorMessage = string.Empty;
            AddModule = true;              
        }
        public async Task HandleAddConfirmed()
        {
            try
            {
                if (SelectedNonUserRoleModules == null || SelectedNonUserRoleModules.Count == 0)
                {
                    // An empty selection reaches the catch below and becomes the dialog's error
                    // message; the indexer lookup means a missing key throws instead, and that
                    // exception's message is shown.
                    throw new Exception(langDict["No Module Has Been Selected"]) ;
                }

                var UpdateUserModulesRequest = new UpdateUserModulesRequestDto { userId = userId, moduleCodes = SelectedNonUserRoleModules.Select(v => v.ModuleCode).ToList() };
                List<UserModuleDto> dropUserModules = await moduleService.AddModuleToUser(UpdateUserModulesRequest);           
                // The new modules are appended to the existing list in place, so userModuleDtos
                // must already be loaded.
                userModuleDtos.AddRange(dropUserModules);

                try
                {
                    // A failed grid refresh is ignored so the rest of the success path still runs.
                    await Grid.Refresh();
                }
                catch (System.Exception)
                {
                }
                // Refetching from the service drops the just-added modules from the choice list,
                // and the selection then starts empty.
                NonUserRoleModules = await moduleService.GetAllNonUserModules(userId);
                SelectedNonUserRoleModules = new List<NonUserModuleView>();

                AddModule = false;
                toastService.ShowSuccess(langDict.GetValueOrDefault("Changes has been Saved Successfully"), null);
            }
            catch (Exception ex)
            {
                // On any failure the dialog stays open, shows the exception's message and keeps
                // the current selection.
                AddModuleErrorMessage = ex.Message;             
            }

        }
    }
}
