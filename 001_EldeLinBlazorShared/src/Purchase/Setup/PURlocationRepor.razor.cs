/*
 * Shows location reports for a single location whose integer id comes from the route, followed by
 * an explanation panel. The route value is passed straight into the reports component.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;

namespace EldeLin.Blazor.Shared.Purchase.Setup
{
    [Authorize()]
    [Route("/PUR/Locations/{LocationId:int}")]
    [Microsoft.AspNetCore.Components.LayoutAttribute(typeof(PurchaseLayout))]
    public class PURlocationRepor : ComponentBase
    {
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<EldeLin.Blazor.Shared.Inventory_Pages.Setup.Locations.LocationReports>(0);
            __builder.AddAttribute(1, "ModuleCode", "PUR");
            // LocationId arrives from the route and is passed through unchanged, together with the
            // purchase ModuleCode.
            __builder.AddAttribute(2, "LocationId", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(LocationId));
            __builder.CloseComponent();
            __builder.AddMarkupContent(3, "\n\t");
            __builder.OpenComponent<EldeLin.Blazor.Shared.Components.ScreenExplantionComp>(4);
            __builder.AddAttribute(5, "Screenid", 29);
            __builder.AddAttribute(6, "Customid", 288);
            __builder.AddAttribute(7, "CallerId", 3);
            __builder.CloseComponent();
        }
        [global::Microsoft.AspNetCore.Components.ParameterAttribute()] public int LocationId { get; set; }
    }
}
