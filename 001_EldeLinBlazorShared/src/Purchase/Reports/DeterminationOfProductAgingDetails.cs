/*
 * Routes authorized users at /PUR/DeterminationOfProductAgingDetails to the shared aging details
 * report, forwarding the Product and LocationId query values, then adds ScreenExplantionComp with
 * this screen's ids.
 */
using Microsoft.AspNetCore.Authorization;

using Microsoft.AspNetCore.Components;

namespace EldeLin.Blazor.Shared.Purchase.Reports;

[Authorize]
[Route("/PUR/DeterminationOfProductAgingDetails")]
[Layout(typeof(PurchaseLayout))]
public class DeterminationOfProductAgingDetails : ComponentBase
{
    /// <summary>
    /// Filled from the query key Product, matched case-insensitively; when the key is absent it
    /// stays null and null is forwarded to the child.
    /// </summary>
    [SupplyParameterFromQuery]
    [Parameter]

    public         string Product { get; set; }
    /// <summary>
    /// Bound the same way from the LocationId key, kept as a string with no parsing here.
    /// </summary>
    [SupplyParameterFromQuery]
    [Parameter]

    public         string LocationId { get; set; }
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<EldeLin.Blazor.Shared.Inventory_Pages.Reports.ReportComponets.DeterminationOfProductAgingDetails>(0);
        __builder.AddAttribute(1, "Product", Product);
        __builder.AddAttribute(2, "LocationId", LocationId);
        __builder.CloseComponent();
        __builder.AddMarkupContent(3, "\n");
        __builder.OpenComponent<EldeLin.Blazor.Shared.Components.ScreenExplantionComp>(4);
        __builder.AddAttribute(5, "Screenid", 224);
        __builder.AddAttribute(6, "Customid", (int?)244);
        __builder.AddAttribute(7, "CallerId", 3);
        __builder.CloseComponent();
    }
}
