/*
 * Routes /PUR/DeterminationOfProductAging, for authorized users in PurchaseLayout, to the shared
 * aging report component, handing it the path value PUR/, then renders ScreenExplantionComp with
 * this screen's ids.
 */
using Microsoft.AspNetCore.Authorization;

using Microsoft.AspNetCore.Components;

namespace EldeLin.Blazor.Shared.Purchase.Reports;

[Authorize]
[Route("/PUR/DeterminationOfProductAging")]
[Layout(typeof(PurchaseLayout))]
public class DeterminationOfProductAging : ComponentBase
{
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<EldeLin.Blazor.Shared.Inventory_Pages.Reports.ReportComponets.DeterminationOfProductAging>(0);
        // The value PUR/ keeps its trailing slash and is passed unchanged to the report's Path
        // parameter.
        __builder.AddAttribute(1, "Path", "PUR/");
        __builder.CloseComponent();
        __builder.AddMarkupContent(2, "\n");
        __builder.OpenComponent<EldeLin.Blazor.Shared.Components.ScreenExplantionComp>(3);
        __builder.AddAttribute(4, "Screenid", 216);
        __builder.AddAttribute(5, "Customid", (int?)243);
        __builder.AddAttribute(6, "CallerId", 3);
        __builder.CloseComponent();
    }
}
