/*
 * Renders a coloured dashboard tile with a title, an optional large figure, and then either a
 * "more details" link or a subtitle, building the output directly in the render tree from its
 * parameters. BuildRenderTree chooses which branch to emit from the parameter values, and the
 * cascading IsRTL flag only changes the link's arrow. HandleClick passes Input to the
 * OnClickAction callback.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using EldeLin.Application.Shared;
using EldeLin.Blazor.Shared.helper;

namespace EldeLin.Blazor.Shared.CustomerRelationships.Components
{
    public class CrmDashboardCard : ComponentBase
    {
        /// <summary>
        /// Valueless attribute added to every element this component emits and to the trailing
        /// style tag, so all of its output carries the same marker.
        /// </summary>
        private const string ScopeAttribute = "b-tros83nvfj";

        [Parameter]
        public string Title { get; set; } = string.Empty;

        [Parameter]
        public string Figure { get; set; } = string.Empty;

        [Parameter]
        public bool HaveMore { get; set; } = false;

        [Parameter]
        public bool FixedHeight { get; set; } = true;

        // Font size for the title
        [Parameter]
        public string TitleFontSize { get; set; } = "2.75rem";

        // URL for the anchor tag
        [Parameter]
        public string URL { get; set; } = "#";

        // Input value for the OnClickAction EventCallback
        [Parameter]
        public int Input { get; set; } = 1;

        // Background color
        [Parameter]
        public string BackgroundColor { get; set; } = "#349884";

        // Text color
        [Parameter]
        public string TextColor { get; set; } = "white";

        // Button title
        [Parameter]
        public string ButtonTitle { get; set; } = string.Empty;

        [Parameter]
        public string SubTitle { get; set; } = string.Empty;



        // Font weight of the figure
        [Parameter]
        public bool FigureIsBold { get; set; } = true;

        // Font size for the subtitle
        [Parameter]
        public string SubtitleFontSize { get; set; } = "2.3rem";

        // Font size for the figure
        [Parameter]
        public string FigureFontSize { get; set; } = "calc(1.35rem + 1vw)";

        // EventCallback for the button action
        [Parameter]
        public EventCallback<int> OnClickAction { get; set; } = EventCallback<int>.Empty;

        /// <summary>
        /// Set from an ancestor's cascading value. With no cascading value it stays false and the
        /// arrow points right.
        /// </summary>
        [CascadingParameter]
        public bool IsRTL { get; set; } = false;

        [Inject]
        private LanguageHelper _languageHelper { get; set; }

        /// <summary>
        /// Sequence numbers are fixed literals so Blazor's diffing can match each frame across
        /// renders. Each branch uses its own numbers, so edits should keep every position's number
        /// unique.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "col");
            builder.AddAttribute(2, ScopeAttribute);
            builder.OpenElement(3, "div");
            // With FixedHeight true the class is "dashboard-card card-height". With false it is
            // "dashboard-card " with a trailing space.
            builder.AddAttribute(4, "class", "dashboard-card " + (FixedHeight ? "card-height" : ""));
            // Both colours go into one inline style. With the defaults this gives
            // "background:#349884;color:white;".
            builder.AddAttribute(5, "style", "background:" + BackgroundColor + ";color:" + TextColor + ";");
            builder.AddAttribute(6, ScopeAttribute);

            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "d-flex justify-content-left");
            builder.AddAttribute(9, ScopeAttribute);
            builder.OpenElement(10, "h2");
            builder.AddAttribute(11, "style", "font-size: " + TitleFontSize + "; ");
            builder.AddAttribute(12, ScopeAttribute);
            builder.AddContent(13, Title);
            builder.CloseElement();
            builder.CloseElement();

            // The outer h1 is always emitted, even when Figure is empty, and it carries the weight
            // and size, which the inner h1 inherits. Example: FigureIsBold false with the default
            // size gives "font-weight: normal; font-size: calc(1.35rem + 1vw);".
            builder.OpenElement(14, "h1");
            builder.AddAttribute(15, "style", "font-weight: " + (FigureIsBold ? "bold" : "normal") + "; font-size: " + FigureFontSize + ";");
            builder.AddAttribute(16, ScopeAttribute);
            // Only a non-null, non-empty Figure gets the inner element. Otherwise the outer h1
            // stays empty but still occupies its place in the layout.
            if (!string.IsNullOrEmpty(Figure))
            {
                builder.OpenElement(17, "h1");
                builder.AddAttribute(18, "style", "font-weight: inherit; font-size: inherit;");
                builder.AddAttribute(19, ScopeAttribute);
                builder.AddContent(20, Figure);
                builder.CloseElement();
            }
            builder.CloseElement();

            if (HaveMore)
            {
                builder.OpenElement(21, "a");
                builder.AddAttribute(22, "href", URL);
                builder.AddAttribute(23, ScopeAttribute);
                builder.OpenElement(24, "div");
                builder.AddAttribute(25, "class", "more-details");
                builder.AddAttribute(26, ScopeAttribute);
                builder.OpenElement(27, "span");
                builder.AddAttribute(28, ScopeAttribute);
                builder.AddContent(29, ButtonTitle);
                builder.CloseElement();
                builder.OpenElement(31, "i");
                // The arrow follows reading direction: left for right-to-left layouts, right
                // otherwise.
                builder.AddAttribute(32, "class", "fa-solid " + (IsRTL ? "fa-arrow-left" : "fa-arrow-right"));
                builder.AddAttribute(33, ScopeAttribute);
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }
            else
            {
                builder.OpenElement(34, "h2");
                builder.AddAttribute(35, "style", "font-size: " + SubtitleFontSize + "; text-align: left;");
                builder.AddAttribute(36, ScopeAttribute);
                builder.AddContent(37, SubTitle);
                builder.CloseElement();
            }

            // These two calls close the card div and the outer column div opened at the top. Every
            // OpenElement must be balanced before the markup is appended.
            builder.CloseElement();
            builder.CloseElement();
            // Added after the column closes, so the style block is a sibling of the tile, not
            // inside it. It makes small round icon buttons borderless and transparent with white
            // text.
            builder.AddMarkupContent(39, "<style b-tros83nvfj>\n    button.e-control.e-btn.e-lib.e-round.e-small.e-icon-btn {\n        border: none;\n        background-color: transparent !important;\n        box-shadow: none !important;\n        color: white;\n    }\n</style>");
        }

        /// <summary>
        /// Awaits the callback with the current Input. With no handler bound, the empty
        /// EventCallback completes without doing anything.
        /// </summary>
        public async Task HandleClick()
        {
            await OnClickAction.InvokeAsync(Input);
        }
    }

}
