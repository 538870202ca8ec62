/*
 * Sends authorized users at /PartnerGroup/{id}/2 to a PartnerGroupComp inside the inventory
 * layout. It passes the route's partner type id through unchanged, along with a CallerId of 2.
 */
using EldeLin.Blazor.Shared.Pages;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.Inventory_Pages;

[Authorize]
[Layout(typeof(InventoryLayout))]
[Route("/PartnerGroup/{PartnerTypeId:int}/2")]
public class PartnerGroupInv : ComponentBase
{
    /// <summary>
    /// Bound from the {PartnerTypeId:int} route segment, so a URL whose segment isn't an integer
    /// doesn't match this page.
    /// </summary>
    [Parameter]
    public int PartnerTypeId { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<PartnerGroupComp>(0);
        __builder.AddAttribute(1, nameof(PartnerGroupComp.PartnerTypeId), PartnerTypeId);
        __builder.AddAttribute(2, "CallerId", 2);
        __builder.CloseComponent();
    }
}
