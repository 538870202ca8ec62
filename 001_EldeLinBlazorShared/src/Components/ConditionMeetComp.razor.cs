/*
 * Renders a condition as a status icon beside its text, in three states. A null ConditionMeet
 * gives a grey dot, true gives a green check and false gives a red cross; the h4 text takes the
 * matching colour.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.Components
{
    public class ConditionMeetComp : ComponentBase
    {
        [Parameter]
        public bool? ConditionMeet { get; set; }
        [Parameter]
        public string Condition { get; set; } = string.Empty;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "container");
            // Null is tested first because reading ConditionMeet.Value on a null value would
            // throw.
            if (ConditionMeet == null)
            {
                builder.AddMarkupContent(2, "<span class=\"point\"><i class=\"fa-solid fa-circle\"></i></span>\n        ");
                builder.OpenElement(3, "h4");
                builder.AddAttribute(4, "style", "color: rgb(195,198,209 );");
                builder.AddContent(5, Condition);
                builder.CloseElement();
            }
            else if (ConditionMeet.Value)
            {
                // Each branch uses its own sequence numbers, so switching state makes the renderer
                // replace the markup instead of patching it.
                builder.AddMarkupContent(6, "<span class=\"check\"><i class=\"fa-solid fa-check\"></i></span>\n            ");
                builder.OpenElement(7, "h4");
                builder.AddAttribute(8, "style", "color: #3AD358;");
                builder.AddContent(9, Condition);
                builder.CloseElement();
            }
            else
            {
                builder.AddMarkupContent(10, "<span class=\"delete\"><i class=\"fa-solid fa-xmark\"></i></span>");
                builder.OpenElement(11, "h4");
                builder.AddAttribute(12, "style", "color: #DE0F0F;");
                builder.AddContent(13, Condition);
                builder.CloseElement();
            }
            builder.CloseElement();

            builder.AddMarkupContent(14, "\n\n\n\n\n\n");
            // The point, check and delete classes here style the icon spans emitted by the three
            // branches above.
            builder.AddMarkupContent(15, "<style>\n    .container {\n        display: flex;\n        flex-direction: row;\n        gap: 0 1rem;\n    }\n\n    .delete {\n        display: flex;\n        justify-content: center;\n        align-items: center;\n        border-radius: 100%;\n        height: 2rem;\n        width: 2rem;\n        color: #DE0F0F;\n        transition: 0.2s ease-in-out;\n    }\n\n    .check {\n        display: flex;\n        justify-content: center;\n        align-items: center;\n        border-radius: 50%;\n        height: 2rem;\n        width: 2rem;\n        color: #3AD358;\n        transition: 0.2s ease-in-out;\n    }\n\n    .point {\n        display: flex;\n        justify-content: center;\n        align-items: center;\n        border-radius: 50%;\n        height: 2rem;\n        width: 2rem;\n        color: rgb(195,198,209 );\n        transition: 0.2s ease-in-out;\n    }\n</style>");
        }
    }
}
