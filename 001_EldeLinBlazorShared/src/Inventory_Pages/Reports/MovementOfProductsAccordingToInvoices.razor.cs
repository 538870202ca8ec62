/*
 * Inventory page at /MovementOfProductsAccordingToInvoices that renders three components in order:
 * HasScreen with a screen code, the invoice movement report from ReportComponets with no
 * parameters, and ScreenExplantionComp with fixed screen and custom ids.
 */
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Inventory_Pages.Reports.ReportComponets;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System.Security.Policy;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Reports
{
    [Route("/MovementOfProductsAccordingToInvoices")]
    [Layout(typeof(InventoryLayout))]
    public class MovementOfProductsAccordingToInvoices : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<HasScreen>(0);
            builder.AddAttribute(1, "ReqScreenCode", "MOPATI");
            builder.CloseComponent();
            builder.AddMarkupContent(2, "\n");
            // The prefix is required because, inside this class, the bare name would mean the page
            // itself, and the page would then nest inside itself.
            builder.OpenComponent<ReportComponets.MovementOfProductsAccordingToInvoices>(3);
            builder.CloseComponent();
            builder.AddMarkupContent(4, "\n");
            builder.OpenComponent<ScreenExplantionComp>(5);
            builder.AddAttribute(6, "Screenid", 226);
            builder.AddAttribute(7, "Customid", (int?)250);
            builder.CloseComponent();
        }
    }
}
