/*
 * Hosts the shared MasterProductDetailsPage under purchase routes with its toolbar and sidebar
 * hidden, passing the product master id and an optional product id from the URL.
 */
using EldeLin.Blazor.Shared.Inventory_Pages.Products.ProductDetailsComponents;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.Purchase;

[Authorize]
[Layout(typeof(PurchaseLayout))]
[Route("/PoProducts/{ProductMasterId:int}")]
[Route("/PoProducts/{ProductMasterId:int}/{Product:int}")]
public class PoProductDetails : ComponentBase
{
    [Parameter]
    public int ProductMasterId { get; set; }
    /// <summary>
    /// Bound from the second route segment. On the one-segment route it stays 0, and that 0 is what
    /// ProductId receives.
    /// </summary>
    [Parameter]
    public int Product { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MasterProductDetailsPage>(0);
        builder.AddAttribute(1, "ProductMasterId", ProductMasterId);
        builder.AddAttribute(2, "ProductId", Product);
        builder.AddAttribute(3, "ShowToolbar", false);
        builder.AddAttribute(4, "ShowSidebar", false);
        builder.AddAttribute(5, "ScreenExpCAllerID", 3);
        // This matches this page's own route prefix.
        builder.AddAttribute(6, "RedirectRoute", "PoProducts");
        builder.CloseComponent();
    }
}
