/*
 * A routable accounting page, gated by authorization and drawn inside AccountsLayout, that shows
 * the shared CurrencyDenominations component with Module set to "ACC". Below it, a
 * ScreenExplantionComp is rendered with fixed screen and custom ids.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.PointofSales.Components;

namespace EldeLin.Blazor.Shared.AccountingPages.Point_of_sale
{
    [Authorize]
    [Layout(typeof(AccountsLayout))]
    [Route("/Acc/CurrencyDenominations")]
    public class AccCurrencydenominations : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<CurrencyDenominations>(0);
            builder.AddAttribute(1, "Module", "ACC");
            builder.CloseComponent();

            // Sequence numbers are fixed literals that rise through the method, so the renderer
            // can match each of the two components by position when it diffs.
            builder.OpenComponent<ScreenExplantionComp>(2);
            builder.AddAttribute(3, "Screenid", 307);
            builder.AddAttribute(4, "Customid", (int?)113);
            builder.AddAttribute(5, "CallerId", 1);
            builder.CloseComponent();
        }
    }
}
