/*
 * Routes authorized users at /PUR/ProductMovementReport to the shared product movement report
 * under screen code PMRPUR, forwarding the SKU, LocationId, DateFrom and DateTo query values, and
 * renders nothing else.
 */
using Microsoft.AspNetCore.Authorization;

using Microsoft.AspNetCore.Components;

namespace EldeLin.Blazor.Shared.Purchase.Reports;

[Authorize]
[Route("/PUR/ProductMovementReport")]
[Layout(typeof(PurchaseLayout))]
public class ProductMovementReport : ComponentBase
{
    [SupplyParameterFromQuery]
    [Parameter]

    public         string SKU { get; set; }
    [SupplyParameterFromQuery]
    [Parameter]

    public         string LocationId { get; set; }
    /// <summary>
    /// Dates stay raw query strings with no parsing or validation here, so the report receives
    /// whatever text the URL holds, or null when a key is absent.
    /// </summary>
    [SupplyParameterFromQuery]
    [Parameter]

    public         string DateFrom { get; set; }
    [SupplyParameterFromQuery]
    [Parameter]

    public         string DateTo { get; set; }
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<EldeLin.Blazor.Shared.Inventory_Pages.Reports.ReportComponets.ProductMovementReport>(0);
        __builder.AddAttribute(1, "ScreenCode", "PMRPUR");
        __builder.AddAttribute(2, "SKU", SKU);
        __builder.AddAttribute(3, "LocationId", LocationId);
        __builder.AddAttribute(4, "DateFrom", DateFrom);
        __builder.AddAttribute(5, "DateTo", DateTo);
        __builder.CloseComponent();
    }
}
