/*
 * Backs a Blazor page that lists the roles assigned to one user and lets them be removed or added.
 * The user's screen permissions load once on init, while the assigned and assignable role lists
 * reload only when the userId parameter changes. Deleting a role or confirming an add calls the
 * role service, updates the local Roles list, refetches the assignable roles from the server and
 * refreshes the Syncfusion grid before showing a localized toast. Adding takes two steps:
 * HandleAddClicked opens the selection, and HandleAddConfirmed saves the roles held in
 * NewNonUserRoles.
 */
using Microsoft.AspNetCore.Components;

using Blazored.Toast.Services;

using Syncfusion.Blazor.Grids;

using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.Services;

namespace EldeLin.Blazor.Shared.Pages;

public class UserRolesBase : ComponentBase
{
    [Parameter] public int userId { get; set; }
    [CascadingParameter] public Dictionary<string, string> Screens { get; set; } = new();
    [Inject] public RoleService roleService { get; set; } = null!;
    [Inject] public IAuthService authService { get; set; } = null!;

    [CascadingParameter(Name = "LangDict")] public Dictionary<string, string> langDict { get; set; } = new();
    [Inject] public IToastService toastService { get; set; } = null!;

    public List<RoleDto> Roles { get; set; } = new();
    public List<RoleDto> NonUserRoles { get; set; } = new();
    public List<RoleDto> NewNonUserRoles { get; set; } = new();
    public Dictionary<string, string> Perms { get; set; } = new();
    public bool AddRole { get; set; }
    public SfGrid<RoleDto> Grid { get; set; } = new();
    public string AddRoleErrorMessage { get; set; } = string.Empty;
    /// <summary>
    /// Holds the last userId whose roles were loaded. It starts at 0, so a userId of 0 never
    /// triggers a load.
    /// </summary>
    public int PrevId { get; set; }

    protected override async Task OnInitializedAsync()
    {
        Perms = await authService.GetUserScreenPerms("USRR");
    }

    protected override async Task OnParametersSetAsync()
    {
        try
        {
            // Returns early when a parameter set did not change userId, so re-renders do not
            // refetch. PrevId is recorded before the calls, so a load that throws is not repeated
            // for the same id.
            if (userId == PrevId) return; PrevId = userId;

            Roles = await roleService.GetUserRoles(userId);

            NonUserRoles = await roleService.GetAllNonUserRoles(userId);
        }
        catch (Exception)
        {
        }
    }

    public async Task HandleDeleteConfirmed(RoleDto RoleToDelete)
    {
        if (RoleToDelete == null) return;

        UpdateUserRoleDto UpdateUserRoleDto = new()
        {
            UserId = userId,
            RoleId = RoleToDelete.Id
        };
        await roleService.RemoveRoleFromUser(UpdateUserRoleDto);

        // The local list is trimmed and the assignable roles are fetched again from the server.
        Roles.RemoveAll(R => R.Id == RoleToDelete.Id);
        NonUserRoles = await roleService.GetAllNonUserRoles(userId);
        AddRoleErrorMessage = "";

        try
        {
            // Any exception from the grid refresh is ignored, so the success toast still shows
            // after the server change.
            await Grid.Refresh();
        }
        catch (Exception)
        {
        }

        toastService.ShowSuccess(langDict.GetValueOrDefault("Role has been Deleted Successfully"));
    }

    public void HandleAddClicked()
    {
        // When no assignable roles are left, a warning is shown and the add selection is not
        // opened.
        if (NonUserRoles == null || NonUserRoles.Count == 0)
        {
            toastService.ShowWarning(langDict.GetValueOrDefault("All Role has been Assigned"));
            return;
        }

        AddRoleErrorMessage = string.Empty;
        AddRole = true;
    }


    public async Task HandleAddConfirmed()
    {
        try
        {
            // An empty selection goes through the catch below, which puts the localized message
            // into AddRoleErrorMessage. If the key is absent, the dictionary indexer throws
            // instead, and that exception's message is shown.
            if (NewNonUserRoles == null || NewNonUserRoles.Count == 0)
                throw new Exception(langDict["No Role Has Been Selected"]);


            // Roles are added one request at a time. If a later request fails, the roles already
            // added stay in Roles and the selection stays open showing the error.
            foreach (RoleDto SelRole in NewNonUserRoles)
            {
                UpdateUserRoleDto UpdateUserRoleDto = new()
                {
                    UserId = userId,
                    RoleId = SelRole.Id
                };
                RoleDto? NewRole =
                    await roleService.AddRoleToUser(UpdateUserRoleDto);
                Roles.Add(NewRole!);
            }

            // The assignable list is refetched from the server rather than having the added roles
            // removed from it locally.
            NonUserRoles = await roleService.GetAllNonUserRoles(userId);

            NewNonUserRoles = new List<RoleDto>();
            AddRoleErrorMessage = string.Empty;
            AddRole = false;

            try
            {
                await Grid.Refresh();
            }
            catch (Exception)
            {
            }

            toastService.ShowSuccess(langDict.GetValueOrDefault("Role(s) has been Added Successfully"));
        }
        catch (Exception ex)
        {
            // On any failure AddRole stays true, so the selection remains open with the error
            // message.
            AddRoleErrorMessage = ex.Message;
        }
    }
}
