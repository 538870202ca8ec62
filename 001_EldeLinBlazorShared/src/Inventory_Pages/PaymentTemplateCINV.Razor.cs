/*
 * Serves /PaymentTemplateCustomers/2 to authorized users by rendering PaymentTemplatesComp inside
 * the inventory layout, with IsSupplier false and CallerId 2.
 */
using EldeLin.Blazor.Shared.Pages;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.Inventory_Pages;

[Authorize]
[Layout(typeof(InventoryLayout))]
[Route("/PaymentTemplateCustomers/2")]
public class PaymentTemplateCINV : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<PaymentTemplatesComp>(0);
        // This flag and the route are the only differences from PaymentTemplateSINV, which passes
        // true.
        __builder.AddAttribute(1, "IsSupplier", false);
        __builder.AddAttribute(2, "CallerId", 2);
        __builder.CloseComponent();
    }
}
