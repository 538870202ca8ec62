/*
 * Backs a Blazor page that edits one user's permissions inside a selected module. The page fetches
 * a claims summary for the user and module on first load, and again whenever SetModule switches
 * modules. Its toggles act at four levels: the whole module, one claim type, one claim and one
 * screen. Each toggle first updates the local DTO flags so the page reflects the change at once,
 * then calls the permission or screen service, then shows a localized success toast. The bulk
 * toggles also re-run the screen grid's search with the stored search string, so its rows reload
 * from the server.
 */
using Microsoft.AspNetCore.Components;

using Blazored.Toast.Services;

using EldeLin.Blazor.Shared.Components.Tables;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.Services;

namespace EldeLin.Blazor.Shared.Pages;

public class UserPermsBase : ComponentBase
{
    [Inject] public ScreenService ScreenService { get; set; } = null!;
    [Inject] public PermissionService permissionService { get; set; } = null!;
    [Parameter] public int userId { get; set; }
    [CascadingParameter(Name = "LangDict")] public Dictionary<string, string> langDict { get; set; } = new();
    [Inject] public IToastService toastService { get; set; } = null!;
    public Dictionary<string, string> Perms { get; set; } = new();
    public TableLayout<ScreenDto>? Grid { get; set; }
    public PaginationParams PaginationParams { get; set; } = new();
    public ClaimsSummary ClaimsSummary { get; set; } = new();
    public string ModuleCode { get; set; } = string.Empty;
    public bool ShowAllClaimTypes { get; set; }

    /// <summary>
    /// This is the query URL for the grid's data. While ModuleCode is still empty, the URL carries
    /// ModuleCode= with no value.
    /// </summary>
    public string DataLink => $"api/Permission/UserPerms?Id={userId}&ModuleCode={ModuleCode}";

    /// <summary>
    /// Only the first four claim types are shown unless ShowAllClaimTypes is set. For example, with
    /// seven types, four appear until the flag is turned on.
    /// </summary>
    public IEnumerable<ClaimTypeDto> ClaimTypes
    {
        get
        {
            if (!ShowAllClaimTypes)
                return ClaimsSummary.Types.Take(4);
            return ClaimsSummary.Types;
        }
    }

    protected override async Task OnInitializedAsync()
    {
        // A null result becomes an empty summary, so ClaimTypes and the toggles can read Types
        // without a null check.
        ClaimsSummary = await permissionService.GetUserClaimsSummary(userId, ModuleCode) ?? new();
    }

    public async Task SetModule(string SelModuleCode)
    {
        ModuleCode = SelModuleCode;

        ClaimsSummary? Summary = await permissionService.GetUserClaimsSummary(userId, ModuleCode);
        ClaimsSummary = Summary ?? new ClaimsSummary();
    }

    public async Task Enter(string v)
    {
        // The search string is kept so later bulk changes can repeat the same search when they
        // refresh the grid.
        PaginationParams.SearchString = v;
        if (Grid is not null)
            await Grid.Search(PaginationParams.SearchString ?? string.Empty);
    }

    public async Task HasAllPermsChanged(bool value)
    {
        ClaimsSummary.HasAllPerms = value;

        // Every claim type's local flag is set before the server call, so the checkboxes match the
        // new module-wide state.
        foreach (ClaimTypeDto v in ClaimsSummary.Types)
            v.HasPerm = value;

        // No claim type id is passed here, so the add or remove is requested for the module as a
        // whole rather than for one type.
        if (value)
            await AddAllClaims();
        else
            await RemoveAllClaims();
        // GetValueOrDefault yields null when the text key is missing from the language dictionary.
        toastService.ShowSuccess(langDict.GetValueOrDefault("Changes has been Saved Successfully"));
    }

    public async Task ClaimTypePermChanged(bool value, ClaimTypeDto claimTypeDto)
    {
        claimTypeDto.HasPerm = value;

        if (value)
            await AddAllClaims(claimTypeDto.Id);
        else
            await RemoveAllClaims(claimTypeDto.Id);

        toastService.ShowSuccess(langDict.GetValueOrDefault("Changes has been Saved Successfully"));
    }

    public async Task AddAllClaims(byte? ClaimTypeId = null)
    {
        await permissionService.AddAllPermsToUser(userId, ModuleCode, ClaimTypeId);
        // When Grid is null the refresh is skipped, and only the server-side change happens.
        if (Grid is not null)
            await Grid.Search(PaginationParams.SearchString ?? "");
    }

    public async Task RemoveAllClaims(byte? ClaimTypeId = null)
    {
        await permissionService.RemoveAllPermsFromUser(userId, ModuleCode, ClaimTypeId);
        if (Grid is not null)
            await Grid.Search(PaginationParams.SearchString ?? "");
    }

    public async Task ClaimCheckClicked(ClaimDto claimDto)
    {
        // The current flag decides the direction: a granted claim is revoked and an ungranted one
        // is granted. The local flag is flipped before the request is sent.
        if (claimDto.HasPerm)
        {
            claimDto.HasPerm = false;
            await permissionService.RemovePermFromUser(userId, claimDto.Id);
        }
        else
        {
            claimDto.HasPerm = true;
            await permissionService.AddPermToUser(userId, claimDto.Id);
        }

        toastService.ShowSuccess(langDict.GetValueOrDefault("Screen Claim has been Saved Successfully"));
    }

    public async Task ScreenEnterClicked(ScreenDto screenDto)
    {
        // At screen level, all of the screen's claims are flipped locally together, and the server
        // is asked to add or remove the whole screen for the user.
        if (screenDto.HasAllPerms)
        {
            screenDto.HasAllPerms = false;

            screenDto.Claims.ForEach(v => v.HasPerm = false);

            RemoveScreenFromUserRequestDto removeScreenFromUserRequestDto = new()
            {
                userId = userId,
                ScreenCode = screenDto.ScreenCode
            };
            await ScreenService.RemoveScreenFromUser(removeScreenFromUserRequestDto);
        }
        else
        {
            screenDto.HasAllPerms = true;

            screenDto.Claims.ForEach(v => v.HasPerm = true);

            AddScreenToUserRequestDto addScreenToUserRequestDto = new()
            {
                UserId = userId,
                ScreenCode = screenDto.ScreenCode
            };
            await ScreenService.AddScreenToUser(addScreenToUserRequestDto);
        }

        toastService.ShowSuccess(langDict.GetValueOrDefault("Screen Permissions has been Saved Successfully"));
    }
}
