namespace EldeLin.Blazor.Shared.Services.Components
{
    /// <summary>
    /// Asks the user to confirm an action with the browser's confirmation box and runs the action
    /// only on OK. Callers start it without awaiting, so their own handler finishes first.
    /// </summary>
    public class ConfirmationService
    {
        private readonly IJSRuntime jsRuntime;

        public ConfirmationService(IJSRuntime jsRuntime)
        {
            this.jsRuntime = jsRuntime;
        }

        /// <summary>
        /// The layout's confirmation dialog (MdConfirm) while it is on the page: it then asks in
        /// place of the browser's box, with the given texts.
        /// </summary>
        public Func<Func<Task>, string, string, string, string, Task> Presenter { get; set; }

        /// <summary>
        /// The box shows the title above the text. The browser draws its own OK and Cancel
        /// buttons, so the button texts are not shown.
        /// </summary>
        public async Task ShowConfirmation(Func<Task> onConfirm, string confirmationText, string title = "", string yesButtonText = "", string noButtonText = "")
        {
            if (Presenter != null)
            {
                await Presenter(onConfirm, confirmationText, title, yesButtonText, noButtonText);
                return;
            }
            var text = string.IsNullOrWhiteSpace(title) ? confirmationText : $"{title}\n\n{confirmationText}";
            if (await jsRuntime.InvokeAsync<bool>("confirm", text))
            {
                await onConfirm();
            }
        }
    }
}
