/*
 * Builds the opening-cash dialog template by hand with render-tree calls. The header shows the
 * cashier's default balance label and the currency name. The body is a table with one row per
 * DenominationCount entry, and each row has minus and plus buttons around a numeric count box.
 * Typed counts are written straight into each row object, the box runs CountDenomination when it
 * loses focus, and the buttons go through MinusorPlusCurrencyCount. The caption total is read from
 * TotalOpeningBalance each time the template renders.
 */
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.ViewModels.POS;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Popups;

namespace EldeLin.Blazor.Shared.PointofSales;
[Route("/PosProfile/{Id:int}")]
public partial class PosProfile : PosProfileBase
{
    //Opening Cash
    private void BuildCountingCashTemplates(RenderTreeBuilder builder)
    {
        // DialogTemplates receives two render fragments, Header and Content. The sequence numbers
        // are fixed literals so Blazor's diff can match frames from one render to the next.
        builder.OpenComponent<DialogTemplates>(0);
        builder.AddAttribute(1, "Header", (RenderFragment)(header =>
        {
            header.AddContent(2, Dictionary["Cashier's Default Balance"]);
            header.AddContent(3, " - ");
            header.AddContent(4, CompanyCurrencyDenominations?.CurrencyName);
        }));
        builder.AddAttribute(5, "Content", (RenderFragment)(content =>
        {
            int decimalPlaces = CompanyCurrencyDenominations.DecimalPlaces;
            // Builds a composite format from the currency's precision, so DecimalPlaces 2 gives
            // "{0:F2}" and 12.5 shows as "12.50". The same format is used for the caption total
            // and for every denomination value.
            string numberFormat = "{0:F" + decimalPlaces.ToString() + "}";

            content.OpenElement(6, "div");
            content.AddAttribute(7, "class", " d-flex justify-content-start opening-balance-table");
            content.OpenElement(8, "table");

            content.OpenElement(9, "caption");
            content.AddContent(10, Dictionary["Total Opening Balance"]);
            content.AddContent(11, ": ");
            content.AddContent(12, string.Format(numberFormat, TotalOpeningBalance));
            content.AddContent(13, " ");
            content.AddContent(14, CompanyCurrencyDenominations?.CurrencyName);
            content.CloseElement();

            content.OpenElement(15, "thead");
            content.OpenElement(16, "tr");
            content.OpenElement(17, "th");
            content.AddAttribute(18, "scope", "col");
            content.AddContent(19, Dictionary["Monetary"]);
            content.CloseElement();
            content.OpenElement(20, "th");
            content.AddAttribute(21, "scope", "col");
            content.AddContent(22, Dictionary["Count"]);
            content.CloseElement();
            content.CloseElement();
            content.CloseElement();

            content.OpenElement(23, "tbody");
            // Every pass reuses the same sequence numbers, which is how repeated content is meant
            // to be emitted. No key is set, so rows are matched by position between renders.
            foreach (PosOpeningBalanceByDenominationView currency in DenominationCount)
            {
                string denominationText = string.Format(numberFormat, currency.DenominationValue);

                content.OpenElement(24, "tr");
                content.OpenElement(25, "td");
                content.AddAttribute(26, "data-label", Dictionary["Monetary"]);
                // With "{0:F2}", a DenominationValue of 0.5 shows as "0.50" followed by a space
                // and the row's unit.
                content.AddContent(27, denominationText + " " + currency.DenominationUnit);
                content.CloseElement();

                content.OpenElement(28, "td");
                content.AddAttribute(29, "data-label", Dictionary["Count"]);
                content.OpenElement(30, "div");
                content.AddAttribute(31, "class", "d-flex flex-row gap-1");

                content.OpenComponent<MdButton>(32);
                content.AddAttribute(33, "IconClass", "fa-solid fa-minus");
                content.AddAttribute(34, "OnClick", EventCallback.Factory.Create(this, new System.Action(() =>
                {
                    // Each pass of the foreach captures its own `currency`, so every button
                    // changes only its row.
                    MinusorPlusCurrencyCount(currency, -1);
                })));
                content.CloseComponent();

                content.OpenComponent<SfNumericTextBox<int>>(35);
                content.AddAttribute(36, "ShowSpinButton", false);
                content.AddAttribute(37, "ShowClearButton", false);
                // Key presses go to Enter with the event args, and losing focus runs
                // CountDenomination. So a typed count is processed on blur, not on every change.
                content.AddAttribute(38, "onkeypress", EventCallback.Factory.Create<KeyboardEventArgs>(this, new Action<KeyboardEventArgs>(Enter)));
                content.AddAttribute(39, "OnBlur", EventCallback.Factory.Create<FocusEventArgs>(this, new System.Action(() =>
                {
                    CountDenomination();
                })));
                content.AddAttribute(40, "Placeholder", Dictionary["Count"]);
                // Min 0 keeps the box from taking negative counts.
                content.AddAttribute(41, "Min", 0);
                content.AddAttribute(42, "Value", currency.Count);
                // Writes the typed value back into this row's object only. The caption total does
                // not change until some later step recalculates TotalOpeningBalance.
                content.AddAttribute(43, "ValueChanged", EventCallback.Factory.Create<int>(this, new Action<int>(value =>
                {
                    currency.Count = value;
                })));
                // ValueExpression names the bound property so the component can support two-way
                // binding with ValueChanged.
                content.AddAttribute(44, "ValueExpression", (System.Linq.Expressions.Expression<Func<int>>)(() => currency.Count));
                content.CloseComponent();

                content.OpenComponent<MdButton>(45);
                content.AddAttribute(46, "IconClass", "fa-solid fa-plus");
                content.AddAttribute(47, "OnClick", EventCallback.Factory.Create(this, new System.Action(() =>
                {
                    MinusorPlusCurrencyCount(currency, 1);
                })));
                content.CloseComponent();

                content.CloseElement();
                content.CloseElement();
                content.CloseElement();
            }
            content.CloseElement();

            content.CloseElement();
            content.CloseElement();
        }));
        builder.CloseComponent();
    }
}
