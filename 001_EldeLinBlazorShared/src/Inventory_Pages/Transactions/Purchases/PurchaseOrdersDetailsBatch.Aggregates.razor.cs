/*
 * Builds the footer totals row of a Syncfusion grid as a hand-written render tree. A GridAggregate
 * wraps a GridAggregateColumns, whose child content holds six GridAggregateColumn entries. Each
 * entry sums one field of the grid's rows and shows that sum through a footer template. The method
 * writes only into the builder it receives, so the caller decides where this row appears in the
 * grid markup.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Grids;
using System;
using System.Linq;
using EldeLin.Application.Shared.Extensions;
using Syncfusion.Blazor.Data;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases
{
    public partial class PurchaseOrdersDetailsBatch : PurchaseOrdersDetailsBatchBase
    {
			/// <summary>
			/// Sequence numbers 485 to 533 are fixed literals because Blazor diffs frames by them,
			/// so each number must stay unique and unchanged between renders. Any new column needs
			/// its own unused numbers.
			/// </summary>
			private void RenderGridAggregates(RenderTreeBuilder builder)
			{
				// Every OpenComponent here is matched by a CloseComponent at the same nesting
				// level, and a missing close would leave the render tree unbalanced.
				builder.OpenComponent<GridAggregate>(485);
				// Nested render fragments supply the ChildContent of each wrapper component, and
				// the columns themselves are added inside the innermost fragment.
				builder.AddAttribute(486, "ChildContent", (RenderFragment)(columnsBuilder => {
					columnsBuilder.OpenComponent<GridAggregateColumns>(487);
					columnsBuilder.AddAttribute(488, "ChildContent", (RenderFragment)(columnBuilder => {
						columnBuilder.OpenComponent<GridAggregateColumn>(489);
						// Field must match a property name on the grid's row type, because the
						// aggregate sums that property across the rows.
						columnBuilder.AddAttribute(490, "Field", "TaxAmount");
						columnBuilder.AddAttribute(491, "Type", AggregateType.Sum);
						// The footer context arrives as object and is cast to AggregateTemplateContext,
						// whose Sum is converted to decimal before formatting, so every total uses
						// the same decimal rupee formatting.
						columnBuilder.AddAttribute(492, "FooterTemplate", (RenderFragment<object>)(context => footerBuilder => {
							footerBuilder.AddContent(493, Convert.ToDecimal(((AggregateTemplateContext)context).Sum).ToSriLankaRupee());
						}));
						columnBuilder.CloseComponent();
						// This whitespace markup between columns only mirrors the layout of the
						// Razor source and has no effect on the totals.
						columnBuilder.AddMarkupContent(496, "\n\t\t\t\t\t\t\t\t\t\t\t\t");
						columnBuilder.OpenComponent<GridAggregateColumn>(497);
						columnBuilder.AddAttribute(498, "Field", "Amount");
						columnBuilder.AddAttribute(499, "Type", AggregateType.Sum);
						columnBuilder.AddAttribute(500, "FooterTemplate", (RenderFragment<object>)(context => footerBuilder => {
							footerBuilder.AddContent(501, Convert.ToDecimal(((AggregateTemplateContext)context).Sum).ToSriLankaRupee());
						}));
						columnBuilder.CloseComponent();
						columnBuilder.AddMarkupContent(504, "\n\t\t\t\t\t\t\t\t\t\t\t\t");
						columnBuilder.OpenComponent<GridAggregateColumn>(505);
						columnBuilder.AddAttribute(506, "Field", "DiscountAmount");
						columnBuilder.AddAttribute(507, "Type", AggregateType.Sum);
						columnBuilder.AddAttribute(508, "FooterTemplate", (RenderFragment<object>)(context => footerBuilder => {
							footerBuilder.AddContent(509, Convert.ToDecimal(((AggregateTemplateContext)context).Sum).ToSriLankaRupee());
						}));
						columnBuilder.CloseComponent();
						columnBuilder.AddMarkupContent(512, "\n\t\t\t\t\t\t\t\t\t\t\t\t");
						columnBuilder.OpenComponent<GridAggregateColumn>(513);
						columnBuilder.AddAttribute(514, "Field", "Net");
						columnBuilder.AddAttribute(515, "Type", AggregateType.Sum);
						columnBuilder.AddAttribute(516, "FooterTemplate", (RenderFragment<object>)(context => footerBuilder => {
							footerBuilder.AddContent(517, Convert.ToDecimal(((AggregateTemplateContext)context).Sum).ToSriLankaRupee());
						}));
						columnBuilder.CloseComponent();
						columnBuilder.AddMarkupContent(520, "\n\t\t\t\t\t\t\t\t\t\t\t\t");
						columnBuilder.OpenComponent<GridAggregateColumn>(521);
						columnBuilder.AddAttribute(522, "Field", "FxNet");
						columnBuilder.AddAttribute(523, "Type", AggregateType.Sum);
						columnBuilder.AddAttribute(524, "FooterTemplate", (RenderFragment<object>)(context => footerBuilder => {
							footerBuilder.AddContent(525, Convert.ToDecimal(((AggregateTemplateContext)context).Sum).ToSriLankaRupee());
						}));
						columnBuilder.CloseComponent();
						columnBuilder.AddMarkupContent(528, "\n\t\t\t\t\t\t\t\t\t\t\t\t");
						columnBuilder.OpenComponent<GridAggregateColumn>(529);
						columnBuilder.AddAttribute(530, "Field", "FxNetAfterDiscount");
						columnBuilder.AddAttribute(531, "Type", AggregateType.Sum);
						columnBuilder.AddAttribute(532, "FooterTemplate", (RenderFragment<object>)(context => footerBuilder => {
							footerBuilder.AddContent(533, Convert.ToDecimal(((AggregateTemplateContext)context).Sum).ToSriLankaRupee());
						}));
						// Closing the sixth column ends the fragment's content, so any further
						// column must be opened and closed before the fragment's closing brace.
						columnBuilder.CloseComponent();
					}));
					columnsBuilder.CloseComponent();
				}));
				builder.CloseComponent();
			}


	}


}
