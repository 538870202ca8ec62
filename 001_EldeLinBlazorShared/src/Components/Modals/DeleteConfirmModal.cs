/*
 * Holds its own visibility instead of taking it as a parameter: the page calls Show to open the
 * dialog and close to shut it without an answer. Show and close go through InvokeAsync, so they
 * can be called from outside this component's render flow, such as another component's handler. A
 * button click closes the dialog and raises ConfirmationChanged, while dismissing it with the
 * close icon only hides it and raises nothing, so a page waiting for an answer gets none in that
 * case. Title and button texts depend on Confirmation and on the layout direction.
 */
using EldeLin.Blazor.Shared.helper;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.Components.Modals
{
    /// <summary>
    /// A yes/no dialog the page opens with Show before a delete (or, with Confirmation set, before
    /// any other action). The user's answer goes to ConfirmationChanged: true for yes, false for no.
    /// </summary>
    public class DeleteConfirmModal : ComponentBase
    {
        [Inject]
        public LanguageHelper languageHelper { get; set; }

        [Parameter]
        public string ConfirmationMessage { get; set; }

        [Parameter]
        public EventCallback<string> ConfirmationMessageChanged { get; set; }

        [Parameter]
        public EventCallback<bool> ConfirmationChanged { get; set; }

        /// <summary>
        /// True when the dialog confirms an action other than a delete.
        /// </summary>
        [Parameter]
        public bool Confirmation { get; set; }

        /// <summary>
        /// Not a parameter, so only Show, close, Answer and the dialog's own close path change it.
        /// </summary>
        public bool Visible { get; set; }

        public void Show()
        {
            Visible = true;
            InvokeAsync(StateHasChanged);
        }

        public void close()
        {
            Visible = false;
            InvokeAsync(StateHasChanged);
        }

        /// <summary>
        /// Hides the dialog before raising the answer; once the click handler finishes, this
        /// component re-renders with the dialog closed whatever the page does.
        /// </summary>
        private async Task Answer(bool confirmed)
        {
            Visible = false;
            await ConfirmationChanged.InvokeAsync(confirmed);
        }

        /// <summary>
        /// A missing LanguageHelper counts as left-to-right instead of throwing.
        /// </summary>
        private bool IsRTL => languageHelper?.IsRTL == true;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Example: with Confirmation false in a left-to-right layout the title is Delete with
            // buttons Delete and Cancel; with Confirmation true it is Confirmation with Yes and
            // Cancel.
            string title = Confirmation ? (IsRTL ? "تأكيد" : "Confirmation") : (IsRTL ? "حذف" : "Delete");
            string yesText = Confirmation ? (IsRTL ? "نعم" : "Yes") : (IsRTL ? "حذف" : "Delete");
            string noText = IsRTL ? "إلغاء" : "Cancel";

            builder.OpenComponent<SfDialog>(0);
            builder.AddAttribute(1, "Width", "350px");
            builder.AddAttribute(2, "IsModal", true);
            builder.AddAttribute(3, "ShowCloseIcon", true);
            builder.AddAttribute(4, "Visible", Visible);
            // Only a false value is acted on, so closing through the icon hides the dialog without
            // sending any answer.
            builder.AddAttribute(5, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => { if (!value) Visible = false; }));
            builder.AddAttribute(6, "ChildContent", (RenderFragment)(dialog =>
            {
                dialog.OpenComponent<DialogTemplates>(7);
                dialog.AddAttribute(8, "Header", (RenderFragment)(header => header.AddContent(9, title)));
                dialog.AddAttribute(10, "Content", (RenderFragment)(content => content.AddContent(11, ConfirmationMessage)));
                dialog.CloseComponent();
                dialog.OpenComponent<DialogButtons>(12);
                dialog.AddAttribute(13, "ChildContent", (RenderFragment)(buttons =>
                {
                    buttons.OpenComponent<DialogButton>(14);
                    buttons.AddAttribute(15, "Content", yesText);
                    buttons.AddAttribute(16, "IsPrimary", true);
                    buttons.AddAttribute(18, "OnClick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => Answer(true)));
                    buttons.CloseComponent();
                    buttons.OpenComponent<DialogButton>(19);
                    buttons.AddAttribute(20, "Content", noText);
                    buttons.AddAttribute(22, "OnClick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => Answer(false)));
                    buttons.CloseComponent();
                }));
                dialog.CloseComponent();
            }));
            builder.CloseComponent();
        }
    }
}
