/*
 * Shows a record counter such as "3 / 10", with back and forward arrows that move through a list
 * of ids by position. listCount supplies the total and the ids, and index is the current
 * zero-based position. Each arrow navigates to BaseRoute followed by the id at the new position,
 * wrapping at both ends. A style block sets the layout and flips the arrow row under right-to-left
 * text.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.ResponseDtos;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace EldeLin.Blazor.Shared.Components
{
    public class Navigation : ComponentBase
    {

        [Inject]
        public LanguageHelper languageHelper { get; set; }

        [Inject]
        public NavigationManager NavManager { get; set; }

        [Parameter]
        public ListCount listCount { get; set; }
        [Parameter]
        public int index { get; set; }

        [Parameter]
        public string BaseRoute { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Without listCount, neither the counter nor the arrows render, so the click handlers
            // that read it cannot run; the style block below is still emitted.
            if (listCount != null)
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "navigation");
                // index is zero-based, so position 0 is shown as 1.
                builder.AddContent(2, (index + 1).ToString());
                builder.AddContent(3, " / ");
                builder.AddContent(4, listCount.count.ToString());

                builder.OpenElement(6, "span");

                builder.OpenElement(7, "div");
                builder.AddAttribute(8, "class", "arrow");
                builder.AddAttribute(9, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, NavBack));
                builder.AddMarkupContent(10, "<i class=\"fa-solid fa-chevron-left\"></i>");
                builder.CloseElement();

                builder.OpenElement(12, "div");
                builder.AddAttribute(13, "class", "arrow");
                builder.AddAttribute(14, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, NavForward));
                builder.AddMarkupContent(15, "<i class=\"fa-solid fa-chevron-right\"></i>");
                builder.CloseElement();

                builder.CloseElement();
                builder.CloseElement();
            }

            builder.OpenElement(16, "style");
            builder.AddMarkupContent(17,
                "\n.navigation { display: flex; align-items: center; gap: 1rem; font-size: 1.3rem; color: #606060; }\n" +
                ".navigation span { display: flex; align-items: center; flex-direction: ");
            // Under right-to-left text the flex row is reversed, so the back arrow, first in
            // markup, shows on the right.
            builder.AddContent(18, languageHelper.IsRTL ? "row-reverse" : "row");
            builder.AddMarkupContent(19,
                "; box-shadow: 0px 0px 6px #00000029; }\n" +
                ".navigation span .arrow:first-child { border-radius: 0.3rem 0 0 0.3rem; }\n" +
                ".navigation span .arrow:last-child { border-radius: 0 0.3rem 0.3rem 0; }\n" +
                ".arrow { background: white; display: flex; align-items: center; justify-content: center; padding: 1rem; border: 1px solid #BCE0FD; }\n");
            builder.CloseElement();
        }

        public void NavBack()
        {
            // Wraps from the first position to the last: with count 5 and index 0 the target is 4,
            // and with index 3 it is 2. This needs count above 0 and ints holding at least count
            // ids.
            var AimedIndex = index == 0 ? listCount.count - 1 : index - 1;
            var IdForAimedIndex = listCount.ints[AimedIndex];

            NavManager.NavigateTo($"{BaseRoute}/{IdForAimedIndex}");
        }

        public void NavForward()
        {
            // Wraps from the last position to the first: with count 5 and index 4 the target is 0,
            // and the route becomes BaseRoute/ints[0].
            var AimedIndex = index == (listCount.count - 1) ? 0 : index + 1;
            var IdForAimedIndex = listCount.ints[AimedIndex];


            NavManager.NavigateTo($"{BaseRoute}/{IdForAimedIndex}");
        }
    }
}
