using System.Globalization;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.Components.inputs
{
    /// <summary>
    /// Text input of an amount: shows Value with two decimals and sets it when the box is left
    /// with a number (in the current culture or invariant); other text keeps the last value.
    /// </summary>
    public class CurrencyInputDecimal : ComponentBase
    {
        [Parameter]
        public decimal Value { get; set; }

        [Parameter]
        public EventCallback<decimal> ValueChanged { get; set; }

        [Parameter(CaptureUnmatchedValues = true)]
        public Dictionary<string, object> AdditionalAttributes { get; set; }

        private async Task Changed(Microsoft.AspNetCore.Components.ChangeEventArgs args)
        {
            string text = args.Value?.ToString()?.Trim() ?? "";
            if (decimal.TryParse(text, NumberStyles.Number | NumberStyles.AllowCurrencySymbol, CultureInfo.CurrentCulture, out var amount)
                || decimal.TryParse(text, NumberStyles.Number, CultureInfo.InvariantCulture, out amount))
            {
                Value = amount;
                await ValueChanged.InvokeAsync(Value);
            }
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "input");
            builder.AddMultipleAttributes(1, AdditionalAttributes);
            builder.AddAttribute(2, "value", Value.ToString("N2", CultureInfo.CurrentCulture));
            builder.AddAttribute(3, "onchange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, Changed));
            builder.CloseElement();
        }
    }
}
