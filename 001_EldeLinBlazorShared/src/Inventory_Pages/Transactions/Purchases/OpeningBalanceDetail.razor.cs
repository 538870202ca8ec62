/*
 * Routable Blazor page for opening-balance documents. It renders OpeningBalanceDetailsComp with
 * this page's fixed screen code, base route and document type, passing the route's POId through.
 * It then adds a ScreenExplantionComp whose Customid depends on whether a document id was given.
 */
using EldeLin.Blazor.Shared.Components;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases;

[Authorize]
[Layout(typeof(InventoryLayout))]
[Route("/OpeningBalance/{POId:int}")]
[Route("/OpeningBalance/New")]
public class OpeningBalanceDetail : ComponentBase
{
    private const byte OpeningBalanceDocumentTypeId = 13;

    #region Params

    /// <summary>
    /// The "/OpeningBalance/New" route supplies no POId, so it stays 0.
    /// </summary>
    [Parameter]
    public int POId { get; set; }

    #endregion Params

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<OpeningBalanceDetailsComp>(0);
        builder.AddAttribute(1, "POId", POId);
        builder.AddAttribute(2, "ScreenCode", "IOP");
        builder.AddAttribute(3, "BaseRoute", "OpeningBalance");
        builder.AddAttribute(4, "DocumentTypeId", OpeningBalanceDocumentTypeId);
        builder.CloseComponent();

        // A POId of 0 selects the new-document explanation (227); any other id selects 297.
        if (POId == 0)
        {
            builder.OpenComponent<ScreenExplantionComp>(5);
            builder.AddAttribute(6, "Screenid", 3);
            builder.AddAttribute(7, "Customid", (int?)227);
            builder.CloseComponent();
        }
        else
        {
            // This branch uses sequence numbers different from the other branch (8–10 rather than
            // 5–7), so the renderer treats the two explanation components as separate frames.
            builder.OpenComponent<ScreenExplantionComp>(8);
            builder.AddAttribute(9, "Screenid", 3);
            builder.AddAttribute(10, "Customid", (int?)297);
            builder.CloseComponent();
        }
    }
}
