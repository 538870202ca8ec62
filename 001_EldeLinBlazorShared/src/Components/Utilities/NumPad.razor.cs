/*
 * Renders an on-screen number pad with twelve keys in a three-column grid, followed by backspace
 * and clear buttons and a style block. Clicking a key reports it through NumKeyClicked, appends it
 * to Value and raises ValueChanged with the new text. Backspace and clear only raise their
 * callbacks and leave Value as it is, so the parent must make those edits and pass the result back
 * in.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System.Collections.Generic;

namespace EldeLin.Blazor.Shared.Components.Utilities
{
    public class NumPad : ComponentBase
    {
        [Parameter] public string Value { get; set; }
        
        [Parameter] public EventCallback<string> ValueChanged { get; set; }
        
        [Parameter] public EventCallback<string> NumKeyClicked { get; set; }
        
        [Parameter] public EventCallback ClearClicked { get; set; }
        [Parameter] public EventCallback BackSpaceClicked { get; set; }

        /// <summary>
        /// The order sets the grid layout, three per row: 1-2-3, 4-5-6, 7-8-9, then ".", "0" and
        /// "0.". The "0." key appends two characters, so "12" becomes "120.". Keys are appended
        /// without checks, so a second dot is kept as typed.
        /// </summary>
        public List<string> NumPadValues { get; set; } = new List<string> { "1", "2", "3", "4", "5", "6", "7", "8", "9",".", "0", "0." };

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "num-pad");
            foreach (var value in NumPadValues)
            {
                // The same sequence numbers repeat on every loop pass, which is how Blazor expects
                // loops to be written, because these numbers mark source positions for diffing.
                builder.OpenElement(2, "div");
                builder.AddAttribute(3, "class", "num");
                // The foreach variable is fresh on each pass, so every key's handler captures its
                // own key text.
                builder.AddAttribute(4, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => NumPadClicked(value)));
                builder.AddContent(5, value);
                builder.CloseElement();
            }
            builder.CloseElement();

            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "deletion-keys");
            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "button");
            // Only the parent's callback runs here; Value is not shortened.
            builder.AddAttribute(10, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => BackSpaceClicked.InvokeAsync()));
            builder.AddMarkupContent(11, "<i class=\"fa-solid fa-delete-left\"></i>");
            builder.CloseElement();
            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "class", "button");
            builder.AddAttribute(14, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ClearClicked.InvokeAsync()));
            builder.AddMarkupContent(15, "<i class=\"fa-solid fa-broom\"></i>");
            builder.CloseElement();
            builder.CloseElement();

            builder.AddMarkupContent(16,
                "<style>\n" +
                "\t.num-pad {\n" +
                "\t\tgrid-row: span 4;\n" +
                "\t\tdisplay: grid;\n" +
                "\t\tgrid-template-columns: repeat(3,1fr);\n" +
                "\t\tgrid-template-rows: repeat(4,1fr);\n" +
                "\t\tgap: 0.5rem;\n" +
                "\t\tcolor: #4D002F;\n" +
                "\t}\n\n" +
                "\t.num {\n" +
                "\t\tbackground-color: white;\n" +
                "\t\tcolor: #4D002F;\n" +
                "\t\tdisplay: flex;\n" +
                "\t\talign-items: center;\n" +
                "\t\tjustify-content: center;\n" +
                "\t\tfont-size: 3rem;\n" +
                "\t\tfont-weight: 600;\n" +
                "\t}\n\n" +
                "\t\t.num:hover {\n" +
                "\t\t\tbackground-color: #C6809E;\n" +
                "\t\t}\n\n" +
                "\t.deletion-keys {\n" +
                "\t\tdisplay: grid;\n" +
                "\t\tgrid-template-columns: repeat(2,1fr);\n" +
                "\t}\n\n" +
                "\t.button {\n" +
                "\t\tcolor: #B42563;\n" +
                "\t\tbackground: white;\n" +
                "\t\tdisplay: flex;\n" +
                "\t\tjustify-content: center;\n" +
                "\t\talign-items: center;\n" +
                "\t\tjustify-content: center;\n" +
                "\t\tgap: 1.5rem;\n" +
                "\t\tfont-size: 1.6rem;\n" +
                "\t\tfont-weight: 700;\n" +
                "\t}\n\n" +
                "\t\t.button:hover {\n" +
                "\t\t\tbackground-color: #C6809E;\n" +
                "\t\t}\n\n" +
                "\t\t.button i {\n" +
                "\t\t\tfont-size: 3rem;\n" +
                "\t\t}\n" +
                "</style>");
        }

        /// <summary>
        /// NumKeyClicked is raised before Value changes, and neither callback is awaited. A null
        /// Value concatenates as empty, so pressing "5" first gives "5".
        /// </summary>
        public void NumPadClicked(string Key)
        {
            NumKeyClicked.InvokeAsync(Key);
            Value += Key;
            ValueChanged.InvokeAsync(Value);
        }
    }
}
