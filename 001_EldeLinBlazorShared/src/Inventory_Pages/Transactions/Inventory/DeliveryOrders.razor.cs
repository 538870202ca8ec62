/*
 * Serves the /DeliveryOrders list, rendering DocHeaders for delivery-order documents and then the
 * IssueDeliveryOrders explanation panel.
 */
using EldeLin.Blazor.Shared.Components;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Transaction;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Inventory;

[Authorize]
[Route("/DeliveryOrders")]
[Layout(typeof(InventoryLayout))]
public class DeliveryOrders:ComponentBase
{
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder) {
        // No CallerId is passed, so DocHeaders falls back to its Store default. BaseRoute
        // "DeliveryOrders" and ScreenCode "IDO" are the same values DeliveryOrderDetails hands on,
        // so the list and detail pages share one route stem and screen code.
        __builder.OpenComponent<DocHeaders>(0);
        __builder.AddAttribute(1, "DocumentTypeId", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<byte>((byte)EnumDocumentTypes.DeliveryOrders));
        __builder.AddAttribute(2, "BaseRoute", "DeliveryOrders");
        __builder.AddAttribute(3, "ScreenCode", "IDO");
        __builder.CloseComponent();
        __builder.AddMarkupContent(4, "\n  ");
        __builder.OpenComponent<ScreenExplantionComp>(5);
        __builder.AddAttribute(6, "Screenid", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>((int)ScreensMdl.IssueDeliveryOrders));
        __builder.AddAttribute(7, "Customid", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int?>((int?)ExplanationCustomId.IdoM));
        __builder.CloseComponent();
    }
}
