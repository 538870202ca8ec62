// Stand-in for the Syncfusion package: SfRichTextEditor, an editor of the HTML (or Markdown) source bound to Value, with a preview.
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.StandIn;

namespace Syncfusion.Blazor.RichTextEditor
{
    public enum EditorMode { HTML, Markdown }

    public enum ToolbarType { Expand, MultiRow, Popup, Scrollable }

    public enum SaveFormat { Blob, Base64 }

    public enum ToolbarCommand
    {
        Alignments, BackgroundColor, Bold, BulletFormatList, ClearAll, ClearFormat, CreateLink, CreateTable, FontColor, FontName, FontSize,
        FormatPainter, Formats, FullScreen, Image, Indent, InsertCode, InsertLink, Italic, JustifyCenter, JustifyFull, JustifyLeft, JustifyRight, LowerCase,
        NumberFormatList, OrderedList, Outdent, Paste, PasteFromWord, Preview, Print, Redo, RemoveFormat, Separator, SourceCode, StrikeThrough, SubScript,
        SuperScript, Underline, Undo, UnorderedList, UpperCase
    }

    public class ToolbarItemModel
    {
        public ToolbarCommand Command { get; set; }
        public string Name { get; set; }
        public string TooltipText { get; set; }
        public string PrefixIcon { get; set; }
        public RenderFragment Template { get; set; }
    }

    /// <summary>Raised when the editor's value is committed.</summary>
    public class ChangeEventArgs
    {
        public string Value { get; set; }
        public bool IsInteracted { get; set; }
    }

    /// <summary>
    /// Items, Type and Enable are never read in this stub, so the toolbar always holds just the
    /// Preview/Source button, unlike Syncfusion, which renders the listed toolbar items.
    /// </summary>
    public class RichTextEditorToolbarSettings : ComponentBase
    {
        [Parameter] public List<ToolbarItemModel> Items { get; set; }
        [Parameter] public ToolbarType Type { get; set; }
        [Parameter] public bool Enable { get; set; } = true;
        [Parameter] public RenderFragment ChildContent { get; set; }
    }

    /// <summary>
    /// These settings are never read, since this stub inserts no images.
    /// </summary>
    public class RichTextEditorImageSettings : ComponentBase
    {
        [Parameter] public SaveFormat SaveFormat { get; set; }
        [Parameter] public string SaveUrl { get; set; }
        [Parameter] public string Path { get; set; }
    }

    public class RichTextEditorEvents : ComponentBase
    {
        [CascadingParameter] private SfRichTextEditor Editor { get; set; }
        /// <summary>The type name of the editor's value ("string"), as some screens give it.</summary>
        [Parameter] public string TValue { get; set; }
        [Parameter] public EventCallback<ChangeEventArgs> ValueChange { get; set; }
        /// <summary>
        /// Created, Blur and Focus are never raised in this stub, unlike Syncfusion, which raises
        /// them when the editor is created, loses focus and gets focus.
        /// </summary>
        [Parameter] public EventCallback<object> Created { get; set; }
        [Parameter] public EventCallback<object> Blur { get; set; }
        [Parameter] public EventCallback<object> Focus { get; set; }

        protected override void OnParametersSet()
        {
            if (Editor != null) Editor.Events = this;
        }
    }

    public class SfRichTextEditor : SfStandInComponent
    {
        protected override string[] StateParameters => new[] { "Value" };

        [Parameter] public string Value { get; set; }
        [Parameter] public EventCallback<string> ValueChanged { get; set; }
        [Parameter] public Expression<Func<string>> ValueExpression { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }
        [Parameter] public EditorMode EditorMode { get; set; }
        [Parameter] public string Placeholder { get; set; }
        [Parameter] public bool ShowCharCount { get; set; }
        [Parameter] public int MaxLength { get; set; } = -1;
        [Parameter] public bool Enabled { get; set; } = true;
        [Parameter] public bool Readonly { get; set; }
        [Parameter] public string Height { get; set; } = "auto";
        [Parameter] public string Width { get; set; } = "100%";
        /// <summary>
        /// SaveInterval and AutoSaveOnIdle are ignored in this stub: the value is committed only
        /// when the textarea's change event fires, unlike Syncfusion, which also commits typed text
        /// every SaveInterval milliseconds.
        /// </summary>
        [Parameter] public double SaveInterval { get; set; } = 10000;
        [Parameter] public bool AutoSaveOnIdle { get; set; }
        [CascadingParameter] private EditContext EditContext { get; set; }

        internal RichTextEditorEvents Events { get; set; }
        private string current;
        private bool preview;

        private string shownValue;

        protected override void OnParametersSet()
        {
            // Text being typed stays until the bound value itself changes.
            if (shownValue == Value && current != null) return;
            shownValue = Value;
            current = Value;
        }

        /// <summary>Re-draws the editor (after it was hidden and shown).</summary>
        public Task RefreshUIAsync()
        {
            Refresh();
            return Task.CompletedTask;
        }

        private async Task CommitAsync(string value)
        {
            if (MaxLength >= 0 && value != null && value.Length > MaxLength) value = value.Substring(0, MaxLength);
            current = value;
            if (value == Value) return;
            Value = value;
            shownValue = value;
            await ValueChanged.InvokeAsync(value);
            if (ValueExpression != null) EditContext?.NotifyFieldChanged(FieldIdentifier.Create(ValueExpression));
            if (Events != null) await Events.ValueChange.InvokeAsync(new ChangeEventArgs { Value = value, IsInteracted = true });
        }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            OpenRoot(b, 0, "div", "e-control e-richtexteditor e-lib" + (Enabled ? "" : " e-disabled"), $"width:{Width};");
            b.OpenComponent<CascadingValue<SfRichTextEditor>>(10);
            b.AddAttribute(11, "Value", this);
            b.AddAttribute(12, "IsFixed", true);
            b.AddAttribute(13, "ChildContent", ChildContent);
            b.CloseComponent();
            b.OpenElement(20, "div");
            b.AddAttribute(21, "class", "e-rte-toolbar e-toolbar");
            b.OpenElement(22, "button");
            b.AddAttribute(23, "type", "button");
            b.AddAttribute(24, "class", "e-tbar-btn e-btn");
            b.AddAttribute(25, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => preview = !preview));
            b.AddContent(26, preview ? "Source" : "Preview");
            b.CloseElement();
            b.CloseElement();
            if (preview && EditorMode == EditorMode.HTML)
            {
                b.OpenElement(30, "div");
                b.AddAttribute(31, "class", "e-rte-content e-content");
                b.AddAttribute(32, "style", "min-height:6em;border:1px solid #ddd;padding:6px;" + (Height == "auto" ? "" : $"height:{Height};overflow:auto;"));
                b.AddMarkupContent(33, current ?? string.Empty);
                b.CloseElement();
            }
            else
            {
                // The content is a plain textarea of the source markup, unlike Syncfusion's
                // formatted editing area; HTML is rendered only in the preview.
                b.OpenElement(40, "textarea");
                b.AddAttribute(41, "class", "e-rte-content e-input");
                b.AddAttribute(42, "style", "width:100%;min-height:8em;" + (Height == "auto" ? "" : $"height:{Height};"));
                b.AddAttribute(43, "value", current);
                b.AddAttribute(44, "placeholder", Placeholder);
                b.AddAttribute(45, "disabled", !Enabled);
                b.AddAttribute(46, "readonly", Readonly);
                if (MaxLength >= 0) b.AddAttribute(47, "maxlength", MaxLength);
                b.AddAttribute(48, "oninput", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, e => current = Convert.ToString(e.Value)));
                b.AddAttribute(49, "onchange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, e => CommitAsync(Convert.ToString(e.Value))));
                b.CloseElement();
            }
            if (ShowCharCount)
            {
                b.OpenElement(50, "span");
                b.AddAttribute(51, "class", "e-rte-character-count");
                b.AddContent(52, MaxLength >= 0 ? $"{(current ?? string.Empty).Length} / {MaxLength}" : (current ?? string.Empty).Length.ToString());
                b.CloseElement();
            }
            b.CloseElement();
        }
    }
}
