/*
 * Serves the shared ServiceDetails component at /Sal/Services inside the sales layout, and
 * requires an authorized user before the page renders.
 */
using EldeLin.Blazor.Shared.AccountingPages.ServicePages;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.Sales.SalesSetup
{
    [Authorize]
    [Route("/Sal/Services")]
    [Layout(typeof(SalesLayout))]
    public class SalesService : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Nothing is added between opening and closing, so ServiceDetails gets no parameters.
            builder.OpenComponent<ServiceDetails>(0);
            builder.CloseComponent();
        }
    }
}
