/*
 * Places the shared ServiceTypeSetup component at /sal/Servicetypes inside the sales layout and
 * renders it without parameters.
 */
using EldeLin.Blazor.Shared.AccountingPages.ServicePages;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.Sales.SalesSetup
{
    [Route("/sal/Servicetypes")]

    [Layout(typeof(SalesLayout))]
    public class SaleServiceTypes : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Sequence number 0 is a constant because this is the only frame the builder emits.
            builder.OpenComponent<ServiceTypeSetup>(0);
            builder.CloseComponent();
        }
    }
}
