/*
 * Shows the client payment templates by reusing PaymentTemplatesComp with IsSupplier set to false
 * and CallerId 1, then adds the screen explanation component below it.
 */
using EldeLin.Blazor.Shared.Pages;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;

namespace EldeLin.Blazor.Shared.AccountingPages.Customers
{
    [Layout(typeof(AccountsLayout))]
    [Authorize]
    [Route("/PaymentTemplateCustomers/1")]
    public class PaymentTemplateCustomers : ComponentBase
    {
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<EldeLin.Blazor.Shared.Pages.PaymentTemplatesComp>(0);
            __builder.AddAttribute(1, "IsSupplier", false);
            __builder.AddAttribute(2, "CallerId", 1);
            __builder.CloseComponent();
            __builder.AddMarkupContent(3, "\n\t");
            __builder.OpenComponent<EldeLin.Blazor.Shared.Components.ScreenExplantionComp>(4);
            __builder.AddAttribute(5, "Screenid", 13);
            __builder.AddAttribute(6, "Customid", 133);
            __builder.AddAttribute(7, "CallerId", 1);
            __builder.CloseComponent();
        }
    }
}
