/*
 * Renders a colored summary card with a title and an amount followed by a currency suffix, plus an
 * optional count. The amount and count stay blurred until the user presses a Syncfusion eye
 * button, and the card ends in either a details link or a subtitle. The blur state lives in
 * showAmt, which starts false, so the figures begin hidden. ToggleHideAmount flips it, and the
 * button's click callback makes the component re-render. A trailing style block defines the blur
 * filter and flattens the round icon button.
 */
using EldeLin.Blazor.Shared.helper;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Buttons;

namespace EldeLin.Blazor.Shared.Components.Cards;

public class DashboardCard: ComponentBase
{
    [Parameter] public string Title { get; set; } = string.Empty;
    [Parameter] public string Amount { get; set; } = string.Empty;
    [Parameter] public string Count { get; set; } = string.Empty;
    [Parameter] public bool HaveMore { get; set; }
    [Parameter] public string curr { get; set; } = string.Empty;
    /// <summary>
    /// Only used as the link target when HaveMore is set.
    /// </summary>
    [Parameter] public string URL { get; set; } = "#";
    [Parameter] public string BackgroundColor { get; set; } = "#349884";
    [Parameter] public string TextColor { get; set; } = "white";
    [Parameter] public string ButtonTitle { get; set; } = string.Empty;
    [Parameter] public string SubTitle { get; set; } = string.Empty;
    [Parameter] public string AmountFontSize { get; set; } = "calc(1.35rem + 1vw)";
    [Parameter] public string TitleFontSize { get; set; } = "2.75rem";
    [Parameter] public string SubtitleFontSize { get; set; } = "2.3rem";
    [Parameter] public bool AmountIsBold { get; set; } = true;

    [CascadingParameter] public bool IsRTL { get; set; }

    /// <summary>
    /// Visibility of the figures, where false (the default) means blurred; it is not a parameter,
    /// so parent re-renders do not reset it.
    /// </summary>
    public bool showAmt { get; set; }
    public void ToggleHideAmount()
    {
        showAmt = !showAmt;
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "col");

        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "dashboard-card");
        builder.AddAttribute(5, "style", $"background:{BackgroundColor};color:{TextColor};");

        builder.OpenElement(7, "div");
        builder.AddAttribute(8, "class", "d-flex justify-content-between align-items-center");
        builder.OpenElement(10, "h2");
        builder.AddAttribute(11, "style", $"font-size: {TitleFontSize}; ");
        builder.AddContent(13, Title);
        builder.CloseElement();

        builder.OpenComponent<SfButton>(15);
        // Shows a slashed eye while the figures are visible and an open eye while they are
        // blurred.
        builder.AddAttribute(16, "IconCss", showAmt ? "fa-solid fa-eye-slash" : "fa-solid fa-eye");
        // RTL comes from the injected LanguageHelper here, while the arrow below uses the
        // cascading IsRTL.
        builder.AddAttribute(17, "EnableRtl", _languageHelper.IsRTL);
        builder.AddAttribute(18, "CssClass", "e-round e-small");
        builder.AddAttribute(19, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ToggleHideAmount));
        builder.CloseComponent();
        builder.CloseElement();

        builder.OpenElement(21, "h1");
        builder.AddAttribute(22, "style", "font-weight: " + (AmountIsBold ? "bold" : "normal") + $"; font-size: {AmountFontSize};");
        builder.OpenElement(24, "span");
        builder.AddAttribute(25, "class", showAmt ? "" : "blur");
        builder.AddContent(27, Amount);
        builder.CloseElement();
        // The currency text sits outside the blurred span, so it stays readable while the amount
        // is hidden.
        builder.AddContent(29, curr);
        if (!string.IsNullOrEmpty(Count))
        {
            // Count is nested inside the amount heading and blurred under the same flag.
            builder.OpenElement(30, "h1");
            builder.AddAttribute(31, "class", showAmt ? "" : "blur");
            builder.AddContent(33, Count);
            builder.CloseElement();
        }
        builder.CloseElement();

        // With HaveMore the card ends in a link to URL labelled ButtonTitle, its arrow pointing
        // left in RTL; otherwise it ends in the subtitle.
        if (HaveMore)
        {
            builder.OpenElement(34, "a");
            builder.AddAttribute(35, "href", URL);
            builder.OpenElement(37, "div");
            builder.AddAttribute(38, "class", "more-details");
            builder.OpenElement(40, "span");
            builder.AddContent(42, ButtonTitle);
            builder.CloseElement();
            builder.OpenElement(44, "i");
            builder.AddAttribute(45, "class", "fa-solid " + (IsRTL ? "fa-arrow-left" : "fa-arrow-right"));
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }
        else
        {
            builder.OpenElement(47, "h2");
            builder.AddAttribute(48, "style", $"font-size: {SubtitleFontSize}; text-align: left;");
            builder.AddContent(50, SubTitle);
            builder.CloseElement();
        }

        builder.CloseElement();
        builder.CloseElement();

        // Emitted after the card on every render; the .blur rule here supplies the filter behind
        // the class toggled above.
        builder.AddMarkupContent(52, "<style>\n    button.e-control.e-btn.e-lib.e-round.e-small.e-icon-btn {\n        border: none;\n        background-color: transparent !important;\n        box-shadow: none !important;\n        color: white;\n    }\n\n    .blur {\n        filter: blur(1rem);\n        -webkit-filter: blur(1rem);\n    }\n\n</style>");
    }

    #region Injects 

    [Inject] private LanguageHelper _languageHelper { get; set; }

    #endregion Injects
}
