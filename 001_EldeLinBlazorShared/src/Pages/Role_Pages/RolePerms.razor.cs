/*
 * Edits one role's permissions within a module, at four levels: all claims, one claim type, one
 * screen, or one claim. The claims summary (claim types and the overall flag) is loaded for the
 * role and the current ModuleCode, and DataLink points the screen grid at the matching API query.
 * Each handler first sets the local flags so the UI changes at once, then calls the service, then
 * shows a success toast. The bulk changes also rerun the grid search with the stored search string
 * so rows reload with the new state.
 */
using EldeLin.Blazor.Shared.Components.Tables;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ViewModels.ResponseDtos;
using EldeLin.Blazor.Shared.ViewModels.RequestDtos;

using Microsoft.AspNetCore.Components;

using EldeLin.Blazor.Shared.Services;
using Blazored.Toast.Services;

namespace EldeLin.Blazor.Shared.Pages.Role_Pages
{
    public partial class RolePermsBase :ComponentBase
    {
        [Parameter] public int Id { get; set; }
        [Inject] public ScreenService ScreenService { get; set; }
        [Inject] public PermissionService permissionService { get; set; }
        [Inject] public ModuleService moduleService { get; set; }
        [Inject] public IToastService toastService { get; set; }
        [CascadingParameter(Name = "langDict")]
        public System.Collections.Generic.Dictionary<string, string> langDict { get; set; } = new();

        public bool ShowAllClaimTypes { get; set; } = false;
        public bool AddScreen { get; set; } = false;
        public ClaimsSummary ClaimsSummary { get; set; } = new ();
        public PaginationParams PaginationParams { get; set; } = new();
        public string ModuleCode { get; set; } = string.Empty;

        /// <summary>
        /// The grid's data address changes with Id and ModuleCode. ModuleCode is empty until
        /// SetModule is called.
        /// </summary>
        public string? DataLink { get { return $"api/Permission/RolePerms?Id={Id}&ModuleCode={ModuleCode}"; } }
        public IEnumerable<ScreenClaimDto>? SelectedScreenClaims { get; set; }
        public TableLayout<ScreenDto> Grid { get; set; }

        /// <summary>
        /// By default only the first four claim types are shown; setting ShowAllClaimTypes exposes
        /// the full list.
        /// </summary>
        public IEnumerable<ClaimTypeDto> ClaimTypes
        {
            get
            {
                if (!ShowAllClaimTypes)
                {
                    return ClaimsSummary.Types.Take(4);
                }
                return ClaimsSummary.Types;
            }
        }

        protected override async Task OnInitializedAsync()
        {
            // The first load uses the empty ModuleCode, and a null summary is replaced with an
            // empty one so ClaimTypes never reads from null.
            ClaimsSummary = await permissionService.GetRoleClaimsSummary(Id, ModuleCode) ?? new();
        }

        public async Task SetModule(string SelModuleCode)
        {
            // The summary is fetched before ModuleCode is assigned, so a failed fetch leaves the
            // previous module selected.
            var model = await permissionService.GetRoleClaimsSummary(Id, SelModuleCode);
            ClaimsSummary = model ?? new();
            ModuleCode = SelModuleCode;
        }

        public async Task Enter(string v)
        {
            // The search text is kept in PaginationParams so later bulk changes can rerun the same
            // search.
            PaginationParams.SearchString = v;

            if(Grid != null)
                await Grid.Search(PaginationParams.SearchString ?? "");
        }

        /// <summary>
        /// The overall flag and every claim type's flag are set locally, then one bulk add or
        /// remove is sent with no claim type id.
        /// </summary>
        public async Task HasAllPermsChanged(bool value)
        {
            ClaimsSummary.HasAllPerms = value;
            foreach(var type in ClaimsSummary.Types)
            {
                type.HasPerm = value;
            }

            if (value) await AddAllClaims(); else await RemoveAllClaims();

            toastService.ShowSuccess(langDict.GetValueOrDefault("Changes has been Saved Successfully"));
        }


        /// <summary>
        /// This covers a single claim type: its flag is set, then a bulk add or remove is sent for
        /// just that type id.
        /// </summary>
        public async Task ClaimTypePermChanged(bool value, ClaimTypeDto claimTypeDto)
        {
            claimTypeDto.HasPerm = value;

            if (value) await AddAllClaims(claimTypeDto.Id); else await RemoveAllClaims(claimTypeDto.Id);

            toastService.ShowSuccess(langDict.GetValueOrDefault("Changes has been Saved Successfully"));
        }


        /// <summary>
        /// The role, the current ModuleCode and the optional type id are forwarded as given.
        /// Afterwards the grid search is rerun so per-claim checkboxes reflect the server state.
        /// </summary>
        public async Task AddAllClaims(byte? ClaimTypeId = null)
        {
            await permissionService.AddAllPermToRole(Id, ModuleCode, ClaimTypeId);
            if (Grid != null)
                await Grid.Search(PaginationParams.SearchString ?? "");
        }


        public async Task RemoveAllClaims(byte? ClaimTypeId = null)
        {
            await permissionService.RemoveAllPermsFromRole(Id, ModuleCode, ClaimTypeId);
            if (Grid != null)
                await Grid.Search(PaginationParams.SearchString ?? "");
        }

        public async Task ClaimCheckClicked(ClaimDto claimDto)
        {
            // Only an exact true counts as granted. False or null falls to the else branch, which
            // grants.
            if(claimDto.HasPerm == true)
            {
                claimDto.HasPerm = false;

                await permissionService.RemovePermFromRole(Id, claimDto.Id);
            }
            else
            {
                claimDto.HasPerm = true;
                
                await permissionService.AddPermToRole(Id, claimDto.Id);
            }

            toastService.ShowSuccess(langDict.GetValueOrDefault("Changes has been Saved Successfully"));
        }

        public async Task ScreenEnterClicked(ScreenDto screenDto)
        {
            // A screen-level toggle flips the screen flag and every one of its claims locally,
            // then adds or removes the whole screen for the role in one call.
            if (screenDto.HasAllPerms == true)
            {
                screenDto.HasAllPerms = false;
                screenDto.Claims.ForEach(v => v.HasPerm = false);
                var updateScreenRoleDto = new UpdateRoleScreenDto() { RoleId = Id, ScreenCode = screenDto.ScreenCode };
                await ScreenService.RemoveScreenFromRole(updateScreenRoleDto);
            }
            else
            {
                screenDto.HasAllPerms = true;
                screenDto.Claims.ForEach(v => v.HasPerm = true);
                var updateScreenRoleDto = new UpdateRoleScreenDto() { RoleId = Id, ScreenCode = screenDto.ScreenCode };
                await ScreenService.AddScreenToRole(updateScreenRoleDto);
            }

            toastService.ShowSuccess(langDict.GetValueOrDefault("Changes has been Saved Successfully"));
        }
    }
}
