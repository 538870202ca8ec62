/*
 * Lists sales return documents by rendering the inventory stock header list with document type 30,
 * the sales return base route and screen code. A fixed screen explanation panel follows it.
 */
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Inventory;
using EldeLin.Blazor.Shared.Components;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.Sales;
[Authorize]
[Route("/SAL/SReturns")]
[Microsoft.AspNetCore.Components.Layout(typeof(SalesLayout))]
public class SaleReturn : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Document type 30 tells the shared stock header list which documents to show on this
        // page.
        byte documentTypeId = 30;

        // The shared list component gets its document type, caller id, base route and screen code
        // only through these attributes.
        builder.OpenComponent<InvStockHeaders>(0);
        builder.AddAttribute(1, "DocumentTypeId", documentTypeId);
        builder.AddAttribute(2, "CallerId", 2);
        builder.AddAttribute(3, "BaseRoute", "SAL/SReturns");
        builder.AddAttribute(4, "ScreenCode", "SRTN");
        builder.CloseComponent();
        builder.AddMarkupContent(5, "\n");
        // The panel takes no input from the list, so it renders the same whatever the list shows.
        builder.OpenComponent<ScreenExplantionComp>(6);
        builder.AddAttribute(7, "Screenid", 25);
        builder.AddAttribute(8, "Customid", 125);
        builder.AddAttribute(9, "CallerId", 7);
        builder.CloseComponent();
    }
}
