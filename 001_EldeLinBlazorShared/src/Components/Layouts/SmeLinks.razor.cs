/*
 * Lists the menus of one module. Each time parameters are set, it fetches all menus from
 * SharedAuthService.GetUserMenus and keeps those whose ModuleCode matches. It then draws each kept
 * entry as an SmeMenu titled with its name, whose content is that entry's children rendered as
 * SmeLink items.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using EldeLin.Blazor.Shared.AccountingPages;
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.ViewModels;

namespace EldeLin.Blazor.Shared.Components.Layouts;

[Layout(typeof(AccountsLayout))]
public class SmeLinks : ComponentBase
{
    [Inject]
    public NavigationManager navigationManager { get; set; }

    [Inject]
    public SharedAuthService sharedAuthService { get; set; }

    [Parameter]
    public string ModuleCode { get; set; } = "ACC";

    public List<UserMenuViewModel> userMenus { get; set; } = new List<UserMenuViewModel>();

    /// <summary>
    /// Runs again whenever the parent supplies parameters; until the fetch finishes the previous
    /// list is kept (empty on the first render), so the container first renders without menus.
    /// </summary>
    protected override async Task OnParametersSetAsync()
    {
        var AllUserMenus = await sharedAuthService.GetUserMenus();
        // The match is exact and case-sensitive, so with the default "ACC" an entry coded "acc" is
        // dropped.
        userMenus = AllUserMenus.Where(um => um.ModuleCode == ModuleCode).ToList();
    }

    public void HandleScreenSelected(UserMenuViewModel userMenuViewModel)
    {
        navigationManager.NavigateTo(userMenuViewModel.MenuPath);
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "page-container");
        foreach (var menu in userMenus)
        {
            builder.OpenComponent<SmeMenu>(2);
            builder.AddAttribute(3, "Name", menu.MenuName);
            builder.AddAttribute(4, "ChildContent", (RenderFragment)(childBuilder =>
            {
                // A top-level entry without children still gets its SmeMenu, just with empty
                // content.
                if (menu.UserMenus == null)
                    return;
                foreach (var item in menu.UserMenus)
                {
                    childBuilder.OpenComponent<SmeLink>(5);
                    childBuilder.AddAttribute(6, "Link", item);
                    childBuilder.CloseComponent();
                }
            }));
            builder.CloseComponent();
        }
        builder.CloseElement();
    }
}
