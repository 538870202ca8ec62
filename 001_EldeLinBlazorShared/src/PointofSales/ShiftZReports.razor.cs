/*
 * Routable page at /Pos/ZReports that requires an authorized user and uses the point-of-sale
 * layout, showing a screen explanation header followed by the ZReports component.
 */
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.PointofSales.Components;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.PointofSales;

[Authorize]
[Layout(typeof(PointofSalesLayout))]
[Route("/Pos/ZReports")]
public class ShiftZReport : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<ScreenExplantionComp>(0);
        builder.AddAttribute(1, "Screenid", 305);
        builder.AddAttribute(2, "Customid", (int?)333);
        builder.AddAttribute(3, "CallerId", 5);
        builder.CloseComponent();
        builder.AddMarkupContent(4, "\n");
        // Unlike the X-report page, no Module attribute is passed here; only PageUrl is set on the
        // report component.
        builder.OpenComponent<ZReports>(5);
        builder.AddAttribute(6, "PageUrl", "./Pos/ZReports");
        builder.CloseComponent();
    }
}
