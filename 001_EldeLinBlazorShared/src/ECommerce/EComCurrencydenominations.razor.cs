/*
 * Renders the /ECom/CurrencyDenominations page for authorized users inside ECommerceLayout: a
 * ScreenExplantionComp with fixed id arguments, then the shared CurrencyDenominations component
 * with Module set to "ECOM".
 */
using EldeLin.Blazor.Shared.Components;

using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;

namespace EldeLin.Blazor.Shared.ECommerce;

[Authorize]
[Route("/ECom/CurrencyDenominations")]
[Layout(typeof(ECommerceLayout))]

public class EComCurrencydenominations : ComponentBase
{


    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        // The integer arguments are render-tree sequence numbers, which Blazor's diffing expects
        // to stay fixed and increasing within this method.
        __builder.OpenComponent<ScreenExplantionComp>(0);
        __builder.AddAttribute(1, "Screenid", 307);
        __builder.AddAttribute(2, "Customid", (int?)357);
        __builder.AddAttribute(3, "CallerId", 8);
        __builder.CloseComponent();
        __builder.AddMarkupContent(4, "\n");
        __builder.OpenComponent<EldeLin.Blazor.Shared.PointofSales.Components.CurrencyDenominations>(5);
        __builder.AddAttribute(6, "Module", "ECOM");
        __builder.CloseComponent();
    }}
