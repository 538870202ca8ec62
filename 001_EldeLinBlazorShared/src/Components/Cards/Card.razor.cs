/*
 * Renders a configurable dashboard card by building the render tree by hand. The card is a colored
 * box showing either a formatted amount with title and subtitle or caller-supplied child content,
 * plus an optional icon, an optional eye toggle that blurs figures and an optional
 * month-over-month percentage row. OnParametersSet runs before each render to apply the Theme1
 * preset and reset the blur state from HiddenAmount, and BuildRenderTree reads those adjusted
 * fields. The injected NavigationManager handles clicks on the card, and the injected
 * LanguageHelper drives the Arabic label lookup and the eye icon's RTL class.
 */
using EldeLin.Blazor.Shared.helper;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace EldeLin.Blazor.Shared.Components.Cards;

public class Card : ComponentBase
{
    [CascadingParameter] public bool IsRTL { get; set; }
    [Parameter] public RenderFragment ChildContent { get; set; }

    #region CSS
    [Parameter] public string BoxShadow { get; set; } = "0 0.4rem 0.6rem #888888";
    [Parameter] public string BorderRadius { get; set; } = "1.5rem";
    [Parameter] public string BackgroundColor { get; set; } = "#349884";
    [Parameter] public string TextColor { get; set; } = "white";
    [Parameter] public string SecondColor { get; set; } = string.Empty;
    [Parameter] public string Icon { get; set; } = string.Empty;
    [Parameter] public string Amount { get; set; } = string.Empty;
    [Parameter] public double AmountDouble { get; set; }
    [Parameter] public bool HeadingFirst { get; set; } = false;
    [Parameter] public bool OnlyDesktop { get; set; } = false;
    [Parameter] public bool ShowIconHeading { get; set; } = false;
    [Parameter] public string Title { get; set; } = string.Empty;
    [Parameter] public string SubTitle { get; set; } = string.Empty;
    [Parameter] public string Url { get; set; } = string.Empty;
    [Parameter] public string TitleSize { get; set; } = "3rem";
    [Parameter] public string SubTitleSize { get; set; } = "3rem";
    [Parameter] public string Height { get; set; } = "17.5rem";
    [Parameter] public string Padding { get; set; } = "1.5rem";
    [Parameter] public string IconSize { get; set; } = "15rem";
    [Parameter] public string Currency { get; set; } = string.Empty;
    /// <summary>
    /// HiddenAmount both enables the eye toggle and sets the starting blur, while isHiddenAmount is
    /// the live toggled state that the blur classes read.
    /// </summary>
    [Parameter] public bool HiddenAmount { get; set; } = false;
    [Parameter] public bool isHiddenAmount { get; set; } = false;
    #endregion
    /// <summary>
    /// When set, a comparison row is rendered with the percentage change from this value to
    /// AmountDouble, and with this value labelled as last month.
    /// </summary>
    [Parameter] public double? BeforeAmount { get; set; }
    [Parameter] public bool IsGood { get; set; }

    #region Theme
    [Parameter] public Themes? Theme { get; set; }

    /// <summary>
    /// Lookup table used by Translate only when the language code is Arabic; the key doubles as the
    /// English text.
    /// </summary>
    public Dictionary<string, string> Lang { get; set; } = new()
    {
        {"Last month" , "الشهر الماضي"},
    };

    public enum Themes
    {
        Theme1,
    }

    /// <summary>
    /// Theme1 overwrites the incoming values of these six style parameters on every parameter
    /// update, so with that theme whatever the parent passes for them has no effect.
    /// </summary>
    protected override void OnParametersSet()
    {
        if (Theme == Themes.Theme1)
        {
            BackgroundColor = "white";
            IconSize = "calc(4.5rem + 1vh)";
            BoxShadow = "0 0 1rem #888888";
            BorderRadius = "0.5rem";
            SecondColor = "black";
            TitleSize = "calc(1rem + 1vh)";
        }
        // Runs on every parameter update, so an eye-icon toggle is reset to HiddenAmount whenever
        // the parent re-renders this card.
        isHiddenAmount = HiddenAmount;
    }
    #endregion

    /// <summary>
    /// Does nothing without a Url; otherwise it navigates client-side without forcing a reload and
    /// adds a history entry instead of replacing the current one.
    /// </summary>
    public void HandleClick()
    {
        if (!string.IsNullOrEmpty(Url))
        {
            NavigationManager.NavigateTo(Url, false, false);
        }
    }
    private string Translate(string key)
    {
        // ToLower makes the check case-insensitive, so "AR" also selects Arabic; GetValueOrDefault
        // returns null for a key missing from Lang, while every other language gets the key back
        // unchanged.
        if (_languageHelper.LangCode.ToLower() == "ar")
        {
            return Lang.GetValueOrDefault(key);
        }
        return key;
    }

    /// <summary>
    /// Sequence numbers are fixed per source position so the renderer can diff successive renders;
    /// the two content branches use distinct numbers, and any added element needs its own unused
    /// number.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "col");

        builder.OpenElement(3, "div");
        // Class string built from flags: with OnlyDesktop false and a Url set it becomes
        // "dashboard-card  pointer-cursor", the empty middle slot leaving a double space.
        builder.AddAttribute(4, "class", "dashboard-card " + (OnlyDesktop ? "dashboard-card-hide" : "") + " " + (!string.IsNullOrEmpty(Url) ? "pointer-cursor" : ""));
        builder.AddAttribute(5, "id", "resizableBox");
        builder.AddAttribute(6, "style", $"padding: {Padding}; height: {Height}; background:{BackgroundColor}; color:{TextColor} !important; border-radius: {BorderRadius}; box-shadow: {BoxShadow}; position:relative;");
        builder.AddAttribute(7, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleClick));

        // The icon is drawn once: here as a free-standing icon, or, when ShowIconHeading is set,
        // inside the heading column below together with Title.
        if (Icon != string.Empty && !ShowIconHeading)
        {
            builder.OpenElement(9, "i");
            builder.AddAttribute(10, "class", Icon + " icon-style");
            builder.CloseElement();
        }

        if (ShowIconHeading)
        {
            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "style", "display: flex; flex-direction: column; justify-content: center; align-items: center; width: 35%; gap: 1rem;");
            builder.OpenElement(15, "i");
            builder.AddAttribute(16, "class", Icon + " icon-style");
            builder.CloseElement();
            builder.OpenElement(19, "h1");
            builder.AddAttribute(20, "style", $"font-size:{TitleSize}; text-align: center;");
            builder.AddContent(22, Title);
            builder.CloseElement();
            builder.CloseElement();
        }

        builder.OpenElement(23, "div");
        builder.AddAttribute(24, "style", $"color:{SecondColor}; width:100%;");

        if (HiddenAmount)
        {
            builder.OpenElement(26, "i");
            builder.AddAttribute(27, "class", (isHiddenAmount ? "fa-regular fa-eye-slash" : "fa-regular fa-eye") + " eye-icon " + (_languageHelper.IsRTL ? "eye-icon-rtl" : ""));
            // Flips only the local blur flag; because the callback targets this component, Blazor
            // re-renders it after the click, swapping the eye icon and the blur classes.
            builder.AddAttribute(28, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { isHiddenAmount = !isHiddenAmount; }));
            builder.CloseElement();
        }

        // Without child content the card lays out amount and title itself, ordered by
        // HeadingFirst; with child content it shows Title and SubTitle above the supplied markup.
        if (ChildContent == null)
        {
            if (HeadingFirst)
            {
                builder.OpenElement(30, "h1");
                builder.AddAttribute(31, "class", "title-style");
                builder.AddContent(33, Title);
                builder.CloseElement();
            }

            builder.OpenElement(34, "h1");
            builder.AddAttribute(35, "style", $"color: {TextColor};");
            builder.AddAttribute(36, "class", (isHiddenAmount ? "blur" : "") + " amount-style");
            // Example: Amount empty, AmountDouble 1234.5 and Currency "$" give "1,234.50$" under
            // an en-US culture, since the N2 separators follow the current culture.
            builder.AddContent(38, Amount == string.Empty ? AmountDouble.ToString("N2") + Currency : Amount);
            builder.CloseElement();

            if (!HeadingFirst)
            {
                builder.OpenElement(39, "h1");
                builder.AddAttribute(40, "class", "title-style");
                builder.AddContent(42, Title);
                builder.CloseElement();
            }

            // SubTitle defaults to an empty string, not null, so this heading is emitted even when
            // no subtitle was given.
            if (SubTitle != null)
            {
                builder.OpenElement(43, "h2");
                builder.AddAttribute(44, "style", $"font-size:{SubTitleSize};");
                builder.AddContent(46, SubTitle);
                builder.CloseElement();
            }
        }
        else
        {
            builder.OpenElement(47, "div");
            builder.AddAttribute(48, "style", "flex-grow: 0.5;");
            if (Title != null)
            {
                builder.OpenElement(50, "h1");
                builder.AddAttribute(51, "style", $"font-size:{TitleSize};");
                builder.AddContent(53, Title);
                builder.CloseElement();
            }
            if (SubTitle != null)
            {
                builder.OpenElement(54, "h2");
                builder.AddAttribute(55, "style", $"font-size:{SubTitleSize};");
                builder.AddContent(57, SubTitle);
                builder.CloseElement();
            }
            builder.OpenElement(58, "div");
            // The child content gets the same blur as the amount while hidden.
            builder.AddAttribute(59, "class", isHiddenAmount ? "blur" : "");
            builder.AddContent(61, ChildContent);
            builder.CloseElement();
            builder.CloseElement();
        }

        if (BeforeAmount.HasValue)
        {
            // Relative change in percent, dividing by 1 instead of 0 when there was no previous
            // amount. Example: AmountDouble 120 and BeforeAmount 100 give (20 / 100) * 100 = 20,
            // shown as "20.00%"; BeforeAmount 0 and AmountDouble 50 give 5000.
            double percentage = ((AmountDouble - BeforeAmount) / (BeforeAmount == 0 ? 1 : BeforeAmount) * 100).GetValueOrDefault();
            string upColor = IsGood ? "#ef3e3e" : "#1abc9c";
            string downColor = IsGood ? "#1abc9c" : "#ef3e3e";

            builder.OpenElement(62, "div");
            builder.AddAttribute(63, "class", "d-flex align-items-center gap-2 " + (isHiddenAmount ? "blur" : ""));
            // A change of exactly zero falls into the else branch and is shown with the down
            // arrow.
            if (percentage > 0)
            {
                builder.OpenElement(65, "i");
                builder.AddAttribute(66, "class", "fa-solid fa-circle-up");
                builder.AddAttribute(67, "style", $"color:{upColor}; font-size: calc(.7rem + 1vh);");
                builder.CloseElement();
            }
            else
            {
                builder.OpenElement(69, "i");
                builder.AddAttribute(70, "class", "fa-solid fa-circle-down");
                builder.AddAttribute(71, "style", $"color:{downColor}; font-size: calc(.7rem + 1vh);");
                builder.CloseElement();
            }
            builder.OpenElement(74, "h2");
            builder.AddAttribute(75, "style", "margin:0;font-weight:bold; font-size: calc(.9rem + 1vh);");
            builder.AddContent(77, percentage.ToString("N2"));
            builder.AddContent(78, "%");
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(80, "h3");
            builder.AddContent(82, Translate("Last month"));
            builder.AddContent(83, " ");
            builder.OpenElement(84, "p");
            builder.AddAttribute(85, "style", "display:inline;");
            builder.AddAttribute(86, "class", isHiddenAmount ? "blur" : "");
            builder.AddContent(88, BeforeAmount?.ToString("N2") ?? "0");
            builder.AddContent(89, " ");
            builder.AddContent(90, Currency);
            builder.CloseElement();
            builder.CloseElement();
        }

        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        // Per-render style block: TitleSize and IconSize are written into the title-style and
        // icon-style rules, so elements using those classes pick up the parameter values,
        // including Theme1's overrides.
        builder.OpenElement(92, "style");
        builder.AddMarkupContent(94, "\n    button.e-control.e-btn.e-lib.e-round.e-small.e-icon-btn {\n        border: none;\n        background-color: transparent !important;\n        box-shadow: none !important;\n        color: white;\n    }\n\n    .title-style {\n        font-size: ");
        builder.AddContent(95, TitleSize);
        builder.AddMarkupContent(96, " !important;\n        transition: font-size 0.5s;\n    }\n\n    .amount-style {\n        font-size: calc(1.5rem + 1vh) !important;\n        font-weight: bold !important;\n        transition: font-size 0.5s;\n    }\n\n    .icon-style {\n        font-size: ");
        builder.AddContent(97, IconSize);
        builder.AddMarkupContent(98, " !important;\n        -webkit-text-fill-color: unset !important;\n        opacity: 50% !important;\n        width: unset !important;\n        transition: font-size 0.5s;\n    }\n");
        builder.CloseElement();

        // The hover shadow is added only for cards with a Url, matching the pointer cursor set on
        // the box.
        if (Url != string.Empty)
        {
            builder.AddMarkupContent(99, "<style>\n        .dashboard-card:hover {\n            box-shadow: 0 0.6rem 1rem #747474;\n        }\n    </style>");
        }
    }

    #region Injects 
    [Inject] private LanguageHelper _languageHelper { get; set; }
    [Inject] NavigationManager NavigationManager { get; set; }
    #endregion
}
