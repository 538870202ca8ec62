/*
 * Serves authorized users at /PUR/InvoicingProfitReport inside the purchase layout, rendering only
 * the shared invoicing profit report component with no parameters.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;

using EldeLin.Blazor.Shared.Inventory_Pages.Reports.ReportComponets;


namespace EldeLin.Blazor.Shared.Purchase.Reports;

[Route("/PUR/InvoicingProfitReport")]
[Authorize]
[Layout(typeof(PurchaseLayout))]
public class InvoicingProfitReport : ComponentBase
{
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        // The full namespace is required because this page class has the same simple name as the
        // component.
        __builder.OpenComponent<EldeLin.Blazor.Shared.Inventory_Pages.Reports.ReportComponets.InvoicingProfitReport>(0);
        __builder.CloseComponent();
    }
}
