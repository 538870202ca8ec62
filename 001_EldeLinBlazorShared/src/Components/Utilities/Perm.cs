/*
 * Fetches the user's permissions for one screen code and renders the child content only when the
 * permission named by RequiredPerm is among them. OnParametersSetAsync stores the fetched
 * dictionary in Perms and the result in Show, and BuildRenderTree reads both. Perms is also passed
 * to the child content. Permissions are fetched again only when ScreenCode changes.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.Extensions.Configuration;
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.Services.Contracts;

namespace EldeLin.Blazor.Shared.Components.Utilities;

public class Perm : ComponentBase
{
	[Parameter] public string ScreenCode { get; set; } = string.Empty;
	[Parameter] public string RedirectRoute { get; set; } = string.Empty;
    [Parameter] public bool Redirect { get; set; } = true;
    [Parameter] public string RequiredPerm { get; set; } = "VIEW";
    [Parameter] public RenderFragment<Dictionary<string, string>> ChildContent { get; set; } = null!;

    public Dictionary<string, string> Perms { get; set; } = new Dictionary < string, string >();
    public string PrevScreenCode { get; set; } = null!;
    [Inject] public IAuthService authService { get; set; } = null!;
    [Inject] public NavigationManager NavManager { get; set; } = null!;

    public bool Show { get; set; } = false;


    protected override async Task OnParametersSetAsync()
    {
        // PrevScreenCode starts null, so the first call fetches unless ScreenCode is set to null.
        // Later calls with the same ScreenCode keep the old Perms and Show, even if RequiredPerm
        // changed.
        if (PrevScreenCode == ScreenCode)
        {
            return;
        }
        else
        {
            PrevScreenCode = ScreenCode;
            Perms = await authService.GetUserScreenPerms(ScreenCode);
            if(!Perms.ContainsKey("VIEW") && Redirect)
            {
                // Navigation does not end the method, so Show is still computed from the fetched
                // keys.
                NavManager.NavigateTo(RedirectRoute, false, false);
            }
            Show = false;
            if(Perms.ContainsKey(RequiredPerm))
            {
                Show = true;
            }
        }
    }

    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        if (Show)
        {
            // The child receives the whole Perms dictionary, so it can check other keys such as
            // edit rights.
            __builder.AddContent(0, ChildContent(Perms));
        }
	}
}
