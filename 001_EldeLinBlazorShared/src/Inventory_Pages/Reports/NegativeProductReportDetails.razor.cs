/*
 * Details page at /NegativeProductReportDetails that takes a product value from the query string
 * and passes it to the matching details component in ReportComponets. That component sits between
 * HasScreen, which gets a screen code, and ScreenExplantionComp, which gets fixed ids.
 */
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Inventory_Pages.Reports.ReportComponets;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Reports
{
    [Route("/NegativeProductReportDetails")]
    [Layout(typeof(InventoryLayout))]
    public class NegativeProductReportDetails : ComponentBase
    {

       /// <summary>
       /// Filled from the product query value. It is null when the URL leaves it out and is passed
       /// on as is.
       /// </summary>
       [Parameter]
       [SupplyParameterFromQuery]
       public string Product { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<HasScreen>(0);
            builder.AddAttribute(1, "ReqScreenCode", "NPRD");
            builder.CloseComponent();
            builder.AddMarkupContent(2, "\n");
            builder.OpenComponent<ReportComponets.NegativeProductReportDetails>(3);
            builder.AddAttribute(4, "Product", Product);
            builder.CloseComponent();
            builder.AddMarkupContent(5, "\n");
            builder.OpenComponent<ScreenExplantionComp>(6);
            builder.AddAttribute(7, "Screenid", 225);
            builder.AddAttribute(8, "Customid", (int?)248);
            builder.CloseComponent();
        }
}
}
