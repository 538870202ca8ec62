/*
 * Serves /PUR/ReportOfStagnantProducts to authorized users in PurchaseLayout, rendering the shared
 * stagnant products report under screen code ROSPPUR and then ScreenExplantionComp with this
 * page's ids.
 */
using Microsoft.AspNetCore.Authorization;

using Microsoft.AspNetCore.Components;

namespace EldeLin.Blazor.Shared.Purchase.Reports;

[Authorize]

[Route("/PUR/ReportOfStagnantProducts")]
[Layout(typeof(PurchaseLayout))]
public class ReportOfStagnantProducts : ComponentBase
{
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<EldeLin.Blazor.Shared.Inventory_Pages.Reports.ReportComponets.ReportOfStagnantProducts>(0);
        // Only ScreenCode is set on the report; the fully qualified type keeps it apart from this
        // page class of the same name.
        __builder.AddAttribute(1, "ScreenCode", "ROSPPUR");
        __builder.CloseComponent();
        __builder.AddMarkupContent(2, "\n");
        __builder.OpenComponent<EldeLin.Blazor.Shared.Components.ScreenExplantionComp>(3);
        __builder.AddAttribute(4, "Screenid", 217);
        __builder.AddAttribute(5, "Customid", (int?)245);
        __builder.AddAttribute(6, "CallerId", 3);
        __builder.CloseComponent();
    }
}
