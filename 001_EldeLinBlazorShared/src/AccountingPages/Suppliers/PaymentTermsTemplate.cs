/*
 * Page at /PaymentTemplate/1 that shows PaymentTemplatesComp in supplier mode (IsSupplier true),
 * followed by a ScreenExplantionComp with a fixed Screenid, Customid and CallerId. It takes no
 * parameters, so its own output is fixed.
 */
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Pages;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.AccountingPages.Suppliers
{
    [Authorize]
    [Layout(typeof(AccountsLayout))]
    [Route("/PaymentTemplate/1")]
    public class PaymentTermsTemplate : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<PaymentTemplatesComp>(0);
            builder.AddAttribute(1, "IsSupplier", true);
            builder.CloseComponent();
            builder.OpenComponent<ScreenExplantionComp>(2);
            builder.AddAttribute(3, "Screenid", 13);
            builder.AddAttribute(4, "Customid", (int?)75);
            builder.AddAttribute(5, "CallerId", 1);
            builder.CloseComponent();
        }
    }
}
