/*
 * Builds the inline grid cell editors for goods-received detail rows as render fragments, each
 * cast from the grid cell context and bound two-way to one field of that row. Typed values go into
 * the row through ValueChanged, and OnChange then runs the shared recalculation helpers and calls
 * ChangeHappened. The discount percentage and discount amount editors keep each other in step by
 * deriving one from the other and Amount. Both discount cells also recalculate the row while
 * rendering, so every redraw of those cells reruns the discount, tax and value calculations.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using System;
using EldeLin.Application.Shared.Extensions;
using System.Linq.Expressions;
using EldeLin.Application.Shared;
using EldeLin.Blazor.Shared.Components.Utilities;
using ViewModelsMdm = EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents;
using Syncfusion.Blazor.Inputs;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases
{
    public partial class GrnDetailsComponent : GrnDetailsBase
    {
        #region>> Grid control <<
        /// <summary>
        /// Price editor wrapped in an indicator that marks the cell when a product is chosen but no
        /// usable price is entered.
        /// </summary>
        RenderFragment PriceHtml(object context)
        {
            return __builder =>
            {
                var PODetail = context as ViewModelsMdm.GrnDetail;
                var elementId = PODetail.GetElementId(nameof(PODetail.Price));

                __builder.OpenComponent<InvalidDataIndicator>(702);
                // Flags a row with a product code and a price of zero or below; a null Price is
                // not flagged, because a lifted comparison with null is false, and a row without a
                // product code is never flagged.
                __builder.AddAttribute(703, "Invalid", !PODetail.ProductCode.IsNullOrEmpty() && PODetail.Price <= 0);
                __builder.AddAttribute(704, "ChildContent", (RenderFragment)(__builder2 =>
                {
                    __builder2.OpenComponent<MdNumericTextBox<double?>>(705);
                    __builder2.AddAttribute(706, "ID", elementId);
                    __builder2.AddAttribute(707, "Enabled", PODetail.HasProduct);
                    // A price change shifts the discount and then the tax, so discount is
                    // recalculated first and tax second.
                    __builder2.AddAttribute(708, "OnChange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, () => { CalculateDiscountAmount(PODetail);
                                          CalculateTaxAmount(PODetail); 
                                          ChangeHappened(); }));
                    __builder2.AddAttribute(709, "Value", PODetail.Price);
                    __builder2.AddAttribute(710, "ValueChanged", EventCallback.Factory.Create<double?>(this, __value => { PODetail.Price = __value; }));
                    __builder2.CloseComponent();
                }));
                __builder.CloseComponent();
            };
        }

        /// <summary>
        /// Amount editor; it shows no invalid marker, and its only extra work on change is
        /// AmountChanged.
        /// </summary>
        RenderFragment AmountHtml(object context)
        {
            return __builder =>
            {
                var PODetail = context as ViewModelsMdm.GrnDetail;
                var elementId = PODetail.GetElementId(nameof(PODetail.Amount));

                __builder.OpenComponent<MdNumericTextBox<double?>>(757);
                __builder.AddAttribute(758, "ID", elementId);
                __builder.AddAttribute(759, "Enabled", PODetail.HasProduct);
                __builder.AddAttribute(760, "OnChange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, async () => {
                                          // AmountChanged runs before ChangeHappened, so any
                                          // values it derives from the new amount are in place
                                          // when the change is reported.
                                          AmountChanged(PODetail);
                                          ChangeHappened(); }));
                __builder.AddAttribute(761, "Value", PODetail.Amount);
                __builder.AddAttribute(762, "ValueChanged", EventCallback.Factory.Create<double?>(this, __value => { PODetail.Amount = __value; }));
                __builder.CloseComponent();
            };
        }

        RenderFragment DiscountPercentageHtml(object context)
        {
            return __builder =>
            {
                var PODetail = context as ViewModelsMdm.GrnDetail;
                // With invoice-level discount on, the header percentage replaces the row's own
                // value on every render, so a per-row percentage typed here does not survive the
                // next redraw.
                if (Header.IsDiscountByInvoice == true)
                {
                    PODetail.DiscountPercentage = Header.DiscountPercent;
                    // Example: Amount 200 and DiscountPercentage 10 give DiscountAmount 200 * 10 /
                    // 100 = 20; a null percentage gives 0.
                    PODetail.DiscountAmount = (PODetail.DiscountPercentage == null ? 0 : (PODetail.Amount * PODetail.DiscountPercentage) / 100);
                    CalculateDiscountAmount(PODetail);
                    CalculateTaxAmount(PODetail);
                }
                else
                {
                    PODetail.DiscountAmount = (PODetail.DiscountPercentage == null ? 0 : (PODetail.Amount * PODetail.DiscountPercentage) / 100);
                    CalculateDiscountAmount(PODetail);
                    CalculateTaxAmount(PODetail);
                }
                // Runs on every render of this cell, after discount and tax, so the row totals
                // reflect the percentage just applied.
                CalculateValues(PODetail);
                string elementId = PODetail.GetElementId(nameof(PODetail.DiscountPercentage));

                __builder.OpenComponent<MdNumericTextBox<double?>>(773);
                __builder.AddAttribute(774, "ID", elementId);
                // Caps the percentage below 100, so a full discount cannot be entered as a
                // percentage.
                __builder.AddAttribute(775, "Max", (double?)99.99);
                __builder.AddAttribute(776, "Min", (double?)0);
                __builder.AddAttribute(777, "Enabled", PODetail.HasProduct);
                __builder.AddAttribute(778, "OnChange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, async () => {
                                          // Only the amount and tax are refreshed here; the row
                                          // totals are recalculated the next time the discount
                                          // cells render.
                                          PODetail.DiscountAmount = (PODetail.DiscountPercentage == null ? 0 : (PODetail.Amount * PODetail.DiscountPercentage) / 100);
                                          CalculateTaxAmount(PODetail);
                                          ChangeHappened(); }));
                __builder.AddAttribute(779, "Value", PODetail.DiscountPercentage);
                __builder.AddAttribute(780, "ValueChanged", EventCallback.Factory.Create<double?>(this, __value => { PODetail.DiscountPercentage = __value; }));
                __builder.CloseComponent();
            };
        }

        RenderFragment DiscountAmountHtml(object context)
        {
            return __builder =>
            {
                var PODetail = context as ViewModelsMdm.GrnDetail;
                // Recalculates the row each time this cell renders, before its current
                // DiscountAmount is shown.
                CalculateValues(PODetail);
                string elementId = PODetail.GetElementId(nameof(PODetail.DiscountAmount));

                __builder.OpenComponent<MdNumericTextBox<double?>>(797);
                __builder.AddAttribute(798, "ID", elementId);
                // Upper limit sits just under Amount, e.g. Amount 200 allows at most 199.999, so
                // the discount can never equal the whole line.
                __builder.AddAttribute(799, "Max", PODetail.Amount - 0.001);
                __builder.AddAttribute(800, "Min", (double?)0);
                __builder.AddAttribute(801, "Enabled", PODetail.HasProduct);
                __builder.AddAttribute(802, "OnChange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, async () => {
                                          // Reverse of the percentage editor:
                                          // DevideByZeroCheck(DiscountAmount, Amount) is scaled by
                                          // 100, so 20 on an Amount of 200 is expected to give 10;
                                          // a cleared amount resets the percentage to 0.
                                          PODetail.DiscountPercentage = PODetail.DiscountAmount == null ? 0 : DevideByZeroCheck(PODetail.DiscountAmount, PODetail.Amount) * 100;
                                          CalculateTaxAmount(PODetail);
                                          ChangeHappened(); }));
                __builder.AddAttribute(803, "Value", PODetail.DiscountAmount);
                __builder.AddAttribute(804, "ValueChanged", EventCallback.Factory.Create<double?>(this, __value => { PODetail.DiscountAmount = __value; }));
                __builder.CloseComponent();
            };
        }

        RenderFragment ProductCodeHtml(object context)
        {
            return __builder =>
            {
                // A missing or mismatched context falls back to an empty row, so the editor still
                // renders as a blank, invalid product code.
                var PODetail = context as ViewModelsMdm.GrnDetail ?? new ViewModelsMdm.GrnDetail();
                string elementId = PODetail.GetElementId(nameof(PODetail.ProductCode));

                __builder.OpenElement(539, "div");
                __builder.AddAttribute(540, "class", "disc_div");
                __builder.OpenComponent<WarningToolTip>(541);
                // Supplier-link warning is hidden for delivery notes and sale returns and for rows
                // with no code; otherwise it shows when the product is not linked to the supplier.
                __builder.AddAttribute(542, "Visible", !IsDeliveryNoteOrSaleReturn() && !PODetail.ProductCode.IsNullOrEmpty() && !PODetail.IsSupplierLinked);
                __builder.AddAttribute(543, "ToolTip", TranslateTxt("This product is not added to this supplier"));
                __builder.CloseComponent();
                __builder.OpenComponent<InvalidDataIndicator>(545);
                // An empty product code always marks the cell invalid, unlike the other cells,
                // which depend on a code being present.
                __builder.AddAttribute(546, "Invalid", PODetail.ProductCode.IsNullOrEmpty());
                __builder.AddAttribute(547, "ChildContent", (RenderFragment)(__builder2 =>
                {
                    __builder2.OpenComponent<SfTextBox>(548);
                    __builder2.AddAttribute(549, "ID", elementId);
                    __builder2.AddAttribute(550, "OnFocus", EventCallback.Factory.Create<FocusEventArgs>(this, () => FocusTextBox(elementId)));
                    __builder2.AddAttribute(551, "Enabled", true);
                    __builder2.AddAttribute(552, "OnChange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, async () => { 
                                            // Trims surrounding spaces before the lookup, so a
                                            // padded code still matches; a null code stays null.
                                            PODetail.ProductCode = PODetail.ProductCode?.Trim();
                                            ChangeHappened(); 
                                            // AutoFill runs last and is awaited, after the trimmed
                                            // code is stored and the change is reported.
                                            await AutoFill(PODetail, true); 
                                            }));
                    __builder2.AddAttribute(553, "Value", PODetail.ProductCode);
                    __builder2.AddAttribute(554, "ValueChanged", EventCallback.Factory.Create<string>(this, __value => { PODetail.ProductCode = __value; }));
                    // ValueExpression names the bound field, which the text box needs for form
                    // validation.
                    __builder2.AddAttribute(555, "ValueExpression", (Expression<Func<string>>)(() => PODetail.ProductCode));
                    __builder2.CloseComponent();
                }));
                __builder.CloseComponent();
                __builder.CloseElement();
            };
        }
        #endregion
    }
}
