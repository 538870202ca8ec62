/*
 * Exposes the goods-received-note detail screen under the accounting area, with one route for an
 * existing record and one for a new one. It renders the shared detail component with fixed
 * document type, caller, screen and module values and a base route for its links, then a screen
 * explanation panel.
 */
using EldeLin.Blazor.Shared.AccountingPages;
using EldeLin.Blazor.Shared.Components;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using EldeLin.Application.Shared;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases;


[Route("/Acc/Grns/{POId:int}")]
[Route("/Acc/Grns/New")]
[Layout(typeof(AccountsLayout))]
[Authorize]
public class GrnDetailsForAcc : ComponentBase
{
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<GrnDetailsComponent>(0);
        __builder.AddAttribute(1, "DocumentTypeId", (byte)3);
        __builder.AddAttribute(2, "POId", POId);
        __builder.AddAttribute(3, "CallerId", 2);
        __builder.AddAttribute(4, "ScreenCode", "PGRN");
        __builder.AddAttribute(5, "BaseRoute", "Acc/Grns");
        __builder.AddAttribute(6, "ModuleCode", "ACC");
        __builder.AddAttribute(7, "RetrieveReferenceNumber", RetrieveReferenceNumber);
        __builder.CloseComponent();
        __builder.AddMarkupContent(8, "\n");
        __builder.OpenComponent<ScreenExplantionComp>(9);
        __builder.AddAttribute(10, "Screenid", 231);
        __builder.AddAttribute(11, "Customid", (int?)87);
        __builder.AddAttribute(12, "CallerId", 1);
        __builder.CloseComponent();


    }

    /// <summary>
    /// Filled from the numeric route segment; the New route has no segment, so it stays at its
    /// default of 0.
    /// </summary>
    [Parameter] public int POId { get; set; }

    /// <summary>
    /// Read from the query string key RetrieveReferenceNumber and passed straight to the detail
    /// component; it is null when the key is absent.
    /// </summary>
    [SupplyParameterFromQuery][Parameter] public string? RetrieveReferenceNumber { get; set; }
}
