/*
 * Renders a paged, resizable Syncfusion grid of voucher stock detail rows, built in code in
 * BuildRenderTree rather than in markup. Rows load through a custom data adaptor from an endpoint
 * keyed by the voucher header's Id. The column and footer templates read voucherHeader for the
 * decimal places and currency name. Header text is looked up in LangDictionary. The grid reference
 * captured while rendering lets OnParametersSetAsync reload the data when parameters change.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.Grids;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.AccountingPages.Components
{
	public class VoucherAssetGrid : ComponentBase
	{
		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenComponent<SfGrid<VoucherStockDetailView>>(0);
			builder.AddAttribute(1, "AllowResizing", true);
			builder.AddAttribute(2, "AllowPaging", true);
			builder.AddAttribute(3, "ChildContent", (RenderFragment)(gridContent =>
			{
				gridContent.OpenComponent<GridPageSettings>(0);
				gridContent.AddAttribute(1, "PageSize", 10);
				gridContent.CloseComponent();

				gridContent.OpenComponent<SfDataManager>(2);
				gridContent.AddAttribute(3, "Adaptor", Adaptors.CustomAdaptor);
				gridContent.AddAttribute(4, "ChildContent", (RenderFragment)(managerContent =>
				{
					managerContent.OpenComponent<CustomAdapterV2<VoucherStockDetailView>>(0);
					// The URL is rebuilt from voucherHeader.Id on every render, so a new header Id
					// points the adaptor at a different endpoint.
					managerContent.AddAttribute(1, "URl", $"api/AdvancedVoucher/{voucherHeader.Id}/AssetDetails");
					managerContent.CloseComponent();
				}));
				gridContent.CloseComponent();

				gridContent.OpenComponent<GridColumns>(5);
				gridContent.AddAttribute(6, "ChildContent", (RenderFragment)(columns =>
				{
					// The column is bound to ProductId, but its template shows the row's
					// ProductName instead of the raw id.
					AddColumn(columns, 0, "15%", "ProductId", Lang("Product"), true, ProductTemplate());
					AddColumn(columns, 1, "11%", "Qty", Lang("Quantity"), true, null);
					AddColumn(columns, 2, "11%", "UnitOfMeasureName", Lang("UOM"), true, null);
					AddColumn(columns, 3, "11%", "ActualPriceOfUnit", Lang("Price"), true,
						AmountTemplate(row => Math.Round(row.ActualPriceOfUnit, voucherHeader.DecimalPlaces)));
					// The tax column is still added when TaxApplicable is false; it is only
					// hidden.
					AddColumn(columns, 4, "10%", "TaxAmount", Lang("Tax Amount"), voucherHeader.TaxApplicable,
						AmountTemplate(row => Math.Round(row.TaxAmount, voucherHeader.DecimalPlaces).ToString()));
					AddColumn(columns, 5, "10%", "FxNet", Lang("Subtotal"), true,
						AmountTemplate(row => Math.Round(row.FxNet, voucherHeader.DecimalPlaces).ToString()));
				}));
				gridContent.CloseComponent();

				gridContent.OpenComponent<GridAggregates>(7);
				gridContent.AddAttribute(8, "ChildContent", (RenderFragment)(aggregates =>
				{
					aggregates.OpenComponent<GridAggregate>(0);
					aggregates.AddAttribute(1, "ChildContent", (RenderFragment)(aggregate =>
					{
						aggregate.OpenComponent<GridAggregateColumns>(0);
						aggregate.AddAttribute(1, "ChildContent", (RenderFragment)(aggregateColumns =>
						{
							// The footer sums are added for TaxAmount and FxNet whatever the tax
							// column's visibility is.
							AddSumColumn(aggregateColumns, 0, "TaxAmount");
							AddSumColumn(aggregateColumns, 1, "FxNet");
						}));
						aggregate.CloseComponent();
					}));
					aggregates.CloseComponent();
				}));
				gridContent.CloseComponent();
			}));
			// The reference is stored so that later parameter changes can call Refresh on this
			// grid instance.
			builder.AddComponentReferenceCapture(4, grid => SfGrid = (SfGrid<VoucherStockDetailView>)grid);
			builder.CloseComponent();
		}

		private string Lang(string key)
		{
			// A missing key falls back to the key itself, so an absent "UOM" entry shows "UOM" as
			// the header.
			return LangDictionary.TryGetValue(key, out var text) ? text : key;
		}

		/// <summary>
		/// Each column is wrapped in its own region, so every call can reuse sequence numbers 0 to
		/// 5 without clashing with the other columns.
		/// </summary>
		private static void AddColumn(RenderTreeBuilder builder, int region, string width, string field, string headerText, bool visible, RenderFragment<object> template)
		{
			builder.OpenRegion(region);
			builder.OpenComponent<GridColumn>(0);
			builder.AddAttribute(1, "Width", width);
			builder.AddAttribute(2, "Visible", visible);
			builder.AddAttribute(3, "Field", field);
			builder.AddAttribute(4, "HeaderText", headerText);
			// With no template, the grid shows the bound field's value in its default format.
			if (template != null)
			{
				builder.AddAttribute(5, "Template", template);
			}
			builder.CloseComponent();
			builder.CloseRegion();
		}

		private static RenderFragment<object> ProductTemplate()
		{
			return context => content =>
			{
				var row = context as VoucherStockDetailView;
				content.OpenElement(0, "span");
				content.AddContent(1, row.ProductName);
				content.CloseElement();
			};
		}

		/// <summary>
		/// The caller's delegate picks and rounds the value, and this template appends a space and
		/// the header's currency name.
		/// </summary>
		private RenderFragment<object> AmountTemplate(Func<VoucherStockDetailView, object> amount)
		{
			return context => content =>
			{
				var row = context as VoucherStockDetailView;
				content.OpenElement(0, "span");
				content.AddContent(1, amount(row));
				content.AddContent(2, " ");
				content.AddContent(3, voucherHeader.CurrencyName);
				content.CloseElement();
			};
		}

		private void AddSumColumn(RenderTreeBuilder builder, int region, string field)
		{
			builder.OpenRegion(region);
			builder.OpenComponent<GridAggregateColumn>(0);
			builder.AddAttribute(1, "Field", field);
			builder.AddAttribute(2, "Type", AggregateType.Sum);
			builder.AddAttribute(3, "Format", "0.000");
			builder.AddAttribute(4, "FooterTemplate", (RenderFragment<object>)(context => content =>
			{
				// The Sum object is converted to decimal before rounding, so a sum of 10.5 and
				// 4.25 shows as 14.75 when DecimalPlaces is 2.
				decimal sum = Convert.ToDecimal((context as AggregateTemplateContext).Sum);
				content.OpenElement(0, "div");
				content.AddContent(1, Math.Round(sum, voucherHeader.DecimalPlaces));
				content.AddContent(2, " ");
				content.AddContent(3, voucherHeader.CurrencyName);
				content.CloseElement();
			}));
			builder.CloseComponent();
			builder.CloseRegion();
		}

		public SfGrid<VoucherStockDetailView> SfGrid { get; set; }
		protected override async Task OnParametersSetAsync()
		{
			// SfGrid is still null on the first parameter pass because it is captured only during
			// rendering, so the refresh is skipped and the grid does its own first load.
			if (SfGrid != null)
			{
				await SfGrid.Refresh();
			}
		}
		/// <summary>
		/// Both parameters default to empty objects, so Lang and the templates can run before the
		/// parent supplies values.
		/// </summary>
		[Parameter]
		public Dictionary<string, string> LangDictionary { get; set; } = new Dictionary<string, string>();
		[Parameter]
		public BillHeader voucherHeader { get; set; } = new BillHeader();
	}
}
