/*
 * Shows a stored PDF in the page by pointing an object element, with an embed nested inside, at a
 * URL. The URL is built from the cascaded API address, a fixed folder path and the document name,
 * and it is rebuilt on every render.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System.Net.Http.Json;

namespace EldeLin.Blazor.Shared.Components
{
    public class ViewPdf : ComponentBase
    {
        [CascadingParameter] public string? ApiAddress { get; set; }

        [Inject] HttpClient Http { get; set; }

        public string path { get; set; } = "Images/FileUploadAsync/";

        [Parameter] public string DocumentName { get; set; } = string.Empty;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // For example, ApiAddress "A/" and DocumentName "x.pdf" give
            // "A/Images/FileUploadAsync/x.pdf#view=FitP". A null ApiAddress concatenates as empty
            // text, leaving a relative path.
            string source = ApiAddress + path + DocumentName + "#view=FitP";

            builder.OpenElement(0, "object");
            builder.AddAttribute(1, "data", source);
            builder.AddAttribute(2, "type", "application/pdf");
            builder.AddAttribute(3, "style", "width:100%; height:800px;");
            // The nested embed carries the same source, so a browser that does not display the
            // object still gets the document.
            builder.OpenElement(4, "embed");
            builder.AddAttribute(5, "src", source);
            builder.AddAttribute(6, "type", "application/pdf");
            builder.AddAttribute(7, "style", "width:100%; height:800px;");
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
