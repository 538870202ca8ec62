/*
 * Shows an in-memory PDF by turning the Base64 parameter into a data URI. It uses the same object
 * and nested embed markup as the path-based viewer.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.Components
{
    public class ViewPdfBase64 : ComponentBase
    {
        [CascadingParameter] public string? ApiAddress { get; set; }

        public string path { get; set; } = "Images/FileUploadAsync/";

        [Parameter] public string Base64 { get; set; } = string.Empty;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Base64 must hold only the encoded file bytes, since the data: prefix is added here;
            // an empty value yields a URI with no content.
            string source = "data:application/pdf;base64," + Base64 + "#view=FitP";

            builder.OpenElement(0, "object");
            builder.AddAttribute(1, "data", source);
            builder.AddAttribute(2, "type", "application/pdf");
            builder.AddAttribute(3, "style", "width:100%; height:800px;");
            builder.OpenElement(4, "embed");
            builder.AddAttribute(5, "src", source);
            builder.AddAttribute(6, "type", "application/pdf");
            builder.AddAttribute(7, "style", "width:100%; height:800px;");
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
