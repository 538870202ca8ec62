using EldeLin.Blazor.Shared.helper;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Authorization;
using ISO3166;

namespace EldeLin.Blazor.Shared.AccountingPages.Products;


/// <summary>
/// Routes the asset-categories screen into the accounts layout; like the other asset routes here
/// it requires an authorized user.
/// </summary>
[Authorize]
[Route("/AssetsCategoriesAcc")]
[Layout(typeof(AccountsLayout))]
public class AccAssetsCategories : ComponentBase
{
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        // Renders the shared categories screen with CallerID 1, while the asset list and detail
        // routes pass CallerId 2.
        __builder.OpenComponent<AssetsCategories>(0);
        __builder.AddAttribute(1, "CallerID", 1);
        __builder.CloseComponent();
    }
}
