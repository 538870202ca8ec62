/*
 * Routes a delivery-note detail screen to GrnDetailsComponent with its route and query values plus
 * fixed document settings. It then adds a ScreenExplantionComp whose Customid depends on whether a
 * record id was given.
 */
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.Sales;

[Authorize]
[Layout(typeof(SalesLayout))]
[Route("/SAL/DeliveryNote/{POId:int}")]
[Route("/SAL/DeliveryNote/New")]
public class DeliveryNoteDetails : ComponentBase
{
    /// <summary>
    /// Bound from the {POId:int} segment; the /New route has no such segment, so POId stays 0
    /// there.
    /// </summary>
    [Parameter] public int POId { get; set; }
    /// <summary>
    /// Read from the query string; for example ?ServicesOnly=true sets the flag, and absent keys
    /// leave null or false.
    /// </summary>
    [SupplyParameterFromQuery] [Parameter] public string? RetrieveReferenceNumber { get; set; }
    [SupplyParameterFromQuery] [Parameter] public bool ServicesOnly { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<GrnDetailsComponent>(0);
        builder.AddAttribute(1, "ServicesOnly", ServicesOnly);
        builder.AddAttribute(2, "DocumentTypeId", (byte)27);
        builder.AddAttribute(3, "POId", POId);
        builder.AddAttribute(4, "BaseRoute", "SAL/DeliveryNote");
        builder.AddAttribute(5, "ScreenCode", "DLVN");
        builder.AddAttribute(6, "ModuleCode", "SAL");
        builder.AddAttribute(7, "RetrieveReferenceNumber", RetrieveReferenceNumber);
        builder.CloseComponent();

        // POId 0 (the /New route) gets Customid 301 and any other id gets 302; each branch has its
        // own sequence numbers, so the render diff treats them as separate frames.
        if (POId == 0)
        {
            builder.OpenComponent<ScreenExplantionComp>(8);
            builder.AddAttribute(9, "Screenid", 171);
            builder.AddAttribute(10, "Customid", (int?)301);
            builder.AddAttribute(11, "CallerId", 7);
            builder.CloseComponent();
        }
        else
        {
            builder.OpenComponent<ScreenExplantionComp>(12);
            builder.AddAttribute(13, "Screenid", 171);
            builder.AddAttribute(14, "Customid", (int?)302);
            builder.AddAttribute(15, "CallerId", 7);
            builder.CloseComponent();
        }
    }
}
