/*
 * Renders a div around the caller's barcode inputs and, while ShouldGenerate is set, a button that
 * creates a random EAN-13 code. The button is disabled once Barcode holds any non-blank text, and
 * Generate checks the same condition again, so an existing code is never replaced. A new code is
 * stored locally and then raised through BarcodeChanged, which lets a parent bind Barcode two-way.
 */
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.Components.inputs
{
    /// <summary>
    /// Wraps the fields of a barcode in a block with a button that fills an empty Barcode with a
    /// new EAN-13 number, while ShouldGenerate. The product's Text is shown as the button's tip.
    /// </summary>
    public class BarcodeFieldGenerator : ComponentBase
    {
        [Parameter]
        public string Barcode { get; set; }

        [Parameter]
        public EventCallback<string> BarcodeChanged { get; set; }

        [Parameter]
        public string Text { get; set; }

        [Parameter]
        public string Class { get; set; }

        [Parameter]
        public bool ShouldGenerate { get; set; } = true;

        [Parameter]
        public RenderFragment ChildContent { get; set; }

        [Parameter(CaptureUnmatchedValues = true)]
        public Dictionary<string, object> AdditionalAttributes { get; set; }

        /// <summary>
        /// Twelve random digits and the EAN-13 check digit.
        /// </summary>
        public static string NewEan13()
        {
            var digits = Enumerable.Range(0, 12).Select(_ => Random.Shared.Next(0, 10)).ToList();
            // The first digit is drawn again from 1 to 9, so a code never starts with zero; the
            // other eleven digits run from 0 to 9.
            digits[0] = Random.Shared.Next(1, 10);
            // Digits at even indexes weigh 1 and those at odd indexes weigh 3. For 123456789012
            // the sum is 26 + 3 × 22 = 92, so the check digit is (10 − 2) % 10 = 8 and the code is
            // 1234567890128. The outer % 10 turns a sum ending in 0 into check digit 0 rather than
            // 10.
            int sum = digits.Select((d, i) => i % 2 == 0 ? d : d * 3).Sum();
            digits.Add((10 - sum % 10) % 10);
            return string.Concat(digits);
        }

        private async Task Generate()
        {
            if (!ShouldGenerate || !string.IsNullOrWhiteSpace(Barcode))
                return;
            Barcode = NewEan13();
            await BarcodeChanged.InvokeAsync(Barcode);
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            // The explicit class comes after the captured attributes, so it takes precedence over
            // a class passed among them.
            builder.AddMultipleAttributes(1, AdditionalAttributes);
            builder.AddAttribute(2, "class", Class);
            builder.AddContent(3, ChildContent);
            if (ShouldGenerate)
            {
                builder.OpenElement(4, "button");
                builder.AddAttribute(5, "type", "button");
                builder.AddAttribute(6, "class", "e-btn e-flat barcode-generate");
                builder.AddAttribute(7, "title", Text);
                // A false value leaves the attribute out, so the button can only be clicked while
                // Barcode is blank.
                builder.AddAttribute(8, "disabled", !string.IsNullOrWhiteSpace(Barcode));
                builder.AddAttribute(9, "onclick", EventCallback.Factory.Create(this, Generate));
                builder.AddContent(10, "|||");
                builder.CloseElement();
            }
            builder.CloseElement();
        }
    }
}
