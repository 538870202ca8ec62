/*
 * Shows the shared invoice report under the sales route and layout, only for authorized users, by
 * rendering that report component inside this page.
 */
#nullable enable


using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using EldeLin.Blazor.Shared.AccountingPages.Reports;
namespace EldeLin.Blazor.Shared.Sales.Reports
{
    [Authorize]
    [Layout(typeof(SalesLayout))]
    [Route("/sal/InvoiceReport")]
    public class InvoiceReportSales : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            // The report is opened and closed with no attributes in between, so this page passes
            // it no parameters.
            __builder.OpenComponent<InvoiceReport>(0);
            __builder.CloseComponent();
        }
    }
}
