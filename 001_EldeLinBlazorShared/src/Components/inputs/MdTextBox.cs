/*
 * Renders a plain input or textarea whose text is sent to the parent on every input event, while
 * the browser's change event is passed straight to OnChange. Value is updated locally before
 * ValueChanged runs, so the next render writes back the typed text even when the parent does not
 * bind it.
 */
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.Components.inputs
{
    /// <summary>
    /// Text box of the screens: one line, or a text area when Multiline. Each keystroke updates
    /// Value through ValueChanged; OnChange follows when the box is left with a changed value.
    /// </summary>
    public class MdTextBox : ComponentBase
    {
        [Parameter]
        public string Value { get; set; }

        [Parameter]
        public EventCallback<string> ValueChanged { get; set; }

        [Parameter]
        public EventCallback<Microsoft.AspNetCore.Components.ChangeEventArgs> OnChange { get; set; }

        [Parameter]
        public int MaxLength { get; set; }

        [Parameter]
        public bool Enabled { get; set; } = true;

        [Parameter]
        public bool Multiline { get; set; }

        [Parameter]
        public string Placeholder { get; set; }

        [Parameter]
        public string CssClass { get; set; } = string.Empty;

        private async Task HandleInput(Microsoft.AspNetCore.Components.ChangeEventArgs args)
        {
            Value = args.Value?.ToString();
            await ValueChanged.InvokeAsync(Value);
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, Multiline ? "textarea" : "input");
            // With an empty CssClass the trailing space is trimmed, leaving just md-textbox.
            builder.AddAttribute(1, "class", ("md-textbox " + CssClass).Trim());
            if (!Multiline)
            {
                builder.AddAttribute(2, "type", "text");
            }
            // A MaxLength of zero or less leaves the field without a length limit.
            if (MaxLength > 0)
            {
                builder.AddAttribute(3, "maxlength", MaxLength);
            }
            builder.AddAttribute(4, "placeholder", Placeholder);
            // The disabled attribute is rendered only when Enabled is false.
            builder.AddAttribute(5, "disabled", !Enabled);
            builder.AddAttribute(6, "value", Value);
            builder.AddAttribute(7, "oninput", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, HandleInput));
            builder.AddAttribute(8, "onchange", OnChange);
            builder.CloseElement();
        }
    }
}
