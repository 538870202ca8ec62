/*
 * Builds the per-row cell editors and footer totals for a purchase order detail grid. Each
 * template method returns a fragment that the grid calls with a row object. The fragment casts
 * that object to a PurchaseOrderDetail and, for most fields, wraps the editor in an
 * InvalidDataIndicator. It binds the editor's value both ways to the row, and on change reruns the
 * discount and tax calculations and sets IsChangesHappend. The three footer templates share one
 * helper that formats an aggregate sum.
 */
using EldeLin.Application.Shared.Extensions;
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.Extensions;
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Grids;
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Syncfusion.Blazor.Inputs;
using static Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases
{
    [Layout(typeof(InventoryLayout))]
    public partial class PurchaseOrdersDetailsBatch : PurchaseOrdersDetailsBatchBase
    {
        /// <summary>
        /// Gives the product code editor; this is the only editor that stays enabled on a row
        /// without a product, and its change starts AutoFill for the row.
        /// </summary>
        public RenderFragment<object> ProductCodeColumnTemplate()
        {
            return context => __builder =>
            {
                // A context that is not a PurchaseOrderDetail gets a fresh, detached detail, so
                // the editor renders but edits reach no grid row.
                var PODetail = context as PurchaseOrderDetail ?? new();
                string elementId = PODetail.GetElementId(nameof(PODetail.ProductCode));
                __builder.OpenComponent<InvalidDataIndicator>(586);
                // Flags the cell whenever the code is null or empty, so a blank row is always
                // marked here.
                __builder.AddAttribute(587, "Invalid", TypeCheck<bool>(PODetail.ProductCode.IsNullOrEmpty()));
                __builder.AddAttribute(588, "ChildContent", (RenderFragment)(delegate (RenderTreeBuilder __builder10)
                {
                    __builder10.OpenComponent<SfTextBox>(589);
                    __builder10.AddAttribute(590, "ID", TypeCheck<string>(elementId));
                    // The row-and-field element id from GetElementId is handed to FocusTextBox,
                    // tying the focus handler to this exact cell.
                    __builder10.AddAttribute(591, "OnFocus", TypeCheck<EventCallback<Microsoft.AspNetCore.Components.Web.FocusEventArgs>>(EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.FocusEventArgs>(this, () => FocusTextBox(elementId))));
                    __builder10.AddAttribute(592, "Enabled", true);
                    __builder10.AddAttribute(593, "OnChange", TypeCheck<EventCallback<Microsoft.AspNetCore.Components.ChangeEventArgs>>(EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, async () =>
                    {
                        // Trims surrounding spaces before AutoFill sees the code; a null code
                        // stays null through the null-conditional.
                        PODetail.ProductCode = PODetail.ProductCode?.Trim();
                        IsChangesHappend = true;
                        await AutoFill(PODetail, true);
                    })));
                    __builder10.AddAttribute(594, "Value", TypeCheck<string>(PODetail.ProductCode));
                    // Writes each new text straight back into the row's ProductCode, so Value and
                    // the row stay in step.
                    __builder10.AddAttribute(595, "ValueChanged", TypeCheck<EventCallback<string>>(EventCallback.Factory.Create<string>(this, EventCallback.Factory.CreateInferred(this, __value => PODetail.ProductCode = __value, PODetail.ProductCode))));
                    __builder10.AddAttribute(596, "ValueExpression", TypeCheck<Expression<Func<string>>>(() => PODetail.ProductCode));
                    __builder10.CloseComponent();
                }));
                __builder.CloseComponent();
            };
        }


        /// <summary>
        /// Gives the quantity editor, a double box floored at zero.
        /// </summary>
        public RenderFragment<object> QtyColumnTemplate()
        {
            return context => __builder =>
            {
                var PODetail = context as PurchaseOrderDetail ?? new();
                var elementId = PODetail.GetElementId(nameof(PODetail.Qty));
                __builder.OpenComponent<InvalidDataIndicator>(681);
                // Quantity is flagged only on rows with a code: code "A1" with Qty 0 is marked,
                // while a blank row with Qty 0 is not.
                __builder.AddAttribute(682, "Invalid", TypeCheck<bool>(!PODetail.ProductCode.IsNullOrEmpty() && PODetail.Qty <= 0));
                __builder.AddAttribute(683, "ChildContent", (RenderFragment)(delegate (RenderTreeBuilder __builder10)
				{
					__builder10.OpenComponent<MdNumericTextBox<double>>(684);
					__builder10.AddAttribute(685, "ID", TypeCheck<string>(elementId));
					__builder10.AddAttribute(686, "Min", TypeCheck<double>(0.0));
					// Disabled until the row has a product, so quantities cannot be typed on empty
					// rows.
					__builder10.AddAttribute(687, "Enabled", TypeCheck<bool>(PODetail.HasProduct));
					__builder10.AddAttribute(688, "OnChange", TypeCheck<EventCallback<Microsoft.AspNetCore.Components.ChangeEventArgs>>(EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, async () =>
					{
						// Discount and then tax are recalculated from the row's current values
						// before the grid is refreshed, so the redrawn grid shows the new amounts.
						CalculateDiscountAmount(PODetail);
						CalculateTaxAmount(PODetail);
						await DetailsGrid.Refresh();
                        IsChangesHappend = true;
                    })));
					__builder10.AddAttribute(689, "Value", TypeCheck<double>(PODetail.Qty));
					__builder10.AddAttribute(690, "ValueChanged", TypeCheck<EventCallback<double>>(EventCallback.Factory.Create<double>(this, EventCallback.Factory.CreateInferred(this, __value => PODetail.Qty = __value, PODetail.Qty))));
					__builder10.CloseComponent();
				}));
                __builder.CloseComponent();
            };
        }


        /// <summary>
        /// Gives the editor for the row's Price, which is a nullable double, unlike quantity and
        /// unit cost.
        /// </summary>
        public RenderFragment<object> InternalColumnTemplate()
        {
            return context => __builder =>
            {
                var PODetail = context as PurchaseOrderDetail ?? new();
                var elementId = PODetail.GetElementId(nameof(PODetail.Price));
                __builder.OpenComponent<InvalidDataIndicator>(735);
                // With a null Price the lifted comparison Price <= 0 is false, so an empty price
                // is not flagged; only zero or negative values are.
                __builder.AddAttribute(736, "Invalid", TypeCheck<bool>(!PODetail.ProductCode.IsNullOrEmpty() && PODetail.Price <= 0));
                __builder.AddAttribute(737, "ChildContent", (RenderFragment)(delegate (RenderTreeBuilder __builder10)
                {
                    __builder10.OpenComponent<MdNumericTextBox<double?>>(738);
                    __builder10.AddAttribute(739, "ID", TypeCheck<string>(elementId));
                    __builder10.AddAttribute(740, "Enabled", TypeCheck<bool>(PODetail.HasProduct));
                    // Same recalculation sequence as the quantity editor: discount, tax, grid
                    // refresh, then the changed flag.
                    __builder10.AddAttribute(741, "OnChange", TypeCheck<EventCallback<Microsoft.AspNetCore.Components.ChangeEventArgs>>(EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, async () =>
				{
						CalculateDiscountAmount(PODetail);
						CalculateTaxAmount(PODetail);
						await DetailsGrid.Refresh();
                        IsChangesHappend = true;
                    })));
                    __builder10.AddAttribute(742, "Value", TypeCheck<double?>(PODetail.Price));
                    __builder10.AddAttribute(743, "ValueChanged", TypeCheck<EventCallback<double?>>(EventCallback.Factory.Create<double?>(this, EventCallback.Factory.CreateInferred(this, __value => PODetail.Price = __value, PODetail.Price))));
                    __builder10.CloseComponent();
				}));
                __builder.CloseComponent();
            };
        }

        /// <summary>
        /// Gives the unit cost editor, a non-nullable double with no lower bound set on the box.
        /// </summary>
        public RenderFragment<object> UnitCostColumnTemplate()
        {
            return context => __builder =>
            {
                var PODetail = context as PurchaseOrderDetail ?? new();
                var elementId = PODetail.GetElementId(nameof(PODetail.UnitCost));
                __builder.OpenComponent<InvalidDataIndicator>(754);
                // Flags a unit cost of zero or less, but only once the row has a product code.
                __builder.AddAttribute(755, "Invalid", TypeCheck<bool>(!PODetail.ProductCode.IsNullOrEmpty() && PODetail.UnitCost <= 0));
                __builder.AddAttribute(756, "ChildContent", (RenderFragment)(delegate (RenderTreeBuilder __builder10)
				{
					__builder10.OpenComponent<MdNumericTextBox<double>>(757);
					__builder10.AddAttribute(758, "ID", TypeCheck<string>(elementId));
					__builder10.AddAttribute(759, "Enabled", TypeCheck<bool>(PODetail.HasProduct));
					// This handler is synchronous, so DetailsGrid.Refresh is started and
					// IsChangesHappend is set without waiting for the refresh to finish.
					__builder10.AddAttribute(760, "OnChange", TypeCheck<EventCallback<Microsoft.AspNetCore.Components.ChangeEventArgs>>(EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, () =>
					{
						CalculateDiscountAmount(PODetail);
						CalculateTaxAmount(PODetail);
						DetailsGrid.Refresh();
						IsChangesHappend = true;
					})));
					__builder10.AddAttribute(761, "Value", TypeCheck<double>(PODetail.UnitCost));
					__builder10.AddAttribute(762, "ValueChanged", TypeCheck<EventCallback<double>>(EventCallback.Factory.Create<double>(this, EventCallback.Factory.CreateInferred(this, __value => PODetail.UnitCost = __value, PODetail.UnitCost))));
					__builder10.CloseComponent();
				}));
                __builder.CloseComponent();
            };
        }

        /// <summary>
        /// Gives the discount percentage editor. Before building it, each render recomputes the
        /// row's discount, tax and derived values.
        /// </summary>
        public RenderFragment<object> DiscountPercentageColumnTemplate()
        {
            return context => __builder =>
            {
                var PODetail = context as PurchaseOrderDetail ?? new();
                // Compared with true so that a null flag takes the per-line branch.
                if (Header.IsDiscountByInvoice == true)
                {
                    // With invoice-wide discount on, every render overwrites the row's percentage
                    // with the header's DiscountPercent, replacing any per-line value.
                    PODetail.DiscountPercentage = Header.DiscountPercent;
                    // Example: Amount 200 with 10 percent gives DiscountAmount 20; a null
                    // percentage gives 0.
                    PODetail.DiscountAmount = PODetail.DiscountPercentage.HasValue ? (PODetail.Amount * PODetail.DiscountPercentage) / 100 : 0;
                    CalculateDiscountAmount(PODetail);
                    CalculateTaxAmount(PODetail);
                }
                else
                {
                    // Per-line discount uses the row's own percentage with the same formula as the
                    // invoice branch.
                    PODetail.DiscountAmount = PODetail.DiscountPercentage.HasValue ? (PODetail.Amount * PODetail.DiscountPercentage) / 100 : 0;
                    CalculateDiscountAmount(PODetail);
                    CalculateTaxAmount(PODetail);
                }
                // Runs after both branches, so the derived values always see the discount just
                // computed.
                CalculateValues(PODetail);
                var elementId = PODetail.GetElementId(nameof(PODetail.DiscountPercentage));
                __builder.OpenComponent<MdNumericTextBox<double?>>(798);
                __builder.AddAttribute(799, "ID", TypeCheck<string>(elementId));
                __builder.AddAttribute(800, "Min", TypeCheck<double?>(0));
                // The box limits input to 0 through 99 percent, so a line can never be discounted
                // by the full amount from here.
                __builder.AddAttribute(801, "Max", TypeCheck<double?>(99));
                __builder.AddAttribute(802, "Enabled", TypeCheck<bool>(PODetail.HasProduct));
                __builder.AddAttribute(803, "OnChange", TypeCheck<EventCallback<Microsoft.AspNetCore.Components.ChangeEventArgs>>(EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, async () =>
				{
					// Only the discount amount and tax are redone on change. Example: Amount 50 at
					// 4 percent gives DiscountAmount 2. The full recalculation waits for the next
					// render.
					PODetail.DiscountAmount = PODetail.DiscountPercentage.HasValue ? (PODetail.Amount * PODetail.DiscountPercentage) / 100 : 0;
					CalculateTaxAmount(PODetail);
					IsChangesHappend = true;
				})));
                __builder.AddAttribute(804, "Value", TypeCheck<double?>(PODetail.DiscountPercentage));
                __builder.AddAttribute(805, "ValueChanged", TypeCheck<EventCallback<double?>>(EventCallback.Factory.Create<double?>(this, EventCallback.Factory.CreateInferred(this, value => PODetail.DiscountPercentage = value, PODetail.DiscountPercentage))));
                __builder.CloseComponent();
            };
        }

        /// <summary>
        /// Writes one footer cell as a span inside a div. It uses sequence, sequence+1 and
        /// sequence+2, so each caller must pass a base with three free sequence numbers.
        /// </summary>
        private void RenderGridFooterValues(RenderTreeBuilder builder, object context, int sequence)
        {
            decimal obj;
            // A context that is not an AggregateTemplateContext makes the cast null, and
            // converting that null gives 0, so the footer shows a formatted zero.
            obj = Convert.ToDecimal((context as AggregateTemplateContext)?.Sum);
            builder.OpenElement(sequence, "div");
            builder.OpenElement(sequence + 1, "span");
            // The sum is displayed through the page's NumberFormatString, so all three footers
            // share one number format.
            builder.AddContent(sequence + 2, string.Format(NumberFormatString, obj));
            builder.CloseElement();
            builder.CloseElement();
        }

        public RenderFragment<object> TotalAmountColumnTemplate()
        {
            return context => builder =>
            {
                // Bases 493, 501 and 509 are eight apart, so the three footers' render sequences
                // never overlap.
                RenderGridFooterValues(builder, context, 493);
            };
        }

        public RenderFragment<object> TotalDiscountAmountColumnTemplate()
        {
            return context => builder =>
            {
                RenderGridFooterValues(builder, context, 501);
            };
        }

        public RenderFragment<object> TotalTaxAmountColumnTemplate()
        {
            return context => builder =>
            {
                RenderGridFooterValues(builder, context, 509);
            };
        }
    }
}
