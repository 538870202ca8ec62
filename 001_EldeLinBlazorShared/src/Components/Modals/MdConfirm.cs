/*
 * Registers its Show method as ConfirmationService's Presenter on initialisation, so callers of
 * the service are shown this dialog. Show stores the action and texts, falling back to
 * Confirmation, Yes and No, or their right-to-left versions, for empty ones, then re-renders
 * through InvokeAsync. Yes clears the stored action before awaiting it, while No or the close icon
 * just clears it, so each action runs at most once. Dispose releases the Presenter only if it
 * still points at this instance.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.Components.Modals
{
    /// <summary>
    /// The layout's confirmation dialog: while it is on the page, ConfirmationService asks through
    /// it. Yes runs the confirmed action; No or closing drops it.
    /// </summary>
    public class MdConfirm : ComponentBase, IDisposable
    {
        [Inject]
        public ConfirmationService confirmationService { get; set; }

        [Inject]
        public LanguageHelper languageHelper { get; set; }

        public bool Visible { get; set; }
        /// <summary>
        /// Holds the action waiting for an answer; a second Show before an answer replaces it, and
        /// the first action is then dropped.
        /// </summary>
        private Func<Task> onConfirm;
        private string text;
        private string title;
        private string yesText;
        private string noText;

        protected override void OnInitialized()
        {
            confirmationService.Presenter = Show;
        }

        private Task Show(Func<Task> onConfirm, string confirmationText, string title, string yesButtonText, string noButtonText)
        {
            this.onConfirm = onConfirm;
            text = confirmationText;
            this.title = string.IsNullOrEmpty(title) ? (languageHelper.IsRTL ? "تأكيد" : "Confirmation") : title;
            yesText = string.IsNullOrEmpty(yesButtonText) ? (languageHelper.IsRTL ? "نعم" : "Yes") : yesButtonText;
            noText = string.IsNullOrEmpty(noButtonText) ? (languageHelper.IsRTL ? "لا" : "No") : noButtonText;
            Visible = true;
            // InvokeAsync allows the service to call Show from outside the renderer's context; the
            // returned task finishes once the re-render is requested, not when the user answers.
            return InvokeAsync(StateHasChanged);
        }

        private async Task Confirm()
        {
            Visible = false;
            // Taking the action out and clearing the field before awaiting it means a second click
            // during a slow action finds null and does nothing.
            Func<Task> action = onConfirm;
            onConfirm = null;
            if (action != null)
            {
                await action();
            }
        }

        private void Cancel()
        {
            Visible = false;
            onConfirm = null;
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfDialog>(0);
            builder.AddAttribute(1, "Width", "300px");
            builder.AddAttribute(2, "IsModal", true);
            builder.AddAttribute(3, "ShowCloseIcon", true);
            builder.AddAttribute(5, "Visible", Visible);
            // Only a false value is handled, so closing the dialog through its own close path goes
            // through Cancel and drops the action.
            builder.AddAttribute(6, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => { if (!value) Cancel(); }));
            builder.AddAttribute(7, "ChildContent", (RenderFragment)(dialog =>
            {
                dialog.OpenComponent<DialogTemplates>(8);
                dialog.AddAttribute(9, "Header", (RenderFragment)(header => header.AddContent(10, title)));
                dialog.AddAttribute(11, "Content", (RenderFragment)(content => content.AddContent(12, text)));
                dialog.CloseComponent();
                dialog.OpenComponent<DialogButtons>(13);
                dialog.AddAttribute(14, "ChildContent", (RenderFragment)(buttons =>
                {
                    buttons.OpenComponent<DialogButton>(15);
                    buttons.AddAttribute(16, "Content", yesText);
                    buttons.AddAttribute(17, "IsPrimary", true);
                    buttons.AddAttribute(18, "OnClick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, Confirm));
                    buttons.CloseComponent();
                    buttons.OpenComponent<DialogButton>(19);
                    buttons.AddAttribute(20, "Content", noText);
                    buttons.AddAttribute(21, "OnClick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, Cancel));
                    buttons.CloseComponent();
                }));
                dialog.CloseComponent();
            }));
            builder.CloseComponent();
        }

        public void Dispose()
        {
            // Delegate equality compares target and method, so this holds only while the Presenter
            // is still this instance's Show; a dialog registered later is left in place.
            if (confirmationService.Presenter == Show)
            {
                confirmationService.Presenter = null;
            }
        }
    }
}
