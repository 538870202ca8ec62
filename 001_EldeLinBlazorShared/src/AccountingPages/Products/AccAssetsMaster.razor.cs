/*
 * Maps /AssetsAcc into the accounts layout for authorized users and renders the Assets component
 * with CallerId set to 2. It holds no state or logic of its own.
 */
using EldeLin.Blazor.Shared.helper;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using EldeLin.Blazor.Shared.Components;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Navigations;

namespace EldeLin.Blazor.Shared.AccountingPages.Products;


[Authorize]
[Route("/AssetsAcc")]
[Layout(typeof(AccountsLayout))]
public class AssetsAcc :ComponentBase
{
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<Assets>(0);
        __builder.AddAttribute(1, "CallerId", 2);
        __builder.CloseComponent();
    }
}
