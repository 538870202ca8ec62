/*
 * Loads the user's menu tree once, when the component is initialized, and flattens it into a list
 * of leaf entries for a search box. When the user selects an entry, the app navigates to that
 * entry's MenuPath. The placeholder text follows the language direction.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Routing;
using Syncfusion.Blazor.DropDowns;
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels;

namespace EldeLin.Blazor.Shared.Components.Utilities;

public partial class SearchScreens
{
    [Inject] public LanguageHelper languageHelper { get; set; } = null!;
    [Inject] public NavigationManager navigationManager { get; set; } = null!;
    [Inject] public SharedAuthService sharedAuthService { get; set; } = null!;

    /// <summary>
    /// Arabic text when IsRTL is true, English otherwise.
    /// </summary>
    private string PlaceHolder
        => languageHelper.IsRTL
            ? "بحث عن الشاشات"
            : "Search Page";

    public List<UserMenuViewModel> userMenus { get; set; } = new List<UserMenuViewModel>();
    protected override async Task OnInitializedAsync()
    {
        List<UserMenuViewModel> menu = await sharedAuthService.GetUserMenus();
        userMenus =  FlattenRecursiveList(menu.ToList());
    }

    public void HandleScreenSelected(UserMenuViewModel userMenuViewModel)
    {
        // Client-side navigation with no forced reload; it adds a history entry rather than
        // replacing the current one.
        navigationManager.NavigateTo(userMenuViewModel.MenuPath,false,false);
    }

    /// <summary>
    /// Walks the tree depth-first and keeps only entries without children. Parents are dropped and
    /// their leaves take their place, in order. For example, A(B, C(D)) becomes [B, D].
    /// </summary>
    public static List<UserMenuViewModel> FlattenRecursiveList(List<UserMenuViewModel> lst)
    {
        List<UserMenuViewModel> result = new List<UserMenuViewModel>();

        foreach (var menu in lst)
        {
            // A null or empty child list counts as a leaf.
            if (menu.UserMenus?.Any() == true)
            {
                result.AddRange(FlattenRecursiveList(menu.UserMenus));
            }
            else
            {
                result.Add(menu);
            }
        }

        return result;
    }
}
