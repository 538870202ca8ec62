/*
 * Wraps the supplied rows in a table with the footer-table class and emits a style block. The
 * style borders every cell, widens the second column to 60% and shades the last row.
 */
namespace EldeLin.Blazor.Shared.Components.Tables
{
   
    public class FooterTable : Microsoft.AspNetCore.Components.ComponentBase
    {
        [Microsoft.AspNetCore.Components.Parameter] public Microsoft.AspNetCore.Components.RenderFragment? ChildContent { get; set; }

        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "table");
            builder.AddAttribute(1, "class", "footer-table");
            // ChildContent supplies the rows; when it is null, an empty table is rendered.
            builder.AddContent(2, ChildContent);
            builder.CloseElement();
            builder.AddMarkupContent(3, "<style>\n\t.footer-table tr:last-child {\n\t\tbackground-color: #F5F6FA;\n\t}\n\n\t.footer-table {\n\t\tborder: 1px solid #BCE0FD;\n\t\tmargin-top: 20px;\n\t}\n\n\t\t.footer-table td {\n\t\t\tborder: 1px solid #BCE0FD;\n\t\t\tpadding: 5px;\n\t\t\tcolor: #606060;\n\t\t\tfont-size: 1.4rem;\n\t\t}\n\n\t\t\t.footer-table td:nth-child(2) {\n\t\t\t\tpadding-left: 1rem;\n\t\t\t\twidth: 60%;\n\t\t\t}\n</style>");
        }
    }
}
