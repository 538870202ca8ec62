/*
 * Embeds Syncfusion's PDF viewer at full width and 850px height, loading DocumentPath through the
 * "api/pdfviewer" service URL, with a default file name when none is given. The reference capture
 * stores the rendered viewer in Viewer, so a parent can call it after the first render. Viewer
 * stays null before that render.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.PdfViewer;

namespace EldeLin.Blazor.Shared.Components.Utilities
{
    public class PdfViewer : ComponentBase
    {
        public SfPdfViewer Viewer { get; set; }

        [Parameter] public string DocumentPath { get; set; } = "DebitCreditDoc.pdf";

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfPdfViewer>(0);
            builder.AddAttribute(1, "Width", "100%");
            builder.AddAttribute(2, "Height", "850px");
            builder.AddAttribute(3, "DocumentPath", DocumentPath);
            builder.AddAttribute(4, "ServiceUrl", "api/pdfviewer");
            builder.AddAttribute(5, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<PdfViewerEvents>(6);
                content.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(7, reference => Viewer = (SfPdfViewer)reference);
            builder.CloseComponent();
        }
    }
}
