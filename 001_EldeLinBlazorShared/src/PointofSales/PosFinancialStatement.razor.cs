/*
 * Routable POS page at /Pos/PosFinancialStatement inside PointofSalesLayout. It renders PosReports
 * with this page's URL, then a ScreenExplantionComp with fixed ids.
 */
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Authorization;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.PointofSales.Components;

namespace EldeLin.Blazor.Shared.PointofSales;
[Authorize, Layout(typeof(PointofSalesLayout)), Route("/Pos/PosFinancialStatement")]
public class PosFinancialStatement : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<PosReports>(0);
        // A relative form of this page's own route, given to PosReports as PageUrl.
        builder.AddAttribute(1, "PageUrl", "./Pos/PosFinancialStatement");
        builder.CloseComponent();
        builder.AddMarkupContent(2, "\n");

        int? customId = 332;
        builder.OpenComponent<ScreenExplantionComp>(3);
        builder.AddAttribute(4, "Screenid", 303);
        builder.AddAttribute(5, "Customid", customId);
        builder.AddAttribute(6, "CallerId", 5);
        builder.CloseComponent();
    }
}
