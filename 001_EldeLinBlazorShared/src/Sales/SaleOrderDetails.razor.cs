/*
 * Routes a sales order detail URL to a shared batch order detail component with document type 25
 * and sales module settings. Under it, the page renders a screen explanation panel whose custom id
 * depends on whether an existing order or a new one is shown.
 */
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases;
using EldeLin.Blazor.Shared.Components;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.Sales;

[Authorize]
[Route("/SAL/SalesOrders/{POId:int}")]
[Route("/SAL/SalesOrders/New")]
[Microsoft.AspNetCore.Components.Layout(typeof(SalesLayout))]
public class SaleOrderDetails : ComponentBase
{
    /// <summary>
    /// Bound from the {POId:int} segment, so non-integer segments don't match; on the /New route it
    /// keeps its default of 0.
    /// </summary>
    [Parameter] public int POId { get; set; }
    /// <summary>
    /// Filled from the query string, e.g. ?RetrieveReferenceNumber=X; null when absent, and handed
    /// to the detail component unchanged.
    /// </summary>
    [SupplyParameterFromQuery]
    [Parameter] public string? RetrieveReferenceNumber { get; set; }
    /// <summary>
    /// Query value; false when absent.
    /// </summary>
    [SupplyParameterFromQuery]
    [Parameter] public bool ServicesOnly { get; set; } = false;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        byte documentTypeId = 25;

        builder.OpenComponent<PurchaseOrdersDetailsBatch>(0);
        builder.AddAttribute(1, "ServicesOnly", ServicesOnly);
        builder.AddAttribute(2, "DocumentTypeId", documentTypeId);
        builder.AddAttribute(3, "POId", POId);
        builder.AddAttribute(4, "BaseRoute", "SAL/SalesOrders");
        builder.AddAttribute(5, "ScreenCode", "SORD");
        builder.AddAttribute(6, "ModuleCode", "SAL");
        builder.AddAttribute(7, "RetrieveReferenceNumber", RetrieveReferenceNumber);
        builder.CloseComponent();

        // A POId of 0 means a new order, whether it comes from /New or from /SAL/SalesOrders/0.
        // The two branches use different sequence numbers, so switching between them replaces the
        // panel instead of updating it.
        if (POId == 0)
        {
            builder.OpenComponent<ScreenExplantionComp>(8);
            builder.AddAttribute(9, "Screenid", 21);
            builder.AddAttribute(10, "Customid", 168);
            builder.AddAttribute(11, "CallerId", 7);
            builder.CloseComponent();
        }
        else
        {
            builder.OpenComponent<ScreenExplantionComp>(12);
            builder.AddAttribute(13, "Screenid", 21);
            builder.AddAttribute(14, "Customid", 169);
            builder.AddAttribute(15, "CallerId", 7);
            builder.CloseComponent();
        }
    }
}
