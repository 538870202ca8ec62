// Stand-in for the Syncfusion package: the wrapper, float label and clear button the text inputs share.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.StandIn;

namespace Syncfusion.Blazor.Inputs
{
    public abstract class SfInputBase : SfStandInComponent
    {
        [Parameter] public string Placeholder { get; set; }
        [Parameter] public FloatLabelType FloatLabelType { get; set; } = FloatLabelType.Never;
        [Parameter] public bool Enabled { get; set; } = true;
        [Parameter] public bool Readonly { get; set; }
        [Parameter] public bool ShowClearButton { get; set; }
        [Parameter] public string Width { get; set; }
        [Parameter] public int TabIndex { get; set; }
        [Parameter] public string Name { get; set; }
        [Parameter] public EventCallback<object> Created { get; set; }
        [CascadingParameter] protected EditContext EditContext { get; set; }

        protected ElementReference InputElement;

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender && Created.HasDelegate) await Created.InvokeAsync(null);
        }

        public async Task FocusAsync()
        {
            try { await InputElement.FocusAsync(); } catch (InvalidOperationException) { }
        }

        /// <summary>
        /// This does nothing in this stub and returns at once. In the Syncfusion input,
        /// FocusOutAsync takes focus away from the input element.
        /// </summary>
        public Task FocusOutAsync() => Task.CompletedTask;

        protected void OpenWrapper(RenderTreeBuilder b, string kind)
        {
            OpenRoot(b, 0, "span", "e-input-group e-control-wrapper " + kind + (Enabled ? "" : " e-disabled") + (FloatLabelType != FloatLabelType.Never ? " e-float-input" : ""),
                "display:inline-flex;align-items:center;position:relative;" + (string.IsNullOrEmpty(Width) ? "width:100%;" : $"width:{Width};"), false);
        }

        protected void RenderFloatLabel(RenderTreeBuilder b, bool hasValue)
        {
            if (FloatLabelType == FloatLabelType.Never || string.IsNullOrEmpty(Placeholder)) return;
            b.OpenElement(200, "label");
            b.AddAttribute(201, "class", "e-float-text" + (hasValue || FloatLabelType == FloatLabelType.Always ? " e-label-top" : " e-label-bottom"));
            b.AddContent(202, Placeholder);
            b.CloseElement();
        }

        protected void RenderClear(RenderTreeBuilder b, bool hasValue, Func<Task> clear)
        {
            if (!ShowClearButton || !hasValue || !Enabled || Readonly) return;
            b.OpenElement(210, "span");
            b.AddAttribute(211, "class", "e-clear-icon");
            b.AddAttribute(212, "title", "Clear");
            b.AddAttribute(213, "style", "cursor:pointer;padding:0 4px;");
            b.AddAttribute(214, "onmousedown", EventCallback.Factory.Create<MouseEventArgs>(this, clear));
            b.AddEventPreventDefaultAttribute(215, "onmousedown", true);
            b.AddContent(216, "×");
            b.CloseElement();
        }
    }
}
