/*
 * Pricing-entry page in the sales layout that renders DocumentsListPricingEntry for document type
 * 20, followed by a ScreenExplantionComp with fixed ids. It has no parameters or state, so every
 * render is identical.
 */
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.Sales;

[Authorize]
[Layout(typeof(SalesLayout))]
[Route("/SAL/PricingEntry")]
public class PricingEntry : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<DocumentsListPricingEntry>(0);
        builder.AddAttribute(1, "CallerId", 1);
        // The cast makes the boxed attribute a byte rather than an int; Blazor does not convert
        // numeric types when it assigns parameters.
        builder.AddAttribute(2, "DocumentTypeId", (byte)20);
        builder.AddAttribute(3, "ScreenCode", "FVSNR");
        builder.AddAttribute(4, "BaseRoute", "SAL/PricingEntry");
        builder.CloseComponent();

        builder.OpenComponent<ScreenExplantionComp>(5);
        builder.AddAttribute(6, "Screenid", 205);
        builder.AddAttribute(7, "Customid", (int?)122);
        builder.AddAttribute(8, "CallerId", 7);
        builder.CloseComponent();
    }
}
