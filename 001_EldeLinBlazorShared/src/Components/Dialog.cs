/*
 * Wraps Syncfusion's SfDialog so screens pass plain parameters and templates instead of building
 * the dialog markup themselves. Visible supports two-way binding: when the dialog changes its own
 * visibility, for example through the close icon, SetVisible stores the new value and reports it
 * on VisibleChanged so the parent's bound field stays in step. The header and footer are handed on
 * only when supplied, so an absent template sets nothing on DialogTemplates.
 */
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Popups;

namespace EldeLin.Blazor.Shared.Components
{
    /// <summary>
    /// The screens' dialog: an SfDialog shown while Visible, with the header, body and footer
    /// given as templates; closing it sets Visible back through VisibleChanged.
    /// </summary>
    public class Dialog : ComponentBase
    {
        [Parameter] public bool Visible { get; set; }
        [Parameter] public EventCallback<bool> VisibleChanged { get; set; }
        [Parameter] public bool ShowCloseIcon { get; set; }
        [Parameter] public bool IsModal { get; set; }
        [Parameter] public string Width { get; set; } = "100%";
        [Parameter] public string Height { get; set; } = "auto";
        [Parameter] public RenderFragment HeaderTemplate { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }
        [Parameter] public RenderFragment FooterTemplate { get; set; }

        private async Task SetVisible(bool visible)
        {
            // The local copy is updated first, so this component's next render uses the new value
            // even when the parent binds no VisibleChanged handler.
            Visible = visible;
            await VisibleChanged.InvokeAsync(visible);
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfDialog>(0);
            builder.AddAttribute(1, "Visible", Visible);
            builder.AddAttribute(2, "VisibleChanged", EventCallback.Factory.Create<bool>(this, SetVisible));
            builder.AddAttribute(3, "ShowCloseIcon", ShowCloseIcon);
            builder.AddAttribute(4, "IsModal", IsModal);
            builder.AddAttribute(5, "Width", Width);
            builder.AddAttribute(6, "Height", Height);
            builder.AddAttribute(7, "ChildContent", (RenderFragment)(dialog =>
            {
                dialog.OpenComponent<DialogTemplates>(8);
                if (HeaderTemplate != null)
                    dialog.AddAttribute(9, "Header", HeaderTemplate);
                // Content is always set, even when ChildContent is null, and then shows an empty
                // body.
                dialog.AddAttribute(10, "Content", ChildContent);
                if (FooterTemplate != null)
                    dialog.AddAttribute(11, "FooterTemplate", FooterTemplate);
                dialog.CloseComponent();
            }));
            builder.CloseComponent();
        }
    }
}
