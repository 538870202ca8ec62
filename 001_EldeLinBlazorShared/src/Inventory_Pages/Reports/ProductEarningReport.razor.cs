/*
 * Inventory page at /ProductEarningReport that renders HasScreen with a screen code and then the
 * earning report component from ReportComponets. The page reads no query values and adds no screen
 * explanation below the report.
 */
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Inventory_Pages.Reports.ReportComponets;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Reports
{
    [Route("/ProductEarningReport")]
    [Layout(typeof(InventoryLayout))]
    public class ProductEarningReport : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<HasScreen>(0);
            builder.AddAttribute(1, "ReqScreenCode", "PHYSV");
            builder.CloseComponent();
            builder.AddMarkupContent(2, "\n");
            builder.OpenComponent<ReportComponets.ProductEarningReport>(3);
            builder.CloseComponent();
        }
    }

}
