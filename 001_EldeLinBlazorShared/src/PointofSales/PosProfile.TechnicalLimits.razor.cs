/*
 * Draws, in code rather than markup, the technical-limits part of the point-of-sale profile page
 * and the header and body slot of its currency card. Both are methods of a nested fragment class
 * that reaches the page through outerLocals.outerLocals.page. RenderTechnicalSettingsRows emits
 * six labelled numeric inputs, each two-way bound to one field of page.posProfile. ValueChanged
 * writes the new value into the profile, and OnChange calls page.ChangeHasOccured, so one edit
 * updates both the model and whatever that method tracks. Every input's Enabled follows EDIT, so
 * the whole block switches between read-only and editable together, and every label and note is
 * looked up in page.Dictionary by its English text.
 */
using System;
using System.Linq.Expressions;
using EldeLin.Blazor.Shared.ViewModels.POS;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Cards;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;

namespace EldeLin.Blazor.Shared.PointofSales
{
    [Authorize]
    [Layout(typeof(PointofSalesLayout))]
    [Route("/PosProfile/{Id:int}")]
    public partial class PosProfile : PosProfileBase
    {
        private sealed partial class ProfileCardFragments
        {
            /// <summary>
            /// Writes six rows into the builder in a fixed order. Each row has a bordered div, an
            /// h4 label beside a numeric box, and, in three rows, a bold note saying what zero
            /// means. Every OpenElement or OpenComponent must be matched by its Close call before
            /// the next row starts, because the builder tracks nesting itself and an unbalanced
            /// edit shifts everything rendered after it. The sequence numbers, 454 to 593 here,
            /// must stay unique and in rising order within the method, since Blazor's diff uses
            /// them to match frames between renders.
            /// </summary>
            internal void RenderTechnicalSettingsRows(RenderTreeBuilder builder)
            {
                // The page is read once into a local, and the lambdas below capture that local.
                // They read page.posProfile only when they fire, not when this method ran, so each
                // write lands in whatever profile object the page holds at that moment.
                var page = outerLocals.outerLocals.page;

                builder.OpenElement(454, "div");
                builder.AddAttribute(455, "class", "d-flex flex-column gap-1 row-highlight");
                builder.AddAttribute(456, "style", "border-bottom: 1px solid #e0e0e0;");
                builder.OpenElement(457, "div");
                builder.AddAttribute(458, "class", "d-flex align-items-center gap-3 justify-content-start");
                builder.OpenElement(459, "h4");
                builder.AddAttribute(460, "style", "margin-bottom: 0;");
                // page.Dictionary is indexed by the English phrase itself, so rewording a key here
                // changes which entry is looked up; the key text has to stay in step with the
                // dictionary's entries.
                builder.AddContent(461, page.Dictionary["Number of Copies required for Each Invoice"]);
                builder.CloseElement();
                builder.AddMarkupContent(462, "\n                                        ");
                // The numeric box is generic over the bound type, and TValue must match the field:
                // NumberOfPrints is bound as int, while the last four rows bind short fields.
                // Value, ValueChanged and ValueExpression together form the two-way binding, and
                // ValueExpression names the model field being edited so form validation can find
                // it.
                builder.OpenComponent<SfNumericTextBox<int>>(463);
                builder.AddAttribute(464, "Enabled", EDIT);
                // OnChange carries no value and only calls page.ChangeHasOccured; the field itself
                // is written by ValueChanged below. Passing page as the callback receiver routes
                // the event through the page component, so the page re-renders after handling it.
                builder.AddAttribute(465, "OnChange", EventCallback.Factory.Create<ChangeEventArgs>(page, () => { page.ChangeHasOccured(); }));
                builder.AddAttribute(466, "Width", "100px");
                // The box keeps the copy count between 1 and 5, so this input never offers 0
                // copies or more than 5 to the profile.
                builder.AddAttribute(467, "Min", 1);
                builder.AddAttribute(468, "Max", 5);
                builder.AddAttribute(469, "Value", page.posProfile.NumberOfPrints);
                builder.AddAttribute(470, "ValueChanged", EventCallback.Factory.Create<int>(page, (int value) => { page.posProfile.NumberOfPrints = value; }));
                builder.AddAttribute(471, "ValueExpression", (Expression<Func<int>>)(() => page.posProfile.NumberOfPrints));
                builder.CloseComponent();
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(472, "\n\n                                ");

                builder.OpenElement(473, "div");
                builder.AddAttribute(474, "class", "d-flex flex-column gap-1 row-highlight");
                builder.AddAttribute(475, "style", "border-bottom: 1px solid #e0e0e0;");
                builder.OpenElement(476, "div");
                builder.AddAttribute(477, "class", "d-flex align-items-center gap-3 justify-content-start");
                builder.OpenElement(478, "h4");
                builder.AddAttribute(479, "style", "margin-bottom: 0;");
                builder.AddContent(480, page.Dictionary["Technical Configuration: Duration in Minutes for POS Connection Monitoring"]);
                builder.CloseElement();
                builder.AddMarkupContent(481, "\n                                        ");
                builder.OpenComponent<SfNumericTextBox<int>>(482);
                builder.AddAttribute(483, "Enabled", EDIT);
                builder.AddAttribute(484, "OnChange", EventCallback.Factory.Create<ChangeEventArgs>(page, () => { page.ChangeHasOccured(); }));
                builder.AddAttribute(485, "Width", "100px");
                // Only a lower bound of 10 minutes is set. There is no Max, so any larger int the
                // box accepts passes straight into PosConnectionChecksIntervarl.
                builder.AddAttribute(486, "Min", 10);
                builder.AddAttribute(487, "Value", page.posProfile.PosConnectionChecksIntervarl);
                builder.AddAttribute(488, "ValueChanged", EventCallback.Factory.Create<int>(page, (int value) => { page.posProfile.PosConnectionChecksIntervarl = value; }));
                builder.AddAttribute(489, "ValueExpression", (Expression<Func<int>>)(() => page.posProfile.PosConnectionChecksIntervarl));
                builder.CloseComponent();
                builder.AddMarkupContent(490, "\n                                        ");
                builder.OpenElement(491, "h4");
                builder.AddAttribute(492, "style", "margin-bottom: 0;");
                // The unit label sits after the input inside the same flex row, so it reads as a
                // suffix to the number.
                builder.AddContent(493, page.Dictionary["Minutes"]);
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(494, "\n\n\n                                ");

                builder.OpenElement(495, "div");
                builder.AddAttribute(496, "class", "d-flex flex-column gap-1 row-highlight");
                builder.AddAttribute(497, "style", "border-bottom: 1px solid #e0e0e0;");
                builder.OpenElement(498, "div");
                builder.AddAttribute(499, "class", "d-flex align-items-center gap-4 justify-content-start");
                builder.OpenElement(500, "h4");
                builder.AddAttribute(501, "style", "margin-bottom: 0;");
                builder.AddContent(502, page.Dictionary["Maximum Quantity Permissible Without Supervision"]);
                builder.CloseElement();
                builder.AddMarkupContent(503, "\n                                        ");
                // No Min or Max is set for this short, so the box allows the type's whole range.
                // Per the note below, 0 here stands for no limit rather than a limit of zero
                // units.
                builder.OpenComponent<SfNumericTextBox<short>>(504);
                builder.AddAttribute(505, "Enabled", EDIT);
                builder.AddAttribute(506, "OnChange", EventCallback.Factory.Create<ChangeEventArgs>(page, () => { page.ChangeHasOccured(); }));
                builder.AddAttribute(507, "Width", "100px");
                builder.AddAttribute(508, "Value", page.posProfile.MaximumQtyPermissible);
                builder.AddAttribute(509, "ValueChanged", EventCallback.Factory.Create<short>(page, (short value) => { page.posProfile.MaximumQtyPermissible = value; }));
                builder.AddAttribute(510, "ValueExpression", (Expression<Func<short>>)(() => page.posProfile.MaximumQtyPermissible));
                builder.CloseComponent();
                builder.CloseElement();
                builder.AddMarkupContent(511, "\n                                    ");
                // The note is placed in its own div after the label row closes, so the outer div's
                // column layout puts it below the input rather than beside it.
                builder.OpenElement(512, "div");
                builder.OpenElement(513, "p");
                builder.AddAttribute(514, "class", "fw-bold");
                builder.AddAttribute(515, "style", "margin-bottom: 0;");
                builder.AddContent(516, page.Dictionary["Imagine a world without limits - that's exactly what a quantity of '0' means for our products!"]);
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(517, "\n\n                                ");

                builder.OpenElement(518, "div");
                // Unlike the other rows, this one is a single flex-row div with no inner div and
                // no note. It therefore closes with a single CloseElement, and copying another
                // row's structure here would need the closes adjusted.
                builder.AddAttribute(519, "class", "d-flex gap-4 align-items-center justify-content-start row-highlight");
                builder.AddAttribute(520, "style", "border-bottom: 1px solid #e0e0e0;");
                builder.OpenElement(521, "h4");
                builder.AddAttribute(522, "style", "margin-bottom: 0;");
                builder.AddContent(523, page.Dictionary["Maximum Allowed Discount"]);
                builder.CloseElement();
                builder.AddMarkupContent(524, "\n                                    ");
                builder.OpenComponent<SfNumericTextBox<short>>(525);
                builder.AddAttribute(526, "Enabled", EDIT);
                builder.AddAttribute(527, "OnChange", EventCallback.Factory.Create<ChangeEventArgs>(page, () => { page.ChangeHasOccured(); }));
                builder.AddAttribute(528, "Width", "100px");
                // The bounds are cast to short because the box is SfNumericTextBox<short> and its
                // Min and Max parameters take that type; a plain int literal would not match the
                // parameter's type.
                builder.AddAttribute(529, "Min", (short)0);
                builder.AddAttribute(530, "Max", (short)100);
                // The format pads the whole-number percentage to at least two integer digits and
                // two decimals: a value of 5 shows as 05.00 and 100 as 100.00. Because the field
                // is a short, only whole percentages can be stored.
                builder.AddAttribute(531, "Format", "#00.00");
                builder.AddAttribute(532, "Value", page.posProfile.MaxDiscountPermissible);
                builder.AddAttribute(533, "ValueChanged", EventCallback.Factory.Create<short>(page, (short value) => { page.posProfile.MaxDiscountPermissible = value; }));
                builder.AddAttribute(534, "ValueExpression", (Expression<Func<short>>)(() => page.posProfile.MaxDiscountPermissible));
                builder.CloseComponent();
                builder.AddMarkupContent(535, "\n                                    ");
                // The percent sign is written as fixed markup and is not passed through
                // page.Dictionary, unlike the other labels in this method.
                builder.AddMarkupContent(536, "<h4 style=\"margin-bottom: 0;\">% </h4>");
                builder.CloseElement();
                builder.AddMarkupContent(537, "\n\n\n                                ");

                builder.OpenElement(538, "div");
                builder.AddAttribute(539, "class", "d-flex flex-column gap-1 row-highlight");
                builder.AddAttribute(540, "style", "border-bottom: 1px solid #e0e0e0;");
                builder.OpenElement(541, "div");
                builder.AddAttribute(542, "class", "d-flex gap-4 align-items-center justify-content-start");
                builder.OpenElement(543, "h4");
                builder.AddAttribute(544, "style", "margin-bottom: 0;");
                builder.AddContent(545, page.Dictionary["Replacement Expiry Period"]);
                builder.CloseElement();
                builder.AddMarkupContent(546, "\n                                        ");
                builder.OpenComponent<SfNumericTextBox<short>>(547);
                builder.AddAttribute(548, "Enabled", EDIT);
                builder.AddAttribute(549, "OnChange", EventCallback.Factory.Create<ChangeEventArgs>(page, () => { page.ChangeHasOccured(); }));
                builder.AddAttribute(550, "Width", "100px");
                builder.AddAttribute(551, "Min", (short)0);
                // The replacement period is held between 0 and 30 days. Zero is accepted, and the
                // note below states that it turns replacements off.
                builder.AddAttribute(552, "Max", (short)30);
                builder.AddAttribute(553, "Value", page.posProfile.ReplacementExpiryPeriod);
                builder.AddAttribute(554, "ValueChanged", EventCallback.Factory.Create<short>(page, (short value) => { page.posProfile.ReplacementExpiryPeriod = value; }));
                builder.AddAttribute(555, "ValueExpression", (Expression<Func<short>>)(() => page.posProfile.ReplacementExpiryPeriod));
                builder.CloseComponent();
                builder.AddMarkupContent(556, "\n                                        ");
                builder.OpenElement(557, "h4");
                builder.AddAttribute(558, "style", "margin-bottom: 0;");
                // The Days label is looked up separately for this row and the refund row, so both
                // use the same dictionary entry.
                builder.AddContent(559, page.Dictionary["Days"]);
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(560, "\n                                    ");
                builder.OpenElement(561, "div");
                builder.OpenElement(562, "p");
                builder.AddAttribute(563, "class", "fw-bold");
                builder.AddAttribute(564, "style", "margin-bottom: 0;");
                builder.AddContent(565, page.Dictionary["A replacement will not be provided if the expiry period is set to 0"]);
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(566, "\n\n\n                                ");

                builder.OpenElement(567, "div");
                builder.AddAttribute(568, "class", "d-flex flex-column gap-1 row-highlight");
                builder.AddAttribute(569, "style", "border-bottom: 1px solid #e0e0e0;");
                builder.OpenElement(570, "div");
                builder.AddAttribute(571, "class", "d-flex gap-4 align-items-center justify-content-start");
                builder.OpenElement(572, "h4");
                builder.AddAttribute(573, "style", "margin-bottom: 0;");
                builder.AddContent(574, page.Dictionary["Refund Expiry Period"]);
                builder.CloseElement();
                builder.AddMarkupContent(575, "\n                                        ");
                builder.OpenComponent<SfNumericTextBox<short>>(576);
                builder.AddAttribute(577, "Enabled", EDIT);
                builder.AddAttribute(578, "OnChange", EventCallback.Factory.Create<ChangeEventArgs>(page, () => { page.ChangeHasOccured(); }));
                builder.AddAttribute(579, "Width", "100px");
                // The refund period has a floor of 0 but no ceiling, unlike the replacement period
                // above. Per the note below, 0 means no cash refunds are given.
                builder.AddAttribute(580, "Min", (short)0);
                builder.AddAttribute(581, "Value", page.posProfile.RefundExpiryPeriod);
                builder.AddAttribute(582, "ValueChanged", EventCallback.Factory.Create<short>(page, (short value) => { page.posProfile.RefundExpiryPeriod = value; }));
                builder.AddAttribute(583, "ValueExpression", (Expression<Func<short>>)(() => page.posProfile.RefundExpiryPeriod));
                builder.CloseComponent();
                builder.AddMarkupContent(584, "\n                                        ");
                builder.OpenElement(585, "h4");
                builder.AddAttribute(586, "style", "margin-bottom: 0;");
                builder.AddContent(587, page.Dictionary["Days"]);
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(588, "\n                                    ");
                builder.OpenElement(589, "div");
                builder.OpenElement(590, "p");
                builder.AddAttribute(591, "class", "fw-bold");
                builder.AddAttribute(592, "style", "margin-bottom: 0;");
                builder.AddContent(593, page.Dictionary["Setting the refund expiry period to ZERO indicates that no cash refunds will be given."]);
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }

            /// <summary>
            /// Builds the currency card: a header carrying the translated title and a content area
            /// whose body is drawn by RenderCurrencyCardContent.
            /// </summary>
            internal void RenderCurrencyCard(RenderTreeBuilder builder)
            {
                // The same page reference is taken here so the header title can be looked up in
                // page.Dictionary.
                var page = outerLocals.outerLocals.page;

                // CardHeader receives only its Title, already translated; the header's own layout
                // is left to the card component.
                builder.OpenComponent<CardHeader>(599);
                builder.AddAttribute(600, "Title", page.Dictionary["Accepted Foreign Currencies at the Point of Sale"]);
                builder.CloseComponent();
                builder.AddMarkupContent(601, "\n                            ");
                builder.OpenComponent<CardContent>(602);
                // The content is passed as a RenderFragment delegate, so RenderCurrencyCardContent
                // runs only when CardContent renders its child content.
                builder.AddAttribute(603, "ChildContent", (RenderFragment)RenderCurrencyCardContent);
                builder.CloseComponent();
            }
        }
    }
}
