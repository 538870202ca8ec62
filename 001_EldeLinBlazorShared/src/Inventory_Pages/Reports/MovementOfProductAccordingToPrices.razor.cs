/*
 * Page at /MovementOfProductAccordingToPrices that places HasScreen with its screen code above the
 * price movement report from ReportComponets. It passes no parameters, so the child receives only
 * what it gets through means outside this page.
 */
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Inventory_Pages.Reports.ReportComponets;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Reports
{
    [Route("/MovementOfProductAccordingToPrices")]
    [Layout(typeof(InventoryLayout))]
    public class MovementOfProductAccordingToPrices : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<HasScreen>(0);
            builder.AddAttribute(1, "ReqScreenCode", "VATZM");
            builder.CloseComponent();
            builder.AddMarkupContent(2, "\n");
            builder.OpenComponent<ReportComponets.MovementOfProductAccordingToPrices>(3);
            builder.CloseComponent();
        }
    }
}
