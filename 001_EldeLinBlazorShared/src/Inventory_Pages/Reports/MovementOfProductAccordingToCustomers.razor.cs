/*
 * Inventory page at /MovementOfProductAccordingToCustomers that renders HasScreen with a screen
 * code and then the customer movement report from ReportComponets. The page reads nothing from the
 * query string and adds no screen explanation below the report.
 */
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Inventory_Pages.Reports.ReportComponets;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Reports
{
    [Route("/MovementOfProductAccordingToCustomers")]
    [Layout(typeof(InventoryLayout))]
    public class MovementOfProductAccordingToCustomers : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<HasScreen>(0);
            builder.AddAttribute(1, "ReqScreenCode", "MZWWB");
            builder.CloseComponent();
            builder.AddMarkupContent(2, "\n");
            builder.OpenComponent<ReportComponets.MovementOfProductAccordingToCustomers>(3);
            builder.CloseComponent();
        }
    }
}
