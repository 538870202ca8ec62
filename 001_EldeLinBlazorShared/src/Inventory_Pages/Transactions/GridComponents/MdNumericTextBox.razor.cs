/*
 * Generic numeric editor component that holds the bound value, its range, its enabled and
 * read-only state, and change callbacks for its markup. Max and Min default to the full range of
 * int, double, byte or short, nullable or not, through GetNumericValue. ElementId reads and writes
 * ID, so either parameter sets the same element id. FocusTextBox focuses that element through a
 * JavaScript call only once per instance.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Inputs;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents
{
    public partial class MdNumericTextBox<TValue> : ComponentBase
    {
        [Parameter] public string ID { get; set; }
        [Parameter] public EventCallback<Microsoft.AspNetCore.Components.ChangeEventArgs> OnChange { get; set; }
        /// <summary>Some callers name the editor's id ElementId, key it by Key or hand its change handler as OnValueChange.</summary>
        [Parameter] public string ElementId { get => ID; set => ID = value; }
        [Parameter] public string Key { get; set; }
        [Parameter] public EventCallback<Microsoft.AspNetCore.Components.ChangeEventArgs> OnValueChange { get; set; }
        [Parameter] public TValue Value { get; set; }
        [Parameter] public EventCallback<TValue> ValueChanged { get; set; }
        [Parameter] public bool Enabled { get; set; } = true;
        [Parameter] public bool ReadOnly { get; set; }
        /// <summary>
        /// Computed when each instance is created, so for byte? the default Max is 255 and Min is
        /// 0.
        /// </summary>
        [Parameter] public TValue Max { get; set; } = GetNumericValue<TValue>("MaxValue");
        [Parameter] public TValue Min { get; set; } = GetNumericValue<TValue>("MinValue");

        [Inject] private IJSRuntime JSRuntime { get; set; }
        /// <summary>
        /// Set only after the interop call succeeds and never cleared here, so a later FocusTextBox
        /// call does nothing.
        /// </summary>
        private bool ElementFocused { get; set; }

        public async Task FocusTextBox()
        {
            // If the interop call throws, the exception is swallowed and the flag stays false, so
            // the next call tries again.
            try
            {
                if (!ElementFocused)
                {
                    await JSRuntime.InvokeVoidAsync("onTextFocus", ID);
                    ElementFocused = true;
                }
            }
            catch (Exception) { }
        }

        public static T GetNumericValue<T>(string value)
        {
            // Unwraps Nullable so that int? matches the int branch below.
            var t = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);

            if (string.Equals(value, "MinValue", StringComparison.OrdinalIgnoreCase))
            {
                if (t == typeof(int))
                    return (T)(object)int.MinValue;
                if (t == typeof(double))
                    return (T)(object)double.MinValue;
                if (t == typeof(byte))
                    return (T)(object)byte.MinValue;
                if (t == typeof(short))
                    return (T)(object)short.MinValue;
            }
            else if (string.Equals(value, "MaxValue", StringComparison.OrdinalIgnoreCase))
            {
                if (t == typeof(int))
                    return (T)(object)int.MaxValue;
                if (t == typeof(double))
                    return (T)(object)double.MaxValue;
                if (t == typeof(byte))
                    return (T)(object)byte.MaxValue;
                if (t == typeof(short))
                    return (T)(object)short.MaxValue;
            }

            // Any other type or name returns default(T), which is null for nullable T.
            return default!;
        }
    }
}
