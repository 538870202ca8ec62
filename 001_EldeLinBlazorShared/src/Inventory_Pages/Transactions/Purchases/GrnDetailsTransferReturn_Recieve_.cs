/*
 * Routes /TransfersReturnRecieve/{POId} and /TransfersReturnRecieve/New to GrnDetails_Transfer for
 * document type 16 and screen code IIT, passing POId and the RetrieveReferenceNumber query value.
 * It always follows the editor with a ScreenExplantionComp for screen 35, entry 238.
 */
using EldeLin.Blazor.Shared.Components;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System.Text.Json;
using static EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Inventory.InvStockHeaders;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases;

[Authorize]
[Layout(typeof(InventoryLayout))]
[Route("/TransfersReturnRecieve/{POId:int}")]
[Route("/TransfersReturnRecieve/New")]
public class GrnDetailsTransferReturn_Recieve_ : ComponentBase
{
    [Parameter] public int POId { get; set; }
    /// <summary>
    /// Bound from the query string; if the URL does not include it, it stays null and
    /// GrnDetails_Transfer receives null.
    /// </summary>
    [SupplyParameterFromQuery]
    [Parameter] public string RetrieveReferenceNumber { get; set; }
    [Inject] private NavigationManager NavigationManager { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<GrnDetails_Transfer>(0);
        builder.AddAttribute(1, "DocumentTypeId", (byte)16);
        builder.AddAttribute(2, "POId", POId);
        builder.AddAttribute(3, "ScreenCode", "IIT");
        builder.AddAttribute(4, "BaseRoute", "TransfersReturnRecieve");
        builder.AddAttribute(5, "RetrieveReferenceNumber", RetrieveReferenceNumber);
        builder.CloseComponent();
        builder.AddMarkupContent(6, "\n ");
        builder.OpenComponent<ScreenExplantionComp>(7);
        builder.AddAttribute(8, "Screenid", 35);
        // Unlike the other transfer detail pages, this entry does not vary with POId, so new and
        // existing documents get the same explanation.
        builder.AddAttribute(9, "Customid", (int?)238);
        builder.CloseComponent();
    }
}
