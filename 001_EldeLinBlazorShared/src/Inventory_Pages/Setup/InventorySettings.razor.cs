/*
 * Renders the inventory settings page at /InventorySettings inside InventoryLayout. The page is a
 * Syncfusion breadcrumb given no attributes, followed by a fixed loading animation built from
 * constant SVG markup. It holds no state and defines no handlers, so every render produces the
 * same output.
 */
#pragma warning disable CA1050 // Declare types in namespaces
#nullable enable
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Blazored.Toast.Services;
using EldeLin.Blazor.Shared.Components;
using Syncfusion.Blazor.Navigations;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Setup;

[Layout(typeof(InventoryLayout))]
[Route("/InventorySettings")]
public class InventorySettings : ComponentBase
{
    [Inject] NavigationManager? NavigationManager { get; set; }

    /// <summary>
    /// Constant SVG markup holding two red-to-blue gradients, a ring of radius 82 with stroke width
    /// 14 centred at 100,100, and a vertical line from y 18 to y 182. The ring is rotated by -90
    /// degrees, so its dash pattern starts at the top. Any motion depends on styles for the
    /// pl__ring and pl__ball classes, because the markup itself declares no animation.
    /// </summary>
    private const string LoaderMarkup =
        "<div class=\"items\">" +
        "<svg class=\"pl\" viewBox=\"0 0 200 200\" xmlns=\"http://www.w3.org/2000/svg\">" +
        "<defs>" +
        "<linearGradient id=\"pl-grad1\" x1=\"1\" y1=\"0.5\" x2=\"0\" y2=\"0.5\">" +
        "<stop offset=\"0%\" stop-color=\"#1D2671\"></stop>\n" +
        "<stop offset=\"100%\" stop-color=\"#f80759\"></stop></linearGradient>\n" +
        "<linearGradient id=\"pl-grad2\" x1=\"0\" y1=\"0\" x2=\"0\" y2=\"1\">" +
        "<stop offset=\"0%\" stop-color=\"#1D2671\"></stop>\n" +
        "<stop offset=\"100%\" stop-color=\"#f80759\"></stop></linearGradient></defs>\n" +
        "<circle class=\"pl__ring\" cx=\"100\" cy=\"100\" r=\"82\" fill=\"none\" stroke=\"url(#pl-grad1)\" stroke-width=\"14\" stroke-dasharray=\"0 257 1 257\" stroke-dashoffset=\"0.01\" stroke-linecap=\"round\" transform=\"rotate(-90,100,100)\"></circle>\n" +
        "<line class=\"pl__ball\" stroke=\"url(#pl-grad2)\" x1=\"100\" y1=\"18\" x2=\"100.01\" y2=\"182\" stroke-width=\"14\" stroke-dasharray=\"1 165\" stroke-linecap=\"round\"></line></svg>\n\n" +
        "<p></p></div>";

    /// <summary>
    /// AddMarkupContent inserts its string as raw HTML rather than escaped text, which is why the
    /// SVG renders as elements.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<SfBreadcrumb>(0);
        builder.CloseComponent();
        builder.AddMarkupContent(1, "\n\n");
        builder.AddMarkupContent(2, LoaderMarkup);
    }
}
