/*
 * Routes /TransfersReturn/{POId} and /TransfersReturn/New to GrnDetails_Transfer for document type
 * 12, screen code IIT and base route TransfersReturn, handing on POId and the
 * RetrieveReferenceNumber query value. It then shows a ScreenExplantionComp for screen 35 whose
 * entry depends on POId.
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
[Route("/TransfersReturn/{POId:int}")]
[Route("/TransfersReturn/New")]
public class GrnDetailsTransferReturn : ComponentBase
{
    [Parameter] public int POId { get; set; }
    [SupplyParameterFromQuery]
    [Parameter] public string RetrieveReferenceNumber { get; set; }
    [Inject] private NavigationManager NavigationManager { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<GrnDetails_Transfer>(0);
        builder.AddAttribute(1, "DocumentTypeId", (byte)12);
        builder.AddAttribute(2, "POId", POId);
        builder.AddAttribute(3, "ScreenCode", "IIT");
        builder.AddAttribute(4, "BaseRoute", "TransfersReturn");
        builder.AddAttribute(5, "RetrieveReferenceNumber", RetrieveReferenceNumber);
        builder.CloseComponent();

        // POId is 0 on the New route because no segment binds it, which gives entry 239; any bound
        // id, for example 8, gives 306. Separate sequence numbers in each branch let the diff tell
        // the two blocks apart.
        if (POId == 0)
        {
            builder.OpenComponent<ScreenExplantionComp>(6);
            builder.AddAttribute(7, "Screenid", 35);
            builder.AddAttribute(8, "Customid", (int?)239);
            builder.AddAttribute(9, "CallerId", 2);
            builder.CloseComponent();
            return;
        }

        builder.OpenComponent<ScreenExplantionComp>(10);
        builder.AddAttribute(11, "Screenid", 35);
        builder.AddAttribute(12, "Customid", (int?)306);
        builder.AddAttribute(13, "CallerId", 2);
        builder.CloseComponent();
    }
}
