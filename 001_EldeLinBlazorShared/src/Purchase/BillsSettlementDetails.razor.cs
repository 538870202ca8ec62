/*
 * Renders the detail page for one bill settlement, or a blank one for a new settlement. It reuses
 * the stock adjustment details component in bill settlement mode, followed by a screen explanation
 * whose custom id depends on whether an existing record is shown.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Inventory;
using EldeLin.Blazor.Shared.Services;

namespace EldeLin.Blazor.Shared.Purchase
{
    [Route("/PUR/BillSettlement/{POId:int}")]
    [Route("/PUR/BillSettlement/New")]
    [Layout(typeof(PurchaseLayout))]
    [Authorize]
	public class BillsSettlementDetails : ComponentBase
    {
        /// <summary>
        /// Bound from the numeric route segment. On the New route nothing binds it, so it keeps its
        /// default of 0.
        /// </summary>
        [Parameter] public int POId { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<AdjustmentsDetailsComp>(0);
            builder.AddAttribute(1, "POId", POId);
            builder.AddAttribute(2, "IsBillSettelment", true);
            builder.AddAttribute(3, "BaseRoute", "PUR/BillSettlement");
            builder.AddAttribute(4, "DocumentTypeId", (byte)38);
            builder.AddAttribute(5, "ScreenCode", "YVFPL");
            builder.CloseComponent();

            // For /PUR/BillSettlement/New, POId is 0 and 158 is chosen. For
            // /PUR/BillSettlement/42, 358 is chosen. A literal /PUR/BillSettlement/0 also yields
            // 158.
            int customId = POId == 0 ? 158 : 358;
            builder.OpenComponent<ScreenExplantionComp>(6);
            builder.AddAttribute(7, "Screenid", 211);
            builder.AddAttribute(8, "Customid", (int?)customId);
            builder.AddAttribute(9, "CallerId", 3);
            builder.CloseComponent();
        }
    }
}
