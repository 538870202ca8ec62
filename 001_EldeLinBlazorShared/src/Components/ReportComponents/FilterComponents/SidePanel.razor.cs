/*
 * Wraps its child content in a bordered, rounded side column. Its Bootstrap grid classes make it
 * full width on small screens and two columns wide from md up, and its order changes from 1 to 2
 * at md. Two style blocks are written into the markup after it; the second adds vertical margin
 * only at widths up to 768px.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.Components.ReportComponents.FilterComponents;

public class SidePanel:ComponentBase
{
    private const string PanelStyle =
        "<style>\n" +
        "    .side-bar {\n" +
        "        background-color: white;\n" +
        "        box-shadow: 0px 3px 6px #00000029;\n" +
        "        border-radius: 1rem;\n" +
        "        border: 1px solid #BCE0FD;\n" +
        "        padding: 1rem;\n" +
        "        display: flex;\n" +
        "        flex-direction: column;\n" +
        "        gap: 1rem;\n" +
        "        height: 100%;\n" +
        "    }\n" +
        "</style>\n\n";

    private const string SmallScreenStyle =
        "<style media=\"only screen and (max-width: 768px)\">\n" +
        "    .side-bar {\n" +
        "        margin: 10px 0;\n" +
        "    }\n" +
        "</style>";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "col-12 col-md-2 order-1 order-md-2 side-bar");
        builder.AddContent(2, ChildContent);
        builder.CloseElement();
        // The style blocks are emitted on every render, so each SidePanel instance adds its own
        // copies of the .side-bar rules to the page.
        builder.AddMarkupContent(4, PanelStyle);
        builder.AddMarkupContent(5, SmallScreenStyle);
    }

    [Parameter] public RenderFragment ChildContent { get; set; }
}
