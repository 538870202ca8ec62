/*
 * Shows the shared ProductsListComp without its sidebar under the purchase layout, then adds a
 * style block so the toolbar takes its background from the surrounding page.
 */
using EldeLin.Blazor.Shared.Inventory_Pages.Products;
using EldeLin.Blazor.Shared.Inventory_Pages.Products.ProductLists;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Grids;

namespace EldeLin.Blazor.Shared.Purchase;

[Authorize]
[Layout(typeof(PurchaseLayout))]
[Route("/PoProducts/")]
public class PrurchaseProducts : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<ProductsListComp>(0);
        builder.AddAttribute(1, "ShowSideBar", false);
        builder.AddAttribute(2, "ScreenExpCAllerID", (int?)3);
        builder.AddAttribute(3, "RedirectRoute", "PoProducts");
        builder.CloseComponent();
        builder.AddMarkupContent(4, "\n\n\n");
        // The !important rules override the toolbar control's own background colour. The block is
        // emitted as raw markup, so it applies to every matching element in the document, not only
        // to this list.
        builder.AddMarkupContent(5, "<style>\n    .e-toolbar {\n        background: inherit;\n        background-color: inherit;\n    }\n\n        .e-toolbar.e-control, .e-toolbar-items {\n            background-color: inherit !important;\n        }\n</style>");
    }
}
