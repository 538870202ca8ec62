/*
 * Component drawn inside AccountsLayout that renders a host div and, after its first render,
 * starts the BoldReports designer in it. The designer is pointed at a service URL built from the
 * cascaded ApiAddress.
 */
#pragma warning disable 1591

namespace EldeLin.Blazor.Shared.Pages.Reports
{
    using Microsoft.AspNetCore.Components;
    using EldeLin.Blazor.Shared.AccountingPages;
    using Microsoft.JSInterop;
    using EldeLin.Blazor.Shared.ViewModels;

    [Microsoft.AspNetCore.Components.LayoutAttribute(typeof(AccountsLayout))]
    public class ReportDesigner : Microsoft.AspNetCore.Components.ComponentBase
    {
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.AddMarkupContent(0, "<div class=\"ej-content\"><div id=\"report-designer\" style=\"width: 100%;height: 90vh\"></div></div>");
        }

        [CascadingParameter]
        public string ApiAddress { get; set; }

        [Parameter]
        public string ReportName { get; set; }

        [Inject]
        private IJSRuntime JSRuntime { get; set; }

        private BoldReportDesignerOptions designerOptions = new BoldReportDesignerOptions();

        public async void RenderReportDesigner()
        {
            // Plain concatenation means ApiAddress must end with a slash: "X/" gives
            // "X/api/ReportDesigner", while a null ApiAddress yields just "api/ReportDesigner".
            designerOptions.ServiceURL = ApiAddress + "api/ReportDesigner";
            await JSRuntime.InvokeVoidAsync("BoldReports.RenderDesigner", "report-designer", designerOptions);
        }

        protected override void OnAfterRender(bool firstRender)
        {
            // The first-render check ensures the "report-designer" div exists before the script
            // looks it up, and that the designer is set up only once.
            if (firstRender)
            {
                RenderReportDesigner();
            }
        }
    }
}
#pragma warning restore 1591
