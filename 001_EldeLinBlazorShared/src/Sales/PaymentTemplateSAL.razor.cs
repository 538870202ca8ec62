/*
 * Customer payment templates page in the sales layout. It shows PaymentTemplatesComp with
 * IsSupplier false and caller 4, followed by a ScreenExplantionComp with fixed ids.
 */
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Pages;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.Sales
{
    [Authorize]
    [Layout(typeof(SalesLayout))]
    [Route("/PaymentTemplateCustomers/4")]
    public class PaymentTemplateCSAL : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<PaymentTemplatesComp>(0);
            // false selects the customer side, matching the Customers route; the route's trailing
            // 4 matches the CallerId below.
            builder.AddAttribute(1, "IsSupplier", false);
            builder.AddAttribute(2, "CallerId", 4);
            builder.CloseComponent();

            builder.OpenComponent<ScreenExplantionComp>(3);
            builder.AddAttribute(4, "Screenid", 13);
            builder.AddAttribute(5, "Customid", (int?)133);
            builder.AddAttribute(6, "CallerId", 7);
            builder.CloseComponent();
        }
    }
}
