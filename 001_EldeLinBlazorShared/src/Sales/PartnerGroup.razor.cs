/*
 * Sales-layout page for partner groups. It passes the route's PartnerTypeId with caller 4 to
 * PartnerGroupComp, then appends a ScreenExplantionComp with fixed ids.
 */
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Pages;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.Sales;

[Authorize]
[Layout(typeof(SalesLayout))]
[Route("/PartnerGroup/{PartnerTypeId:int}/4")]
public class PartnerGroupSal : ComponentBase
{
    /// <summary>
    /// The :int constraint means a non-numeric segment doesn't match this route at all.
    /// </summary>
    [Parameter] public int PartnerTypeId { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<PartnerGroupComp>(0);
        builder.AddAttribute(1, "PartnerTypeId", PartnerTypeId);
        // CallerId 4 mirrors the literal 4 segment at the end of the route.
        builder.AddAttribute(2, "CallerId", 4);
        builder.CloseComponent();

        builder.OpenComponent<ScreenExplantionComp>(3);
        builder.AddAttribute(4, "Screenid", 265);
        builder.AddAttribute(5, "Customid", (int?)134);
        builder.AddAttribute(6, "CallerId", 7);
        builder.CloseComponent();
    }
}
