/*
 * Routes goods-received-note URLs for the purchase module to the shared GrnDetailsComponent,
 * passing fixed module settings, the order id and an optional reference number, then adds a
 * ScreenExplantionComp whose Customid depends on whether an order id is present. The "/New" route
 * has no id segment, so POId keeps its default of 0 and the new-record branch is taken.
 */
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.Purchase;

[Authorize]
[Layout(typeof(PurchaseLayout))]
[Route("/PUR/Grns/{POId:int}")]
[Route("/PUR/Grns/New")]
public class PGrnDetails : ComponentBase
{
    [Parameter]
    public int POId { get; set; }

    /// <summary>
    /// Filled from the query-string key of the same name; it is null when the URL lacks that key
    /// and is passed through unchanged.
    /// </summary>
    [SupplyParameterFromQuery]
    [Parameter]
    public string RetrieveReferenceNumber { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<GrnDetailsComponent>(0);
        builder.AddAttribute(1, "DocumentTypeId", (byte)3);
        builder.AddAttribute(2, "POId", POId);
        builder.AddAttribute(3, "ScreenCode", "PGRN");
        builder.AddAttribute(4, "BaseRoute", "PUR/Grns");
        builder.AddAttribute(5, "ModuleCode", "PUR");
        builder.AddAttribute(6, "RetrieveReferenceNumber", RetrieveReferenceNumber);
        builder.CloseComponent();

        // The two branches use separate sequence numbers, so Blazor's diff treats them as
        // different frames when POId changes.
        if (POId == 0)
        {
            builder.OpenComponent<ScreenExplantionComp>(7);
            builder.AddAttribute(8, "Screenid", 17);
            builder.AddAttribute(9, "Customid", (int?)214);
            builder.AddAttribute(10, "CallerId", 3);
            builder.CloseComponent();
        }
        else
        {
            builder.OpenComponent<ScreenExplantionComp>(11);
            builder.AddAttribute(12, "Screenid", 17);
            builder.AddAttribute(13, "Customid", (int?)161);
            builder.AddAttribute(14, "CallerId", 3);
            builder.CloseComponent();
        }
    }
}
