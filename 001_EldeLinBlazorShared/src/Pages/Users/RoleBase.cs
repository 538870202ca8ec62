/*
 * Lists roles in pages of 20, with search, creation and deletion. Initialization loads a
 * dictionary and the user's permissions for the screen "RLE", then fetches the first page.
 * GetRoles appends each fetched page to Roles. GetNextSet advances the page number and
 * HandleSearch restarts from page 1, while fetchVersion discards a response that a newer search
 * has overtaken. Creation is three steps: CreateRole starts a request, ConfirmRoleCreation submits
 * it and opens the new role, and CancelRoleCreation drops it.
 */
using Blazored.Toast.Services;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Notifications;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services;

namespace EldeLin.Blazor.Shared.Pages.Users
{
    public class RoleBase : ComponentBase
    {
        [Inject]
        private NavigationManager navigationManager { get; set; }
        [Inject]
        private IAuthService authService { get; set; }
        [Inject]
        private RoleService roleService { get; set; }
        [Inject]
        public IDictionaryService dictionaryService { get; set; }
        [Inject]
        public IToastService toastService { get; set; }

        public MetaData metaData { get; set; } = new MetaData();
        public CreateRoleRequestDto createRoleRequestDto { get; set; }
        public List<DetailedRoleDto> Roles { get; set; } = new();
        public Dictionary<string, string> Perms { get; set; } = new();
        public PaginationParams pagination { get; set; } = new() { PageNumber = 1 };
        public string ErrorMessage { get; set; } = string.Empty;
        public SfGrid<DetailedRoleDto> Grid { get; set; } = new();
        public bool ShowUsersDialog { get; set; }
        public bool IsRender { get; set; } = false;
        public int SelectedRole { get; set; }
        public Dictionary<string, string> langDict { get; set; } = new Dictionary<string, string>();

        protected override async Task OnInitializedAsync()
        {
            langDict = await dictionaryService.GetDictionary(6);
            Perms = await authService.GetUserScreenPerms("RLE");
            pagination.PageSize = 20;
            await GetRoles();
            // IsRender becomes true only after the dictionary, the permissions and the first page
            // have loaded.
            IsRender = true;
        }
        public void RoleClicked(RecordDoubleClickEventArgs<DetailedRoleDto> args)
        {
            // Double-clicking a row navigates to that role's detail route.
            navigationManager.NavigateTo($"USRM/Role/{args.RowData.Id}");
        }
        /// <summary>
        /// Incremented by HandleSearch. Each GetRoles call captures it before awaiting the service.
        /// </summary>
        private int fetchVersion;

        public async Task GetRoles(bool IsRefresh = false)
        {
            var version = fetchVersion;
            var result = await roleService.GetDetailedRoles(pagination);
            // If a search starts while this request is in flight, for example version 0 is
            // captured and the counter is then raised to 1, the result is dropped so an old page
            // is not appended to the new results.
            if (version != fetchVersion)
                return;
            metaData = result.MetaData;
            // Roles is null after HandleSearch until the first page returns.
            if (Roles is null)
            {
                Roles = new List<DetailedRoleDto>();
            }
            // Refresh replaces the list; without it each page is appended for incremental paging.
            if (IsRefresh)
            {
                Roles.Clear();
            }
            Roles.AddRange(result.List);
            // Exceptions from the grid refresh are ignored, and Roles has already been updated.
            try
            {
                await Grid.Refresh();
            }
            catch (Exception)
            {
            }
        }

        public async Task GetNextSet()
        {
            // HasNext comes from the last response's metadata and stops paging past the final
            // page.
            if (!metaData.HasNext)
                return;
            pagination.PageNumber++;
            await GetRoles();
        }

        public async Task HandleSearch()
        {
            pagination.PageNumber = 1;
            Roles = null;
            fetchVersion++;
            await GetRoles();
        }
        public void CreateRole()
        {
            createRoleRequestDto = new CreateRoleRequestDto();
        }
        public async Task ConfirmRoleCreation()
        {
            try
            {
                // Nothing happens unless CreateRole has started a request.
                if (createRoleRequestDto != null)
                {
                    DetailedRoleDto Role = await roleService.AddRole(createRoleRequestDto);
                    toastService.ShowSuccess(langDict.GetValueOrDefault("Record is added successfully"));
                    // The Id returned by the service opens the new role's page.
                    navigationManager.NavigateTo($"USRM/Role/{Role.Id}");
                }
            }
            catch (ApplicationException exc)
            {
                // The message is stored in ErrorMessage, and the request is kept so the user can
                // retry.
                ErrorMessage = exc.Message;
            }
            catch (Exception exp)
            {
                ErrorMessage = exp.Message;
            }
        }
        public void CancelRoleCreation()
        {
            createRoleRequestDto = null;
        }



        public async Task ConfirmDeletion(DetailedRoleDto selectedRole)
        {
            if (selectedRole != null)
            {
                // A role that still has users is not deleted, and only a warning is shown.
                if (selectedRole.UsersCount > 0)
                {
                    toastService.ShowWarning(langDict.GetValueOrDefault("The Roles Still has Users Attached to it"));
                    return;
                }
                await roleService.DeleteRole(selectedRole.Id);
                // Reloads the current PageNumber into a cleared list, so afterwards only that
                // page's roles are shown.
                await GetRoles(true);

                toastService.ShowSuccess(langDict.GetValueOrDefault("Record is deleted successfully"));
            }
        }

        public void HandleUserCountClicked(int RoleId)
        {
            // Stores which role's users the dialog should show.
            ShowUsersDialog = true;
            SelectedRole = RoleId;
        }
    }
}
