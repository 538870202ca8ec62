/*
 * Routable page at /ExpensesReport, drawn inside AccountsLayout, that renders an empty host div.
 * Once that div is in the DOM, the page asks the BoldReports JavaScript viewer to draw the report
 * named by reportPathInput into it.
 */
#pragma warning disable 1591

namespace EldeLin.Blazor.Shared.Pages.Reports
{
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Routing;
    using Microsoft.AspNetCore.Components.Web;
    using Microsoft.JSInterop;
    using Syncfusion.Blazor;
    using Syncfusion.Blazor.Buttons;
    using Syncfusion.Blazor.Cards;
    using Syncfusion.Blazor.Charts;
    using Syncfusion.Blazor.Data;
    using Syncfusion.Blazor.DropDowns;
    using Syncfusion.Blazor.Grids;
    using Syncfusion.Blazor.Inputs;
    using Syncfusion.Blazor.Navigations;
    using Syncfusion.Blazor.Notifications;
    using Microsoft.AspNetCore.SignalR.Client;
    using EldeLin.Blazor.Shared.Services;
    using EldeLin.Blazor.Shared.AccountingPages;

    [Microsoft.AspNetCore.Components.LayoutAttribute(typeof(AccountsLayout))]
    [Microsoft.AspNetCore.Components.RouteAttribute("/ExpensesReport")]
    public class ExpensesReport : Microsoft.AspNetCore.Components.ComponentBase
    {
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            // The id "reportViewerControl" must match the element id that RenderReport passes to
            // the JavaScript call.
            __builder.AddMarkupContent(0, "<div class=\"ej-content\"><div id=\"reportViewerControl\" style=\"width: 100%;height: 90%\"></div></div>");
        }

        [Inject]
        private IJSRuntime JSRuntime { get; set; }

        private string reportPathInput = "Report1";

        public async void RenderReport()
        {
            await JSRuntime.InvokeVoidAsync("BoldReports.RenderViewer", reportPathInput, "reportViewerControl");
        }

        protected override void OnAfterRender(bool firstRender)
        {
            // Only the first render starts the viewer: the host div exists only after rendering,
            // and later renders would otherwise re-run the JavaScript call each time.
            if (firstRender)
            {
                // RenderReport is async void, so OnAfterRender returns without waiting for the
                // JavaScript call to finish.
                RenderReport();
            }
        }
    }
}
#pragma warning restore 1591
