/*
 * Routes a sales quotation URL to the shared batch order detail component with document type 21
 * and the quotation base route and screen code. Below it comes an explanation panel chosen by
 * whether the quotation is new or existing.
 */
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases;
using EldeLin.Blazor.Shared.Components;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.Sales;
[Authorize]
[Route("/SAL/SaleQoutation/{POId:int}")]
[Route("/SAL/SaleQoutation/New")]
[Microsoft.AspNetCore.Components.Layout(typeof(SalesLayout))]
public class SaleQoutationDetails : ComponentBase
{
    /// <summary>
    /// From the {POId:int} segment; on /New it stays 0.
    /// </summary>
    [Parameter] public int POId { get; set; }
    /// <summary>
    /// Read from the query string; false when the parameter is absent.
    /// </summary>
    [SupplyParameterFromQuery]
    [Parameter] public bool ServicesOnly { get; set; } = false;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        byte documentTypeId = 21;

        // Unlike the sales order detail page, no reference number is passed here.
        builder.OpenComponent<PurchaseOrdersDetailsBatch>(0);
        builder.AddAttribute(1, "ServicesOnly", ServicesOnly);
        builder.AddAttribute(2, "DocumentTypeId", documentTypeId);
        builder.AddAttribute(3, "POId", POId);
        builder.AddAttribute(4, "BaseRoute", "SAL/SaleQoutation");
        builder.AddAttribute(5, "ScreenCode", "SQOT");
        builder.AddAttribute(6, "ModuleCode", "SAL");
        builder.CloseComponent();

        // POId 0 selects the new-quotation panel; any other value selects the existing-quotation
        // panel, each under its own sequence numbers.
        if (POId == 0)
        {
            builder.OpenComponent<ScreenExplantionComp>(7);
            builder.AddAttribute(8, "Screenid", 21);
            builder.AddAttribute(9, "Customid", 165);
            builder.AddAttribute(10, "CallerId", 7);
            builder.CloseComponent();
        }
        else
        {
            builder.OpenComponent<ScreenExplantionComp>(11);
            builder.AddAttribute(12, "Screenid", 21);
            builder.AddAttribute(13, "Customid", 167);
            builder.AddAttribute(14, "CallerId", 7);
            builder.CloseComponent();
        }
    }
}
