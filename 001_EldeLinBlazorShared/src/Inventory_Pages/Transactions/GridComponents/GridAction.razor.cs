/*
 * Wraps caller-supplied buttons in a modal Syncfusion dialog with a close icon, a header showing
 * HeaderText and a body laid out as a vertical flex column. Visibility lives in ShowActionDialog.
 * The dialog reads it through Visible and writes it back through VisibleChanged, so closing with
 * the icon keeps the flag in step. Open and Close only set the same flag, and the dialog shows or
 * hides on this component's next render.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Popups;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents
{
    public class GridAction : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfDialog>(0);
            builder.AddAttribute(1, "IsModal", true);
            builder.AddAttribute(2, "ID", "ActionButton");
            builder.AddAttribute(3, "Width", "150px");
            builder.AddAttribute(4, "ShowCloseIcon", true);
            // Visible and VisibleChanged together form a two-way binding; without the callback,
            // closing with the icon would leave ShowActionDialog still true.
            builder.AddAttribute(5, "Visible", ShowActionDialog);
            builder.AddAttribute(6, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => { ShowActionDialog = value; }));
            builder.AddAttribute(7, "ChildContent", (RenderFragment)(dialogBuilder =>
            {
                dialogBuilder.OpenComponent<DialogTemplates>(8);
                dialogBuilder.AddAttribute(9, "Header", (RenderFragment)(headerBuilder =>
                {
                    headerBuilder.OpenElement(10, "div");
                    headerBuilder.AddContent(11, HeaderText);
                    headerBuilder.CloseElement();
                }));
                dialogBuilder.AddAttribute(12, "Content", (RenderFragment)(contentBuilder =>
                {
                    contentBuilder.OpenElement(13, "div");
                    contentBuilder.AddAttribute(14, "class", "action_buttons");
                    contentBuilder.AddContent(15, ChildContent);
                    contentBuilder.CloseElement();
                }));
                dialogBuilder.CloseComponent();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(16, "\n\n ");
            // Stacks the buttons inside the action_buttons content div in a single column, 10px
            // apart.
            builder.AddMarkupContent(17, "<style>\n    .action_buttons{\n        display: flex;\n        flex-direction: column;\n        gap: 10px;\n    }\n </style>");
        }

        public bool ShowActionDialog { get; set; } = false;

        [Parameter]
        public string HeaderText { get; set; } = "Actions";

        [Parameter]
        public RenderFragment ChildContent { get; set; }

        /// <summary>
        /// Only sets the flag read at render time; the dialog appears once this component renders
        /// again.
        /// </summary>
        public void Open()
        {
            ShowActionDialog = true;
        }

        public void Close()
        {
            ShowActionDialog = false;
        }
    }
}
