// Stand-in for the Syncfusion package: SfToast, short messages shown in a corner of the page for Timeout milliseconds.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.StandIn;

namespace Syncfusion.Blazor.Notifications
{
    /// <summary>One message; unset members take the toast's own.</summary>
    public class ToastModel
    {
        /// <summary>
        /// Shows toasts: ShowAsync fills each unset model member from the toast's own parameters,
        /// lists the message newest first or last, and removes it after its Timeout or when its
        /// close mark is clicked.
        /// </summary>
        public string Title { get; set; }
        public string Content { get; set; }
        public string CssClass { get; set; }
        public string Icon { get; set; }
        public int? Timeout { get; set; }
        public bool? ShowCloseButton { get; set; }
        public bool? ShowProgressBar { get; set; }
    }

    public class ToastBeforeOpenArgs
    {
        public bool Cancel { get; set; }
    }

    public class ToastOpenArgs
    {
        public bool Cancel { get; set; }
    }

    public class ToastCloseArgs
    {
    }

    /// <summary>Where the toasts stand: X Left/Center/Right, Y Top/Bottom.</summary>
    public class ToastPosition : ComponentBase
    {
        [CascadingParameter] private SfToast Toast { get; set; }
        [Parameter] public string X { get; set; } = "Left";
        [Parameter] public string Y { get; set; } = "Top";

        protected override void OnParametersSet() => Toast?.SetPosition(X, Y);
    }

    public class ToastEvents : ComponentBase
    {
        [CascadingParameter] private SfToast Toast { get; set; }
        [Parameter] public EventCallback<ToastBeforeOpenArgs> OnOpen { get; set; }
        [Parameter] public EventCallback<ToastOpenArgs> Opened { get; set; }
        [Parameter] public EventCallback<ToastCloseArgs> Closed { get; set; }

        protected override void OnParametersSet()
        {
            if (Toast != null) Toast.Events = this;
        }
    }

    public class SfToast : SfStandInComponent
    {
        [Parameter] public RenderFragment ChildContent { get; set; }
        [Parameter] public string Title { get; set; }
        [Parameter] public string Content { get; set; }
        [Parameter] public RenderFragment ContentTemplate { get; set; }
        [Parameter] public string Icon { get; set; }
        [Parameter] public int Timeout { get; set; } = 5000;
        [Parameter] public bool ShowCloseButton { get; set; }
        /// <summary>
        /// No progress bar is ever drawn in this stub, either from this parameter or from a model,
        /// while Syncfusion shows a bar that runs down over the timeout.
        /// </summary>
        [Parameter] public bool ShowProgressBar { get; set; }
        [Parameter] public bool NewestOnTop { get; set; } = true;
        /// <summary>
        /// Target is ignored, and the container is always fixed to the browser window. Syncfusion
        /// instead places the toasts inside the target element.
        /// </summary>
        [Parameter] public string Target { get; set; }
        [Parameter] public string Width { get; set; } = "300px";
        /// <summary>
        /// Height is never applied to the rendered toasts here, unlike in Syncfusion's toast.
        /// </summary>
        [Parameter] public string Height { get; set; } = "auto";

        internal ToastEvents Events { get; set; }
        private (string X, string Y) position = ("Left", "Top");
        private readonly List<(int Id, ToastModel Model)> shown = new List<(int, ToastModel)>();
        private int next;

        internal void SetPosition(string x, string y)
        {
            if (position == (x, y)) return;
            position = (x, y);
            Refresh();
        }

        /// <summary>Shows a message built from the model, or from the toast's own Title and Content.</summary>
        public async Task ShowAsync(ToastModel toastModel = null)
        {
            var model = new ToastModel
            {
                Title = toastModel?.Title ?? Title,
                Content = toastModel?.Content ?? Content,
                CssClass = toastModel?.CssClass ?? CssClass,
                Icon = toastModel?.Icon ?? Icon,
                Timeout = toastModel?.Timeout ?? Timeout,
                ShowCloseButton = toastModel?.ShowCloseButton ?? ShowCloseButton,
                ShowProgressBar = toastModel?.ShowProgressBar ?? ShowProgressBar
            };
            var before = new ToastBeforeOpenArgs();
            if (Events != null) await Events.OnOpen.InvokeAsync(before);
            if (before.Cancel) return;
            var id = ++next;
            if (NewestOnTop) shown.Insert(0, (id, model)); else shown.Add((id, model));
            Refresh();
            if (Events != null) await Events.Opened.InvokeAsync(new ToastOpenArgs());
            if (model.Timeout > 0)
            {
                _ = Task.Delay(model.Timeout.Value).ContinueWith(_ => InvokeAsync(() => HideOneAsync(id)));
            }
        }

        private async Task HideOneAsync(int id)
        {
            if (shown.RemoveAll(t => t.Id == id) == 0) return;
            StateHasChanged();
            if (Events != null) await Events.Closed.InvokeAsync(new ToastCloseArgs());
        }

        /// <summary>Hides every message (or the "All" of the real call).</summary>
        public Task HideAsync(object element = null)
        {
            shown.Clear();
            Refresh();
            return Task.CompletedTask;
        }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            b.OpenComponent<CascadingValue<SfToast>>(0);
            b.AddAttribute(1, "Value", this);
            b.AddAttribute(2, "IsFixed", true);
            b.AddAttribute(3, "ChildContent", ChildContent);
            b.CloseComponent();
            if (shown.Count == 0) return;
            var x = position.X?.ToLowerInvariant() switch { "center" => "left:50%;transform:translateX(-50%);", "right" => "right:10px;", _ => "left:10px;" };
            var y = position.Y?.ToLowerInvariant() == "bottom" ? "bottom:10px;" : "top:10px;";
            OpenRoot(b, 10, "div", "e-toast-container", $"position:fixed;z-index:1300;{x}{y}width:{Width};", false);
            foreach (var (id, model) in shown.ToList())
            {
                b.OpenElement(20, "div");
                b.SetKey(id);
                b.AddAttribute(21, "class", "e-toast " + model.CssClass);
                b.AddAttribute(22, "role", "alert");
                b.AddAttribute(23, "style", "background:#303030;color:#fff;padding:8px 12px;margin-bottom:6px;border-radius:4px;box-shadow:0 2px 8px rgba(0,0,0,.3);");
                if (!string.IsNullOrEmpty(model.Icon))
                {
                    b.OpenElement(24, "span");
                    b.AddAttribute(25, "class", "e-toast-icon e-icons " + model.Icon);
                    b.CloseElement();
                }
                b.OpenElement(26, "div");
                b.AddAttribute(27, "class", "e-toast-message");
                if (!string.IsNullOrEmpty(model.Title))
                {
                    b.OpenElement(28, "div");
                    b.AddAttribute(29, "class", "e-toast-title");
                    b.AddAttribute(30, "style", "font-weight:bold;");
                    b.AddContent(31, model.Title);
                    b.CloseElement();
                }
                b.OpenElement(32, "div");
                b.AddAttribute(33, "class", "e-toast-content");
                if (ContentTemplate != null && model.Content == Content) b.AddContent(34, ContentTemplate);
                else b.AddContent(35, model.Content);
                b.CloseElement();
                b.CloseElement();
                if (model.ShowCloseButton == true)
                {
                    b.OpenElement(36, "span");
                    b.AddAttribute(37, "class", "e-toast-close-icon e-icons");
                    b.AddAttribute(38, "style", "float:right;cursor:pointer;");
                    b.AddAttribute(39, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => HideOneAsync(id)));
                    b.AddContent(40, "×");
                    b.CloseElement();
                }
                b.CloseElement();
            }
            b.CloseElement();
        }
    }
}
