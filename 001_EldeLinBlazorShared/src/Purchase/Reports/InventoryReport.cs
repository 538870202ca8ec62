/*
 * Maps /PUR/InventoryReport, for authorized users in PurchaseLayout, onto the shared inventory
 * report with Path PUR/, followed by ScreenExplantionComp carrying this page's fixed ids.
 */
using Microsoft.AspNetCore.Authorization;

using Microsoft.AspNetCore.Components;

namespace EldeLin.Blazor.Shared.Purchase.Reports;

[Authorize]
[Route("/PUR/InventoryReport")]
[Layout(typeof(PurchaseLayout))]
public class InventoryReport : ComponentBase
{
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        // Fully qualified because this page class has the same name as the component it wraps; a
        // bare InventoryReport here would refer to this class.
        __builder.OpenComponent<EldeLin.Blazor.Shared.Inventory_Pages.Reports.ReportComponets.InventoryReport>(0);
        __builder.AddAttribute(1, "Path", "PUR/");
        __builder.CloseComponent();
        __builder.AddMarkupContent(2, "\n");
        __builder.OpenComponent<EldeLin.Blazor.Shared.Components.ScreenExplantionComp>(3);
        __builder.AddAttribute(4, "Screenid", 207);
        __builder.AddAttribute(5, "Customid", (int?)242);
        __builder.AddAttribute(6, "CallerId", 3);
        __builder.CloseComponent();
    }
}
