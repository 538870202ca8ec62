/*
 * Authorized page at /LatestUpdatedPricesReport inside InventoryLayout that renders HasScreen with
 * its screen code and then the same-named report from ReportComponets. The page forwards no
 * parameters, and the namespace prefix keeps the child from resolving to this page class.
 */
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Inventory_Pages.Reports.ReportComponets;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Reports
{
    [Authorize]
    [Route("/LatestUpdatedPricesReport")]
    [Layout(typeof(InventoryLayout))]
    public class LatestUpdatedPricesReport : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<HasScreen>(0);
            builder.AddAttribute(1, "ReqScreenCode", "LUPR");
            builder.CloseComponent();
            builder.AddMarkupContent(2, "\n");
            builder.OpenComponent<ReportComponets.LatestUpdatedPricesReport>(3);
            builder.CloseComponent();
        }
    }
}
