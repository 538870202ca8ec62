/*
 * Routable page at /Pos/XReports that requires an authorized user and uses the point-of-sale
 * layout; it renders a screen explanation header, then the XReports component for the Pos module
 * with its page URL.
 */
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.PointofSales.Components;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.PointofSales;

[Authorize]
[Layout(typeof(PointofSalesLayout))]
[Route("/Pos/XReports")]
public class ShiftXReports : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Sequence numbers are fixed constants so the renderer can match this tree across renders.
        builder.OpenComponent<ScreenExplantionComp>(0);
        builder.AddAttribute(1, "Screenid", 306);
        builder.AddAttribute(2, "Customid", (int?)334);
        builder.AddAttribute(3, "CallerId", 5);
        builder.CloseComponent();
        builder.AddMarkupContent(4, "\n");
        builder.OpenComponent<XReports>(5);
        builder.AddAttribute(6, "Module", "Pos");
        builder.AddAttribute(7, "PageUrl", "./Pos/XReports");
        builder.CloseComponent();
    }
}
