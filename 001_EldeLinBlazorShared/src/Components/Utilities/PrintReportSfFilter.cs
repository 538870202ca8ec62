/*
 * Wraps PrintReport, passing its own parameters through unchanged. It also adds a SetGridFilter
 * callback that builds a filter string from the grid that GetGrid returns.
 */
using Syncfusion.Blazor.Grids;
using EldeLin.Blazor.Shared.Extensions;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.Components.Utilities;

public class PrintReportSfFilter<TValue>: ComponentBase
{
    [Parameter] public string URL { get; set; } = string.Empty;
    [Parameter] public object ObjectPatameter { get; set; } = new object();
    [Parameter] public EventCallback OnOpenPrintDialog { get; set; }
    [Parameter] public Func<SfGrid<TValue>>? GetGrid { get; set; }
    [Parameter] public bool IsDisabled { get; set; }
    [Parameter] public byte ReportId { get; set; }
    [Parameter] public string Parameter { get; set; } = string.Empty;
    [Parameter] public string Base64 { get; set; } = string.Empty;

    /// <summary>
    /// Gives an empty string when GetGrid is null or the extension returns null.
    /// </summary>
    private string SetGridFilter()
        => GetGrid?.GetFilterString() ?? string.Empty;

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<PrintReport>(0);
        __builder.AddAttribute(1, "URL", URL);
        __builder.AddAttribute(2, "ObjectPatameter", ObjectPatameter);
        __builder.AddAttribute(3, "IsDisabled", IsDisabled);
        // Wraps the parent's callback in a new callback bound to this component as receiver.
        __builder.AddAttribute(4, "OnOpenPrintDialog", EventCallback.Factory.Create(this, OnOpenPrintDialog));
        __builder.AddAttribute(5, "Parameter", Parameter);
        __builder.AddAttribute(6, "Base64", Base64);
        __builder.AddAttribute(7, "ReportId", ReportId);
        // Passed as a delegate, so the filter string is read when PrintReport calls it, not when
        // this component renders.
        __builder.AddAttribute(8, "SetGridFilter", new Func<string>(SetGridFilter));
        __builder.CloseComponent();
    }
}
