/*
 * Routable POS page at /Pos/CurrencyDenominations, rendered inside PointofSalesLayout. It shows
 * CurrencyDenominations with Module set to "POS", followed by a ScreenExplantionComp.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.PointofSales.Components;

namespace EldeLin.Blazor.Shared.PointofSales;

[Authorize, Layout(typeof(PointofSalesLayout)), Route("/Pos/CurrencyDenominations")]
public class PosCurrencydenominations : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<CurrencyDenominations>(0);
        builder.AddAttribute(1, "Module", "POS");
        builder.CloseComponent();
        builder.AddMarkupContent(2, "\n ");

        int? customId = 325;
        // The three ids are literals fixed for this page; each POS page shown passes its own
        // Screenid and Customid with the same CallerId.
        builder.OpenComponent<ScreenExplantionComp>(3);
        builder.AddAttribute(4, "Screenid", 307);
        builder.AddAttribute(5, "Customid", customId);
        builder.AddAttribute(6, "CallerId", 5);
        builder.CloseComponent();
    }
}
