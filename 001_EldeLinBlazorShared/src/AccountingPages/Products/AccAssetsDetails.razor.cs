/*
 * Maps the route /AssetAcc/{Id} into the accounts layout for authorized users. It renders the
 * fixed-asset AssetDetail component with the route Id and a CallerId of 2.
 */
using EldeLin.Blazor.Shared.helper;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;

namespace EldeLin.Blazor.Shared.AccountingPages.Products;


[Authorize]
[Route("/AssetAcc/{Id:int}")]
[Layout(typeof(AccountsLayout))]
public class AssetAcc : ComponentBase
{
    /// <summary>
    /// Filled from the {Id:int} route segment. A URL whose segment is not an integer does not match
    /// this route.
    /// </summary>
    [Parameter]
    public int Id { get; set; }

    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<EldeLin.Blazor.Shared.FixedAssets.AssetsInformation.AssetDetail>(0);
        __builder.AddAttribute(1, "Id", Id);
        __builder.AddAttribute(2, "CallerId", 2);
        __builder.CloseComponent();
    }
}
