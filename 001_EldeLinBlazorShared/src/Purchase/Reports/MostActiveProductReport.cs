/*
 * Gives authorized users the /PUR/MostActiveProductReport page in PurchaseLayout, rendering the
 * shared most active product report with no parameters and then ScreenExplantionComp with this
 * page's ids.
 */
using Microsoft.AspNetCore.Authorization;

using Microsoft.AspNetCore.Components;

namespace EldeLin.Blazor.Shared.Purchase.Reports;

[Authorize]
[Route("/PUR/MostActiveProductReport")]
[Layout(typeof(PurchaseLayout))]
public class MostActiveProductReport : ComponentBase
{
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        // The wrapped report gets no attributes, so it runs on its own defaults; qualification
        // avoids resolving to this same-named page class.
        __builder.OpenComponent<EldeLin.Blazor.Shared.Inventory_Pages.Reports.ReportComponets.MostActiveProductReport>(0);
        __builder.CloseComponent();
        __builder.AddMarkupContent(1, "\n");
        __builder.OpenComponent<EldeLin.Blazor.Shared.Components.ScreenExplantionComp>(2);
        __builder.AddAttribute(3, "Screenid", 218);
        __builder.AddAttribute(4, "Customid", (int?)246);
        __builder.AddAttribute(5, "CallerId", 3);
        __builder.CloseComponent();
    }
}
