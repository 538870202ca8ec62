/*
 * Renders one empty div with the id report-viewer as its entire markup, and receives a JavaScript
 * interop runtime through injection.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;

namespace EldeLin.Blazor.Shared.AccountingPages;

public class ReportView : ComponentBase
{
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.AddMarkupContent(0, "<div id=\"report-viewer\"></div>");
    }

    [Inject] private IJSRuntime JSRuntime { get; set; } = null!;
}
