/*
 * Renders nothing while ShowSpinner is false. When it is true, it draws a modal SfDialog 200 wide
 * holding an SfSpinner of size 60. The dialog's VisibleChanged is bound to Changed, which updates
 * the local value and then raises ShowSpinnerChanged. A parent using two-way binding on
 * ShowSpinner therefore learns when the dialog closes.
 */
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.Spinner
{
    /// <summary>
    /// Modal box with a spinner, shown while ShowSpinner is true; closing it from inside reports
    /// the new state through ShowSpinnerChanged.
    /// </summary>
    public class SpinnerDialogBox : ComponentBase
    {
        [Parameter]
        public bool ShowSpinner { get; set; }

        [Parameter]
        public EventCallback<bool> ShowSpinnerChanged { get; set; }

        private async Task Changed(bool value)
        {
            // Setting the local value first means the next render already reflects the new state
            // before the parent is notified.
            ShowSpinner = value;
            await ShowSpinnerChanged.InvokeAsync(value);
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Because the dialog is built only when ShowSpinner is true, the Visible values passed
            // to the dialog and the spinner are always true when rendered.
            if (ShowSpinner)
            {
                builder.OpenComponent<SfDialog>(0);
                builder.AddAttribute(1, "IsModal", true);
                builder.AddAttribute(2, "Width", "200");
                builder.AddAttribute(3, "Visible", ShowSpinner);
                builder.AddAttribute(4, "VisibleChanged", EventCallback.Factory.Create<bool>(this, Changed));
                // The nested fragments continue the sequence numbers from 6 to 10. Fixed numbers
                // let the renderer match frames between renders.
                builder.AddAttribute(5, "ChildContent", (RenderFragment)(dialog =>
                {
                    dialog.OpenComponent<DialogTemplates>(6);
                    dialog.AddAttribute(7, "Content", (RenderFragment)(content =>
                    {
                        content.OpenComponent<SfSpinner>(8);
                        content.AddAttribute(9, "Visible", ShowSpinner);
                        content.AddAttribute(10, "Size", "60");
                        content.CloseComponent();
                    }));
                    dialog.CloseComponent();
                }));
                builder.CloseComponent();
            }
        }
    }
}
