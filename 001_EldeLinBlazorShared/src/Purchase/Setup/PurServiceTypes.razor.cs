/*
 * Serves /pur/Servicetypes to authorized users inside the purchase layout, rendering only the
 * shared ServiceTypeSetup component.
 */
using EldeLin.Blazor.Shared.AccountingPages.ServicePages;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.Purchase.Setup
{
    [Authorize]
    [Layout(typeof(PurchaseLayout))]
    [Route("/pur/Servicetypes")]
    public class PurServiceTypes : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // OpenComponent and CloseComponent must pair; with nothing between them,
            // ServiceTypeSetup receives no parameters.
            builder.OpenComponent<ServiceTypeSetup>(0);
            builder.CloseComponent();
        }
    }
}
