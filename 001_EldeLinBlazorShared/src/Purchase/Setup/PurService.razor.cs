/*
 * Serves /pur/Services to authorized users inside the purchase layout, rendering only the shared
 * ServiceDetails component.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using EldeLin.Blazor.Shared.AccountingPages.ServicePages;

namespace EldeLin.Blazor.Shared.Purchase.Setup
{
    [Authorize]
    [Layout(typeof(PurchaseLayout))]
    [Route("/pur/Services")]
    public class PurService : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Sequence 0 suffices as this is the only frame emitted; no parameters are set.
            builder.OpenComponent<ServiceDetails>(0);
            builder.CloseComponent();
        }
    }
}
