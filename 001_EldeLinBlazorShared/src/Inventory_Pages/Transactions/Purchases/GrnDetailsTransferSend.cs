/*
 * Routes four URLs, /TransfersSend and /Transfers each with {POId} or New, to GrnDetails_Transfer
 * for document type 11, screen code IIT and base route TransfersSend. It then picks the
 * ScreenExplantionComp entry for screen 35 by whether POId is 0.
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
[Route("/TransfersSend/{POId:int}")]
[Route("/TransfersSend/New")]
[Route("/Transfers/{POId:int}")]
[Route("/Transfers/New")]
public class GrnDetailsTransferSend : ComponentBase
{
    [Parameter] public int POId { get; set; }
    [Inject] private NavigationManager NavigationManager { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<GrnDetails_Transfer>(0);
        builder.AddAttribute(1, "DocumentTypeId", (byte)11);
        builder.AddAttribute(2, "POId", POId);
        builder.AddAttribute(3, "ScreenCode", "IIT");
        builder.AddAttribute(4, "BaseRoute", "TransfersSend");
        builder.CloseComponent();

        // This page has no RetrieveReferenceNumber, so only POId decides: 0 from a New route gives
        // entry 235, and anything else gives 304.
        if (POId == 0)
        {
            builder.OpenComponent<ScreenExplantionComp>(5);
            builder.AddAttribute(6, "Screenid", 35);
            builder.AddAttribute(7, "Customid", (int?)235);
            builder.AddAttribute(8, "CallerId", 2);
            builder.CloseComponent();
            return;
        }

        builder.OpenComponent<ScreenExplantionComp>(9);
        builder.AddAttribute(10, "Screenid", 35);
        builder.AddAttribute(11, "Customid", (int?)304);
        builder.AddAttribute(12, "CallerId", 2);
        builder.CloseComponent();
    }
}
