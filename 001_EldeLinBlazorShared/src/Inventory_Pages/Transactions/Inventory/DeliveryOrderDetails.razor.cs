using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Transaction;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Inventory;

/// <summary>
/// Serves an existing delivery order at /DeliveryOrders/{POId} and a new one at
/// /DeliveryOrders/New. It renders PurchaseOrdersDetailsBatch with the delivery-order document
/// type, followed by an explanation panel. The route decides POId, which is passed to the child and
/// also picks which explanation entry is shown.
/// </summary>
[Authorize]
[Route("/DeliveryOrders/{POId:int}")]
[Route("/DeliveryOrders/New")]
[Layout(typeof(InventoryLayout))]
public class DeliveryOrderDetails:ComponentBase
{
    /// <summary>
    /// Filled from the {POId:int} segment; the New route supplies no value, so it stays at the
    /// default 0.
    /// </summary>
    [Parameter] public int POId { get; set; }
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder) {
        __builder.OpenComponent<PurchaseOrdersDetailsBatch>(0);
        __builder.AddAttribute(1, "DocumentTypeId", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<byte>((byte)EnumDocumentTypes.DeliveryOrders));
        __builder.AddAttribute(2, "POId", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(POId));
        __builder.AddAttribute(3, "BaseRoute", "DeliveryOrders");
        __builder.AddAttribute(4, "ScreenCode", "IDO");
        __builder.CloseComponent();
        // A zero id comes from the New route and selects the DMR_ID explanation. Any other id, for
        // example 42, takes the else branch and selects IdoD.
        if (POId == 0)
        {
            __builder.OpenComponent<ScreenExplantionComp>(5);
            __builder.AddAttribute(6, "Screenid", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>((int)ScreensMdl.IssueDeliveryOrders));
            __builder.AddAttribute(7, "Customid", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int?>((int?)ExplanationCustomId.DMR_ID));
            __builder.CloseComponent();
        }
        else
        {
            // Each branch has its own sequence numbers, so the diff replaces the panel when POId
            // switches between zero and an id.
            __builder.OpenComponent<ScreenExplantionComp>(8);
            __builder.AddAttribute(9, "Screenid", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>((int)ScreensMdl.IssueDeliveryOrders));
            __builder.AddAttribute(10, "Customid", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int?>((int?)ExplanationCustomId.IdoD));
            __builder.CloseComponent();
        }
    }
}
