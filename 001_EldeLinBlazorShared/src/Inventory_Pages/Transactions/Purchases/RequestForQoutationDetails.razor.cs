/*
 * Serves a single request for quotation, existing or new, to authorized users. It reuses the
 * PurchaseOrdersDetailsBatch grid with document type 1, screen code PQR and base route
 * RequestForQoutation, matching the list page's values.
 */
using Syncfusion.Blazor.Grids;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Authorization;
namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases
{
    using Inventory;

    [Layout(typeof(InventoryLayout))]
    [Route("/RequestForQoutation/{POId:int}")]
    [Route("/RequestForQoutation/New")]
    [Authorize]
    public class QoutationDetails : ComponentBase
    {
        /// <summary>
        /// The /New route has no id segment, so this stays at its default of 0.
        /// </summary>
        [Parameter] public int POId { get; set; } = new();

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<PurchaseOrdersDetailsBatch>(0);
            builder.AddAttribute(1, "DocumentTypeId", (byte)1);
            builder.AddAttribute(2, "POId", POId);
            builder.AddAttribute(3, "BaseRoute", "RequestForQoutation");
            builder.AddAttribute(4, "ScreenCode", "PQR");
            builder.CloseComponent();
        }
    }
}
