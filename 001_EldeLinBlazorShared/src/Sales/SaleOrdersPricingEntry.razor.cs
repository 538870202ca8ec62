/*
 * Routes a sales pricing entry URL to a pricing entry component with document type 20 and sales
 * module settings. Below it comes an explanation panel picked by whether the entry is new or
 * existing.
 */
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases;
using EldeLin.Blazor.Shared.Components;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.Sales;
[Authorize]
[Route("/SAL/PricingEntry/{POId:int}")]
[Route("/SAL/PricingEntry/New")]
[Microsoft.AspNetCore.Components.Layout(typeof(SalesLayout))]
public class SalePricineEntryDetails : ComponentBase
{
    /// <summary>
    /// Comes from the {POId:int} segment; the /New route leaves it at 0. No query parameters are
    /// read on this page.
    /// </summary>
    [Parameter] public int POId { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        byte documentTypeId = 20;

        builder.OpenComponent<PricingEntryV3>(0);
        builder.AddAttribute(1, "DocumentTypeId", documentTypeId);
        builder.AddAttribute(2, "POId", POId);
        builder.AddAttribute(3, "ScreenCode", "FVSNR");
        builder.AddAttribute(4, "BaseRoute", "SAL/PricingEntry");
        builder.AddAttribute(5, "ModuleCode", "SAL");
        builder.CloseComponent();

        // POId 0 renders the panel with custom id 123 and any other id renders 124, each in its
        // own sequence range so Blazor swaps the panel when POId changes.
        if (POId == 0)
        {
            builder.OpenComponent<ScreenExplantionComp>(6);
            builder.AddAttribute(7, "Screenid", 205);
            builder.AddAttribute(8, "Customid", 123);
            builder.AddAttribute(9, "CallerId", 7);
            builder.CloseComponent();
        }
        else
        {
            builder.OpenComponent<ScreenExplantionComp>(10);
            builder.AddAttribute(11, "Screenid", 205);
            builder.AddAttribute(12, "Customid", 124);
            builder.AddAttribute(13, "CallerId", 7);
            builder.CloseComponent();
        }
    }
}
