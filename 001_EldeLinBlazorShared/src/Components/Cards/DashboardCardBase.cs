/*
 * Lays out child cards in a responsive row and cascades IsRTL as a bool to every descendant, so
 * nested components can read the text direction without it being passed to each one.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.Components.Cards
{
    public class DashboardCardBase : ComponentBase
    {
        [Parameter] public RenderFragment Cards { get; set; }
        [Parameter] public bool IsRTL { get; set; }
        [Parameter] public int CardByRow { get; set; } = 4;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<CascadingValue<bool>>(0);
            builder.AddAttribute(1, "Value", IsRTL);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)RenderCards);
            builder.CloseComponent();
        }

        private void RenderCards(RenderTreeBuilder builder)
        {
            // Small screens get half the per-row count by integer division: CardByRow 4 gives
            // row-cols-sm-2, 3 gives row-cols-sm-1, and 1 gives row-cols-sm-0.
            string rowClass = "row row-cols-xl-" + CardByRow + " row-cols-lg-" + CardByRow
                + " row-cols-sm-" + (CardByRow / 2) + " row-cols-xs-1 row-cols-1";

            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", rowClass);
            builder.AddContent(5, Cards);
            builder.CloseElement();
        }
    }
}
