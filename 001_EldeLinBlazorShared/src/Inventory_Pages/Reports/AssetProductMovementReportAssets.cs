/*
 * Routable page that takes an asset id, a location id and a date range from the query string and
 * renders AssetProductMovementReport with those four values passed on. It adds the authorization
 * requirement and the fixed-assets layout around the report.
 */
using EldeLin.Blazor.Shared.FixedAssets;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Reports
{
    [Authorize]
    [Layout(typeof(FixedAssetsLayout))]
    [Route("/AssetProductMovementReport")]
    public class AssetProductMovementReportAssets : ComponentBase
    {

        [SupplyParameterFromQuery]
        [Parameter]
        public int? AssetId { get; set; }

        [SupplyParameterFromQuery]
        [Parameter]
        public string? LocationId { get; set; }

        [SupplyParameterFromQuery]
        [Parameter]
        public DateTime DateFrom { get; set; }

        [SupplyParameterFromQuery]
        [Parameter]
        public DateTime DateTo { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Sequence numbers 0 to 4 are fixed literals so the renderer can match frames between
            // renders. Each attribute name must match a parameter name on
            // AssetProductMovementReport.
            builder.OpenComponent<AssetProductMovementReport>(0);
            builder.AddAttribute(1, "AssetId", AssetId);
            builder.AddAttribute(2, "DateFrom", DateFrom);
            builder.AddAttribute(3, "DateTo", DateTo);
            builder.AddAttribute(4, "LocationId", LocationId);
            builder.CloseComponent();
        }

    }
}
