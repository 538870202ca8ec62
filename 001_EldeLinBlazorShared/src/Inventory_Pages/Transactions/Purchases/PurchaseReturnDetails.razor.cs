/*
 * Serves one purchase return, either existing or new, to authorized users inside the inventory
 * layout. It forwards the route id and an optional query value to a GrnDetailsComponent. The
 * component is configured with document type 19, screen code PPR and base route PurchaseReturn.
 */
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Authorization;
namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases
{
    [Layout(typeof(InventoryLayout))]
    [Route("/PurchaseReturn/{POId:int}")]
    [Route("/PurchaseReturn/New")]
    [Authorize]
    public class PurchaseReturnDetails : ComponentBase
    {
        /// <summary>
        /// new() on an int yields 0, so the /PurchaseReturn/New route, which has no id segment,
        /// passes 0.
        /// </summary>
        [Parameter] public int POId { get; set; } = new();
        /// <summary>
        /// Filled from the query string of the same name; it stays null when the query omits it.
        /// </summary>
        [SupplyParameterFromQuery] [Parameter] public string? RetrieveReferenceNumber { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<GrnDetailsComponent>(0);
            builder.AddAttribute(1, "DocumentTypeId", (byte)19);
            builder.AddAttribute(2, "POId", POId);
            builder.AddAttribute(3, "BaseRoute", "PurchaseReturn");
            builder.AddAttribute(4, "ScreenCode", "PPR");
            builder.AddAttribute(5, "RetrieveReferenceNumber", RetrieveReferenceNumber);
            builder.CloseComponent();
        }
    }
}
