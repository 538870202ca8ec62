/*
 * Two inventory pages built in code with no markup: one shows the aging report and the other shows
 * its per-product details. Each one renders HasScreen with a screen code, then the matching
 * component from ReportComponets, then ScreenExplantionComp with fixed screen and custom ids. The
 * details page also copies product and location from the query string into its child.
 */
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Inventory_Pages.Reports.ReportComponets;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Reports
{
    [Route("/DeterminationOfProductAging")]
    [Layout(typeof(InventoryLayout))]
    public class DeterminationOfProductAging : ComponentBase
    {
        /// <summary>
        /// Sequence numbers are fixed literals that rise in source order. The diffing step matches
        /// frames by these numbers, so they must not be computed at run time or reused.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<HasScreen>(0);
            builder.AddAttribute(1, "ReqScreenCode", "LTCCL");
            builder.CloseComponent();
            builder.AddMarkupContent(2, "\n");
            // The ReportComponets prefix is required because, inside this class, the bare name
            // DeterminationOfProductAging means the page itself, which would then render inside
            // itself without end.
            builder.OpenComponent<ReportComponets.DeterminationOfProductAging>(3);
            builder.CloseComponent();
            builder.AddMarkupContent(4, "\n ");
            builder.OpenComponent<ScreenExplantionComp>(5);
            builder.AddAttribute(6, "Screenid", 216);
            builder.AddAttribute(7, "Customid", (int?)243);
            builder.CloseComponent();
        }
    }



    [Route("/DeterminationOfProductAgingDetails")]
    [Layout(typeof(InventoryLayout))]
    public class DeterminationOfProductAgingDetails : ComponentBase
    {

       [Parameter]
       [SupplyParameterFromQuery]
       public  string Product { get; set; }

        [Parameter]
        [SupplyParameterFromQuery]
        public string LocationId { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<HasScreen>(0);
            builder.AddAttribute(1, "ReqScreenCode", "DOPAD");
            builder.CloseComponent();
            builder.AddMarkupContent(2, "\n");
            builder.OpenComponent<ReportComponets.DeterminationOfProductAgingDetails>(3);
            builder.AddAttribute(4, "Product", Product);
            builder.AddAttribute(5, "LocationId", LocationId);
            builder.CloseComponent();
            builder.AddMarkupContent(6, "\n");
            builder.OpenComponent<ScreenExplantionComp>(7);
            builder.AddAttribute(8, "Screenid", 224);
            builder.AddAttribute(9, "Customid", (int?)244);
            builder.CloseComponent();
        }
    }
}
