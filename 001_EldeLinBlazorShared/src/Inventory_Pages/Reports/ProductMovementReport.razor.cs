/*
 * Page at /ProductMovementReport that copies SKU, location and a date range from the query string
 * and passes them, together with a fixed screen code, to the movement report in ReportComponets.
 * It does no checking or parsing itself and renders no HasScreen.
 */
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Inventory_Pages.Reports.ReportComponets;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Reports
{
    [Route("/ProductMovementReport")]
    [Layout(typeof(InventoryLayout))]
    public class ProductMovementReport : ComponentBase
    {

       [Parameter]
       [SupplyParameterFromQuery]
       public string SKU { get; set; }

        [Parameter]
        [SupplyParameterFromQuery]
        public string LocationId { get; set; }


        /// <summary>
        /// The date is kept as a string, so it reaches the child exactly as written in the URL. A
        /// missing value gives null.
        /// </summary>
        [Parameter]
        [SupplyParameterFromQuery]
        public string DateFrom { get; set; }

        [Parameter]
        [SupplyParameterFromQuery]
        public string DateTo { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<ReportComponets.ProductMovementReport>(0);
            builder.AddAttribute(1, "ScreenCode", "KEGVY");
            builder.AddAttribute(2, "SKU", SKU);
            builder.AddAttribute(3, "LocationId", LocationId);
            builder.AddAttribute(4, "DateFrom", DateFrom);
            builder.AddAttribute(5, "DateTo", DateTo);
            builder.CloseComponent();
        }
    }

	
}
