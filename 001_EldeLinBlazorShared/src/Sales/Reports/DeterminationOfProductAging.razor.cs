/*
 * Sales route for the product aging report: it hosts the shared report component with path "SAL/"
 * and adds a ScreenExplantionComp under it.
 */
using System;
using System.Net.Http;
using System.Net.Http.Json;

using EldeLin.Blazor.Shared.Inventory_Pages.Reports.ReportComponets;

using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;


namespace EldeLin.Blazor.Shared.Sales.Reports
{
    [Authorize]
    [Layout(typeof(SalesLayout))]
    [Route("/SAL/DeterminationOfProductAging")]
    public class DeterminationOfProductAging : ComponentBase
    {
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            // Fully qualified because this page class has the same simple name; unqualified, the
            // name would resolve to this page itself.
            __builder.OpenComponent<EldeLin.Blazor.Shared.Inventory_Pages.Reports.ReportComponets.DeterminationOfProductAging>(0);
            __builder.AddAttribute(1, "Path", "SAL/");
            __builder.CloseComponent();
            __builder.AddMarkupContent(2, "\r\n");
            __builder.OpenComponent<EldeLin.Blazor.Shared.Components.ScreenExplantionComp>(3);
            __builder.AddAttribute(4, "Screenid", 216);
            __builder.AddAttribute(5, "Customid", (Int32?)243);
            __builder.AddAttribute(6, "CallerId", 7);
            __builder.CloseComponent();
        }
    }
}
