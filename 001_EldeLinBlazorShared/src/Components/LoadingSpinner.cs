/*
 * Renders a dual-ring spinner either as a bare element for button use or centred inside a
 * full-screen container.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using EldeLin.Blazor.Shared.Components.inputs;

namespace EldeLin.Blazor.Shared.Components
{
    public class LoadingSpinner : ComponentBase
    {
        private const string ScopeAttribute = "b-tyol3kxx3h";

        [Parameter] public bool White { get; set; }
        [Parameter] public MdButton.LoadingTypes LoadingType { get; set; } = MdButton.LoadingTypes.Button;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // When `White` is false the class string ends with a trailing space, which has no
            // effect on which classes apply.
            var ringClass = "lds-dual-ring " + (White ? "white" : "");

            // The button variant returns early with a single div; every other `LoadingType` value
            // takes the full-screen path.
            if (LoadingType == MdButton.LoadingTypes.Button)
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", ringClass);
                builder.AddAttribute(2, ScopeAttribute);
                builder.CloseElement();
                return;
            }

            // The two branches use distinct sequence numbers, 0 to 2 and 3 to 10, so switching
            // `LoadingType` replaces the elements instead of diffing one layout against the other.
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "fullscreen-spinner-container");
            builder.AddAttribute(5, ScopeAttribute);
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, ScopeAttribute);
            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", ringClass);
            builder.AddAttribute(10, ScopeAttribute);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
