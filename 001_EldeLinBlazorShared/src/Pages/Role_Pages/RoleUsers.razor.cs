/*
 * Blazor page, shown inside the RoleDetails layout for signed-in users, that manages which users
 * hold the role whose key is the Id parameter. Initialization loads a text dictionary used for the
 * success toasts. Adding sends one role assignment and then appends the chosen users to the grid.
 * Removal takes two steps: HandleDeleteClicked stores a pending UpdateUserRoleDto,
 * HandleDeleteConfirmed sends it, drops the matching grid row and clears it, and
 * HandleCancelClicked just clears it.
 */
using Blazored.Toast.Services;
using EldeLin.Blazor.Shared.Components.Modals;
using EldeLin.Blazor.Shared.Components.Tables;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.Services;
using EldeLin.Blazor.Shared.Services.Contracts;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;

namespace EldeLin.Blazor.Shared.Pages.Role_Pages;

[Authorize]
[Layout(typeof(RoleDetails))]
public partial class RoleUsers : ComponentBase
{
    [Inject]
    public IDictionaryService DictionaryService { get; set; } = null!;

    [Inject]
    public RoleService RoleService { get; set; } = null!;

    [Inject]
    public UserService UserService { get; set; } = null!;

    [Inject]
    public IToastService toastService { get; set; } = null!;

    [Parameter]
    public int Id { get; set; }

    public UpdateUserRoleDto? UserRoleToRemove { get; set; }

    public TableLayout<UserDto> Grid { get; set; }

    public Dictionary<string, string> langDict { get; set; } = null!;
    public bool AddUser { get; set; } = false;
    public bool IsRender { get; set; } = false;
    [Parameter]
    public bool AllowAdding { get; set; } = true;
    [Parameter]
    public bool AllowDeleting { get; set; } = true;
    public string AddUserErrorMessage { get; set; } = string.Empty;

    protected override async Task OnInitializedAsync()
    {
        langDict = await DictionaryService.GetDictionary(7);
       
        // Set only after the dictionary has arrived, so anything checking IsRender can rely on
        // langDict being filled.
        IsRender = true;
    }

    public async Task HandleAddConfirmed(List<UserDto> users)
    {
        try
        {
            UpdateUserRoleDto UserRole = new()
            {
                RoleId = Id,
                UserId = users.Select(v => v.Id).First(),
            };

            await RoleService.AddRoleToUser(UserRole);
            // The null check skips the grid update when no grid has been bound.
            Grid?.Items.AddRange(users);
            toastService.ShowSuccess(DictionaryExtension.GetValueOrDefault(langDict, "Changes have been Saved Successfully")!);
        }
        catch (Exception ex)
        {
            // On failure the error is kept for display and no toast is shown.
            AddUserErrorMessage = ex.Message;
            return;

        }
    }

    public async Task<PagedList<UserDto>> GetUsers(PaginationParams paginationParams)
    {
        return await UserService.GetUsers(paginationParams);
    }
    public void HandleCancelClicked()
    {
        UserRoleToRemove = null;
    }

    public async Task HandleDeleteConfirmed()
    {
        // Nothing is pending, for example after a cancel, so there is nothing to remove.
        if (UserRoleToRemove == null) return;

        await RoleService.RemoveRoleFromUser(UserRoleToRemove);

        var role = Grid.Items.FirstOrDefault(u => u.Id == UserRoleToRemove.UserId);
        if (role != null)
            Grid.Items.Remove(role);

        // Clearing it makes a repeated confirm do nothing.
        UserRoleToRemove = null;

        toastService.ShowSuccess(DictionaryExtension.GetValueOrDefault(langDict, "Changes have been Saved Successfully")!);
    }

    public void HandleDeleteClicked(int UserId)
    {
        UserRoleToRemove = new()
        {
            UserId = UserId,
            RoleId = Id
        };
    }
}
