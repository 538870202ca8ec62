/*
 * Serves /PaymentTemplate/2 to authorized users by rendering PaymentTemplatesComp inside the
 * inventory layout, with IsSupplier true and CallerId 2.
 */
using EldeLin.Blazor.Shared.Pages;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.Inventory_Pages;

[Authorize]
[Layout(typeof(InventoryLayout))]
[Route("/PaymentTemplate/2")]
public class PaymentTemplateSINV : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<PaymentTemplatesComp>(0);
        // The parameter names are plain strings, so renaming a parameter on PaymentTemplatesComp
        // only fails when the page renders.
        __builder.AddAttribute(1, "IsSupplier", true);
        __builder.AddAttribute(2, "CallerId", 2);
        __builder.CloseComponent();
    }
}
