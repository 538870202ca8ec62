/*
 * Shows one partner as a card: a highlighted header with the name, then separate sections for
 * code, phone and mobile, and email, all read from the PartnerCardview parameter. The card body is
 * built through two nested render fragments, the card's content fragment and RenderContent. After
 * the card, the component writes a raw style block that defines the card and header classes. Each
 * instance writes its own copy of that block, so a page with many cards carries the same styles
 * many times.
 */
using EldeLin.Blazor.Shared.ViewModels;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Cards;

namespace EldeLin.Blazor.Shared.Components.Cards
{
    public class PartnerCard:ComponentBase
    {
        /// <summary>
        /// This is written as raw markup, not encoded text. Besides the card classes, it makes the
        /// tbody of any element with id EmployeesGrid a grid of auto-fit columns at least 185px
        /// wide, and makes each row inside it a wrapping flex box.
        /// </summary>
        private const string CardStyles = "<style>\n    /* Card View */\n    .card-style {\n        border: 1px solid #31D5FE;\n        border-radius: 0.5rem;\n        /*background-color: #E0F8FE;*/\n        padding: 5px;\n    }\n\n    #EmployeesGrid tbody .e-row {\n        display: flex;\n        flex-wrap: wrap;\n        width: 100%;\n        height: 100%;\n        padding: 10px;\n        background: white;\n    }\n\n    #EmployeesGrid td {\n        width: 100%;\n    }\n\n    #EmployeesGrid tbody {\n        display: grid;\n        width: 100%;\n        height: 100%;\n        padding: 10px;\n        background: white;\n        max-width: 100%;\n        grid-template-columns: repeat(auto-fit, minmax(185px,1fr));\n        grid-template-rows: 1fr;\n    }\n\n    .col-Header {\n        border: 1px solid #31D5FE;\n        border-radius: 0.5rem;\n        background-color: white;\n        /*width: 180px;*/\n        padding: 3px;\n        color: #007FEB;\n        background-color: #E0F8FE;\n    }\n</style>";

        [Parameter]
        public PartnerCardView PartnerCardview { get; set; } = new PartnerCardView();

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            // display: contents removes this wrapper's own box, so the card takes part directly in
            // whatever layout the parent element uses.
            builder.AddAttribute(1, "style", " display: contents;");

            builder.OpenComponent<SfCard>(2);
            builder.AddAttribute(3, "CssClass", "card-style");
            builder.AddAttribute(4, "ChildContent", (RenderFragment)(cardBuilder =>
            {
                cardBuilder.OpenComponent<CardContent>(5);
                cardBuilder.AddAttribute(6, "ChildContent", (RenderFragment)RenderContent);
                cardBuilder.CloseComponent();
            }));
            builder.CloseComponent();

            builder.CloseElement();
            // Sequence numbers 5 to 34 are used inside the nested fragments, so the markup after
            // the card continues at 35.
            builder.AddMarkupContent(35, "\n");
            builder.AddMarkupContent(36, CardStyles);
        }

        private void RenderContent(RenderTreeBuilder builder)
        {
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "col-Header");
            builder.OpenElement(9, "h4");
            builder.AddAttribute(10, "style", "font-weight: bold; color:#007FEB; padding: 2rem;");
            // Values go through AddContent, so they are written as encoded text.
            builder.AddContent(11, PartnerCardview.Name);
            builder.CloseElement();
            builder.CloseElement();

            builder.AddMarkupContent(12, "\n            ");
            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "class", "grid-container5");
            builder.AddAttribute(15, "style", "padding-top: 1rem;");
            builder.OpenElement(16, "div");
            builder.OpenElement(17, "h4");
            builder.AddContent(18, PartnerCardview.Code);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.AddMarkupContent(19, "\n            ");
            builder.OpenElement(20, "div");
            builder.AddAttribute(21, "class", "grid-container5");
            builder.AddAttribute(22, "style", "padding-top: 1rem;");
            builder.OpenElement(23, "div");
            builder.OpenElement(24, "h4");
            builder.AddContent(25, PartnerCardview.Phone);
            // Non-breaking spaces keep the slash between phone and mobile from starting a new
            // line.
            builder.AddContent(26, " \u00A0/\u00A0 ");
            builder.AddContent(27, PartnerCardview.Mobile);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.AddMarkupContent(28, "\n            ");
            builder.OpenElement(29, "div");
            builder.AddAttribute(30, "class", "grid-container5");
            builder.AddAttribute(31, "style", "padding-top: 1rem;");
            builder.OpenElement(32, "div");
            builder.OpenElement(33, "h4");
            builder.AddContent(34, PartnerCardview.Email);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
