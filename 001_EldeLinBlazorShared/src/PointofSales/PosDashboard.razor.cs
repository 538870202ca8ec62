/*
 * Loads a language dictionary and the user's POS permissions on initialization, then uses a
 * permission key to choose between a simple menu dashboard and a shift-focused one. In simple mode
 * it clones the user's POS menus, removes submenu 1199 from menu 1198, selects menu 1198 as the
 * starting filter, and picks the default location. Shifts load in either mode. After loading, menu
 * clicks either navigate to a leaf menu's path or open or close its submenu list.
 */
using System.Linq;
using System.Threading.Tasks;
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.Services.POSServices;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.POS;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.helper;
using System.Collections.Generic;
using Syncfusion.Blazor.Spinner;

namespace EldeLin.Blazor.Shared.PointofSales;

[Authorize]
[Layout(typeof(PointofSalesLayout))]
[Route("/Pos")]
public partial class PosDashboard
{
    [Inject] public PosShiftService PosShiftService { get; set; }
    [Inject] public NavigationManager Navigation { get; set; }
    [Inject] public IDictionaryService dictionaryService { get; set; }
    [Inject] public IUserLocationAccessService UserLocationAccessService { get; set; }
    [Inject] public LanguageHelper languageHelper { get; set; }
    [Inject] public SharedAuthService sharedAuthService { get; set; }
    [Inject] public PosPermissionService posPermissionService { get; set; }

    public List<UserMenuViewModel> userMenusList { get; set; } = new();
    public UserMenuViewModel SelectedUserMenus { get; set; } = new();
    public List<UserMenuViewModel> SelectedUserSubMenus { get; set; } = new();
    public Dictionary<string, string> langDictionary { get; set; } = new();
    public UserLocationAccessView? userLocationAccessView { get; set; } = new();
    public Dictionary<string, string>? PosUserPermissions { get; set; }= new();

    public ShiftView? posShift { get; set; }
    public bool IsRenderSimpleDashBoard { get; set; } = true;
    public bool ShowSpinnerDialogBox { get; set; }
    public bool IsRender { get; set; }
    public bool SubMenuSelected { get; set; }
    public int counter { get; set; }
    /// <summary>
    /// Starts at 1198, the same menu id that OnInitializedAsync selects, so the filter and the
    /// selected menu agree on first render.
    /// </summary>
    public int MenuFilter { get;set; } =1198;
    protected override async Task OnInitializedAsync()
    {
        langDictionary = await dictionaryService.GetDictionary(267);
        PosUserPermissions = await posPermissionService.GetUserPermissions();
        // The simple dashboard is used unless the permission dictionary contains this exact key,
        // matched character for character.
        IsRenderSimpleDashBoard = !PosUserPermissions.ContainsKey("Shift-Focused Dashboard (Recommended for Supervisors)");
        try
        {
            if (IsRenderSimpleDashBoard)
            {
                var userMenus = (await sharedAuthService.GetUserMenus())
                    .Where(um => um.ModuleCode == "POS")
                    .ToList() ?? new List<UserMenuViewModel>();

                userMenusList = userMenus.Select(v => v.Clone()).ToList();

                // Remove Operations if exist
                var userMenu = userMenusList?.FirstOrDefault(userMenu => userMenu.Id == 1198);
                // Removal happens only when menu 1198 exists, has a child list and that list
                // contains 1199; otherwise the menus stay as loaded.
                if (userMenu is not null and { UserMenus: not null })
                {
                    var operationMenu = userMenu.UserMenus.FirstOrDefault(userMenu => userMenu.Id == 1199 );
                    if (operationMenu is not null)
                    {
                        userMenu.UserMenus.Remove(operationMenu);
                    }
                }

                // Falls back to an empty menu when 1198 is not among the user's POS menus, so
                // SelectedUserMenus is never null.
                SelectedUserMenus = userMenusList
                    .Where(um => um.Id == 1198)
                    .FirstOrDefault() ?? new UserMenuViewModel();
                var locations = (await UserLocationAccessService.GetUserLocations()).ToList();
                userLocationAccessView = locations?.FirstOrDefault(v => v.IsDefault) ?? new UserLocationAccessView();

            }

            // Runs in both modes, outside the simple-dashboard branch.
            posShift = await PosShiftService.GetShifts();

        }
        catch (System.Exception)
        {
            throw;
        }

        // Reached only when every load succeeded; an exception leaves IsRender false.
        IsRender = true;
    }


    public void CheckMenuFilter(int Id)
    {
        // Switching the top-level menu always clears any open submenu, and an Id missing from
        // userMenusList selects an empty menu.
        SubMenuSelected = false;
        MenuFilter = Id;
        SelectedUserMenus = userMenusList
            .Where(um => um.Id == MenuFilter)
            .FirstOrDefault() ?? new UserMenuViewModel();
        SelectedUserSubMenus = new List<UserMenuViewModel>();
        StateHasChanged();
    }

    public void StartShift()
    {
        Navigation.NavigateTo("/Pos/Shifts/LocationShift");
    }

    public void navigate(ShiftView shiftView)
    {
        Navigation.NavigateTo($"Pos/Shifts/{shiftView.Id}");
    }

    public void HandleLinkClicked(UserMenuViewModel Menu)
    {
        // A menu whose UserMenus is null or empty is a leaf and navigates straight to its
        // MenuPath.
        if (Menu?.UserMenus is null or not { Count: > 0 })
        {
            Navigation.NavigateTo(Menu.MenuPath);
            return;
        }
        else if (Menu.Id == SelectedUserMenus.Id)
        {
            // Clicking the menu that is already selected closes its submenu panel instead of
            // reopening it.
            SubMenuSelected = false;
            SelectedUserSubMenus = new List<UserMenuViewModel>();
        }
        else
        {
            SubMenuSelected = true;
            // Any other parent opens a copy of its children as the submenu list.
            SelectedUserSubMenus = Menu.UserMenus.ToList();
        }

        StateHasChanged();
    }
}
