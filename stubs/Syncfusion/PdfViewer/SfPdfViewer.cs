// Stand-in for the Syncfusion package: SfPdfViewer, the document at DocumentPath shown in an inline frame with a link to it.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.StandIn;

namespace Syncfusion.Blazor.PdfViewer
{
    /// <summary>
    /// Shows DocumentPath in an inline frame with a link, and raises DocumentLoaded once for each
    /// new path after a render, through the PdfViewerEvents tag that registers itself with the
    /// viewer.
    /// </summary>
    public class LoadEventArgs
    {
        public string DocumentName { get; set; }
    }

    public class PdfViewerEvents : ComponentBase
    {
        [CascadingParameter] private SfPdfViewer Viewer { get; set; }
        [Parameter] public EventCallback<LoadEventArgs> DocumentLoaded { get; set; }
        [Parameter] public EventCallback<object> Created { get; set; }

        protected override void OnParametersSet()
        {
            if (Viewer != null) Viewer.Events = this;
        }
    }

    public class SfPdfViewer : SfStandInComponent
    {
        [Parameter] public RenderFragment ChildContent { get; set; }
        /// <summary>A URL, a path on the site, or a "data:application/pdf;base64,..." document.</summary>
        [Parameter] public string DocumentPath { get; set; }
        [Parameter] public string ServiceUrl { get; set; }
        [Parameter] public string Width { get; set; } = "100%";
        [Parameter] public string Height { get; set; } = "640px";

        internal PdfViewerEvents Events { get; set; }
        private string loaded;

        /// <summary>Shows another document.</summary>
        public Task LoadAsync(string document, string password = null)
        {
            // The password is ignored here, unlike Syncfusion's viewer, which uses it to open a
            // protected document.
            DocumentPath = document;
            Refresh();
            return Task.CompletedTask;
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (Events == null || string.IsNullOrEmpty(DocumentPath) || loaded == DocumentPath) return;
            loaded = DocumentPath;
            await Events.DocumentLoaded.InvokeAsync(new LoadEventArgs { DocumentName = DocumentPath.StartsWith("data:") ? "document.pdf" : Path.GetFileName(DocumentPath) });
        }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            OpenRoot(b, 0, "div", "e-pdfviewer e-control", $"width:{Width};");
            b.OpenComponent<CascadingValue<SfPdfViewer>>(10);
            b.AddAttribute(11, "Value", this);
            b.AddAttribute(12, "IsFixed", true);
            b.AddAttribute(13, "ChildContent", ChildContent);
            b.CloseComponent();
            if (!string.IsNullOrEmpty(DocumentPath))
            {
                b.OpenElement(20, "iframe");
                b.AddAttribute(21, "src", DocumentPath);
                b.AddAttribute(22, "title", "PDF document");
                b.AddAttribute(23, "style", $"width:100%;height:{Height};border:none;");
                b.CloseElement();
                b.OpenElement(24, "a");
                b.AddAttribute(25, "href", DocumentPath);
                b.AddAttribute(26, "target", "_blank");
                b.AddAttribute(27, "download", DocumentPath.StartsWith("data:") ? "document.pdf" : null);
                b.AddContent(28, "Open document");
                b.CloseElement();
            }
            b.CloseElement();
        }
    }
}
