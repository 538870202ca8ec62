using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Logging;

namespace EldeLin.Blazor.Shared.Shared
{
    /// <summary>
    /// Error handler that App puts around the router: it cascades itself, and the screens hand it
    /// the exceptions they catch. It logs each one and shows its message to the user.
    /// </summary>
    public class Error : ComponentBase
    {
        [Parameter]
        public RenderFragment ChildContent { get; set; }

        [Inject]
        public IToastService ToastService { get; set; }

        [Inject]
        public ILogger<Error> Logger { get; set; }

        /// <summary>
        /// True once an exception has been handed over.
        /// </summary>
        public bool IsError { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<CascadingValue<Error>>(0);
            builder.AddAttribute(1, "Value", this);
            builder.AddAttribute(2, "IsFixed", true);
            builder.AddAttribute(3, "ChildContent", ChildContent);
            builder.CloseComponent();
        }

        /// <summary>
        /// The message is the exception's own (a rejected request carries the server's text); one
        /// without a message gets a general one in the page's language. An instance that was not
        /// rendered (no cascaded handler) has no services and only records the error.
        /// </summary>
        public Task ProcessError(Exception ex, bool isRtl = false)
        {
            IsError = true;
            Logger?.LogError(ex, "Error:ProcessError - Type: {Type} Message: {Message}", ex.GetType(), ex.Message);
            string message = string.IsNullOrWhiteSpace(ex.Message)
                ? (isRtl ? "حدث خطأ غير متوقع، يرجى المحاولة مرة أخرى" : "An unexpected error occurred, please try again")
                : ex.Message;
            ToastService?.ShowError(message);
            return Task.CompletedTask;
        }
    }
}
