/*
 * Routable page that reads three integer route values and passes them to the point-of-sales
 * reconciliation report component, then renders an explanation component with fixed identifiers
 * under it.
 */
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.PointofSales.Components;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.PointofSales;

[Authorize]
[Layout(typeof(PointofSalesLayout))]
[Route("/ConcilReport/{Id:int}/{ShiftId:int}/{ShiftUserId:int}")]
public class ConcilReportUser : ComponentBase
{
    /// <summary>
    /// Filled from the route segments; a URL whose segments are not integers does not match this
    /// page's route.
    /// </summary>
    [Parameter] public int Id { get; set; }
    [Parameter] public int ShiftId { get; set; }
    [Parameter] public int ShiftUserId { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // The sequence numbers 0 to 8 are fixed literals that let Blazor's diffing match render
        // frames between renders, so keep each number unchanged when editing.
        builder.OpenComponent<PosConcilReportUser>(0);
        builder.AddAttribute(1, "Id", Id);
        builder.AddAttribute(2, "ShiftId", ShiftId);
        builder.AddAttribute(3, "ShiftUserId", ShiftUserId);
        builder.CloseComponent();
        builder.AddMarkupContent(4, "\n");
        builder.OpenComponent<ScreenExplantionComp>(5);
        builder.AddAttribute(6, "Screenid", 244);
        builder.AddAttribute(7, "Customid", (int?)340);
        builder.AddAttribute(8, "CallerId", 5);
        builder.CloseComponent();
    }
}
