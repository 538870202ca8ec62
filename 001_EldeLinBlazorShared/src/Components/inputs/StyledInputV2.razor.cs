/*
 * Text input that registers itself in a list cascaded from an ancestor and checks its text against
 * regular-expression rules. Setting Value raises ValueChanged only when the text differs, and
 * Validate runs every rule, stores the combined result in IsValid and re-renders.
 */
using Microsoft.AspNetCore.Components;

using System.Text.RegularExpressions;

using EldeLin.Blazor.Shared.helper;

using Syncfusion.Blazor.Inputs;

namespace EldeLin.Blazor.Shared.Components.inputs
{
    public partial class StyledInputV2 : ComponentBase
    {
        [CascadingParameter]
        public List<StyledInputV2> Inputs { get; set; }

        [Parameter]
        public InputType Type { get; set; }
        [Parameter]
        public bool isDisabled { get; set; }
        [Parameter]
        public string Label { get; set; }
        [Parameter]
        public RenderFragment Template { get; set; }

        [Parameter]
        public bool Required { get; set; }

        [Parameter]
        public EventCallback OnChange { get; set; }

        private string _value { get; set; } = string.Empty;
        [Parameter]
        public string Value
        {
            get => _value;
            set
            {
                // Assigning the same text again raises no ValueChanged, so the parent is notified
                // only of real changes.
                if (_value == value) return;

                _value = value;

                ValueChanged.InvokeAsync(value);
            }
        }
        [Parameter]
        public EventCallback<string> ValueChanged { get; set; }

        [Parameter]
        public IEnumerable<Validation> Validations { get; set; } = new List<Validation>();

        [Parameter]
        public Dictionary<String, String> langDictionary { get; set; } = new Dictionary<string, string>();

        public bool IsValid { get; set; } = true;

        protected override void OnInitialized()
        {
            // Requires an ancestor to cascade the list; without it Inputs is null and this throws.
            Inputs.Add(this);
        }

        public void Validate()
        {
            foreach (var validation in Validations)
            {
                validation.Validate(Value);

            }
            // True only when every rule passed; an empty Validations list counts as valid.
            IsValid = Validations.All(v => v.IsValid);
            StateHasChanged();

        }

        public class Validation
        {
            public string ValidationMessage { get; set; } = string.Empty;
            public string Regex { get; set; } = string.Empty;
            private bool _isValid { get; set; } = true;
            public bool IsValid { get => _isValid; }

            public bool Validate(string Value)
            {
                var regex = new Regex(Regex);
                // Match succeeds if the pattern occurs anywhere in the text unless it is anchored,
                // e.g. "\d" accepts "a1"; a null Value throws.
                _isValid = regex.Match(Value).Success;

                return IsValid;
            }
        }
    }
}
