/*
 * Bill settlement detail page for /BillSettlement/New and /BillSettlement/{id}. It reuses
 * AdjustmentsDetailsComp with IsBillSettelment set, using the list page's document type and screen
 * code.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Inventory
{
    [Authorize]
    [Layout(typeof(InventoryLayout))]
    [Route("/BillSettlement/{POId:int}")]
    [Route("/BillSettlement/New")]
    public class BillsSettlementDetails : ComponentBase
    {
        /// <summary>
        /// Stays 0 on the New route, which has no id segment, and is passed through unchanged.
        /// </summary>
        [Parameter] public int POId { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Unlike AdjustmentDetailsNew, no ModuleCode is passed and no explanation panel
            // follows.
            builder.OpenComponent<AdjustmentsDetailsComp>(0);
            builder.AddAttribute(1, "POId", POId);
            builder.AddAttribute(2, "IsBillSettelment", true);
            builder.AddAttribute(3, "BaseRoute", "BillSettlement");
            builder.AddAttribute(4, "DocumentTypeId", (byte)38);
            builder.AddAttribute(5, "ScreenCode", "YVFPL");
            builder.CloseComponent();
        }
    }
}
