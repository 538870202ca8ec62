/*
 * Builds the fixed-assets dashboard page by writing the Blazor render tree by hand. The page has
 * three summary cards, two pairs of accumulation charts (asset count and value by category, then
 * by location), a pivot table of Value with locations as rows and categories as columns, and a
 * paged grid of recent transactions filtered by two drop-downs. All data, selections and flags
 * come from FixedAssetsDashboardBase. The dashboard body appears only while IsRender is true, but
 * the loading spinner is emitted on every render. The AddCard, AddAccumulationChart and
 * AddGridColumn helpers each open their own region, so the sequence numbers inside them start
 * again at 0 without clashing with the caller's numbers.
 */
using EldeLin.Blazor.Shared.helper;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using EldeLin.Application;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using Newtonsoft.Json;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Charts;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.PivotView;
using System;
using System.Collections.Generic;
using System.Net.Http.Json;
using System.Text.Json;
using Syncfusion.Blazor.DropDowns;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.Components.Cards;
using EldeLin.Blazor.Shared.PointofSales.Components;
namespace EldeLin.Blazor.Shared.FixedAssets
{
	/// <summary>
	/// Reached at /FA inside FixedAssetsLayout, and only for authorized users.
	/// </summary>
	[Route("/FA")]
	[Layout(typeof(FixedAssetsLayout))]
	[Authorize]
	public class FixedAssetsDashboard : FixedAssetsDashboardBase
    {
		/// <summary>
		/// Sequence numbers are fixed literals grouped by block (0s cards, 10s and 20s charts, 30s
		/// pivot, 50s to 80s transactions, 90s spinner), so Blazor's diff can match the same
		/// element across renders; renumbering or reusing a value inside one builder scope breaks
		/// that matching.
		/// </summary>
		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			// When IsRender is false, only the spinner below is produced, so the page shows
			// nothing but the loading dialog.
			if (IsRender)
			{
				builder.OpenComponent<DashboardCardBase>(0);
				// Lays the three cards out in a single row.
				builder.AddAttribute(1, "CardByRow", 3);
				builder.AddAttribute(2, "Cards", (RenderFragment)(cards =>
				{
					// N0 drops decimals and groups digits (1234 gives "1,234" in an English
					// culture); the two value cards use N3, so 1234.5 gives "1,234.500".
					// Separators follow the current culture.
					AddCard(cards, 0, CardsData.NumberOfFixedAssets.ToString("N0"), "Number of Fixed Assets", "fa-solid fa-building-wheat fa-flip-horizontal");
					AddCard(cards, 1, CardsData.OriginalFixedAssetsValue.ToString("N3"), "Original Fixed Assets Value", "fa-solid fa-money-bill");
					AddCard(cards, 2, CardsData.NetAssetsValue.ToString("N3"), "Net Assets Value", "fa-solid fa-money-bill");
				}));
				builder.CloseComponent();

				builder.OpenElement(10, "div");
				builder.AddAttribute(11, "class", "row row-cols-xl-2 row-cols-lg-1 row-cols-sm-1  row-cols-md-1  dashboard");

				builder.OpenElement(12, "div");
				builder.AddAttribute(13, "class", "col");
				builder.OpenElement(14, "div");
				builder.AddAttribute(15, "class", "chart-card ");
				builder.OpenElement(16, "h1");
				builder.AddContent(17, Localize("Fixed Assets By Category"));
				builder.CloseElement();
				// Each pair of charts reads the same collection and changes only the y field, Qty
				// for the count chart and Value for the value chart.
				AddAccumulationChart(builder, 18, "Count by category", AssetsByCategory, "CategoryName", "Qty");
				AddAccumulationChart(builder, 19, "Current value by category", AssetsByCategory, "CategoryName", "Value");
				builder.CloseElement();
				builder.CloseElement();

				builder.OpenElement(20, "div");
				builder.AddAttribute(21, "class", "col");
				builder.OpenElement(22, "div");
				builder.AddAttribute(23, "class", "chart-card");
				builder.OpenElement(24, "h1");
				builder.AddContent(25, Localize("Fixed Assets By Location"));
				builder.CloseElement();
				AddAccumulationChart(builder, 26, "Count by location", AssetsByLocation, "LocationName", "Qty");
				AddAccumulationChart(builder, 27, "Current Value By Location", AssetsByLocation, "LocationName", "Value");
				builder.CloseElement();
				builder.CloseElement();

				builder.CloseElement();

				builder.OpenElement(30, "div");
				builder.AddAttribute(31, "class", "row dashboard");
				builder.OpenElement(32, "div");
				builder.AddAttribute(33, "class", "col");
				builder.OpenElement(34, "div");
				builder.AddAttribute(35, "class", "chart-card ");
				// The field list is hidden, so users cannot rearrange the layout. Categories form
				// the columns, locations the rows and Value the cells, all read from DataSource.
				builder.OpenComponent<SfPivotView<PivotTableView>>(36);
				builder.AddAttribute(37, "ShowFieldList", false);
				builder.AddAttribute(38, "Height", "auto");
				builder.AddAttribute(39, "ChildContent", (RenderFragment)(pivot =>
				{
					pivot.OpenComponent<PivotViewDataSourceSettings<PivotTableView>>(0);
					pivot.AddAttribute(1, "ExpandAll", false);
					pivot.AddAttribute(2, "EnableSorting", true);
					pivot.AddAttribute(3, "DataSource", DataSource);
					pivot.AddAttribute(4, "ChildContent", (RenderFragment)(settings =>
					{
						settings.OpenComponent<PivotViewColumns>(0);
						settings.AddAttribute(1, "ChildContent", (RenderFragment)(columns =>
						{
							columns.OpenComponent<PivotViewColumn>(0);
							columns.AddAttribute(1, "Name", "CategoryName");
							columns.AddAttribute(2, "Caption", Localize("Category Name"));
							columns.CloseComponent();
						}));
						// Sibling components under the settings builder use sequences 0, 2 and 4,
						// and their attributes fill the numbers in between, which keeps every
						// value in this scope unique.
						settings.CloseComponent();
						settings.OpenComponent<PivotViewRows>(2);
						settings.AddAttribute(3, "ChildContent", (RenderFragment)(rows =>
						{
							rows.OpenComponent<PivotViewRow>(0);
							rows.AddAttribute(1, "Name", "LocationName");
							rows.AddAttribute(2, "Caption", Localize("Location Name"));
							rows.CloseComponent();
						}));
						settings.CloseComponent();
						settings.OpenComponent<PivotViewValues>(4);
						settings.AddAttribute(5, "ChildContent", (RenderFragment)(values =>
						{
							values.OpenComponent<PivotViewValue>(0);
							values.AddAttribute(1, "Name", "Value");
							values.AddAttribute(2, "Caption", "Value");
							values.CloseComponent();
						}));
						settings.CloseComponent();
					}));
					pivot.CloseComponent();
					pivot.OpenComponent<PivotViewGridSettings>(5);
					pivot.AddAttribute(6, "ColumnWidth", 120d);
					pivot.CloseComponent();
				}));
				// Keeps a reference to the rendered pivot in PivotData. It is set only after the
				// component renders, so it stays unassigned while IsRender is false.
				builder.AddComponentReferenceCapture(40, value => PivotData = (SfPivotView<PivotTableView>)value);
				builder.CloseComponent();
				builder.CloseElement();
				builder.CloseElement();
				builder.CloseElement();

				builder.OpenElement(50, "div");
				builder.AddAttribute(51, "class", "row dashboard");
				builder.OpenElement(52, "div");
				builder.AddAttribute(53, "class", "col");
				builder.OpenElement(54, "div");
				builder.AddAttribute(55, "class", "chart-card");

				builder.OpenElement(56, "div");
				builder.AddAttribute(57, "class", "d-flex justify-content-around m-2");

				builder.OpenElement(58, "div");
				builder.AddAttribute(59, "class", "d-flex gap-1");
				builder.OpenElement(60, "span");
				builder.AddAttribute(61, "style", "width:100%");
				builder.AddContent(62, Localize("Document Type"));
				builder.CloseElement();
				// The list items are DocumentTypeView rows; the Id field becomes the byte value
				// and DocumentName is the shown text.
				builder.OpenComponent<SfDropDownList<byte, DocumentTypeView>>(63);
				builder.AddAttribute(64, "DataSource", DocumentTypeData);
				builder.AddAttribute(65, "Value", DocumentTypeSelected);
				// ValueChanged and ValueExpression together give two-way binding of
				// DocumentTypeSelected, written by hand here because there is no @bind-Value
				// outside Razor markup.
				builder.AddAttribute(66, "ValueChanged", EventCallback.Factory.Create<byte>(this, value => { DocumentTypeSelected = value; }));
				builder.AddAttribute(67, "ValueExpression", (System.Linq.Expressions.Expression<Func<byte>>)(() => DocumentTypeSelected));
				builder.AddAttribute(68, "ChildContent", (RenderFragment)(dropDown =>
				{
					dropDown.OpenComponent<DropDownListFieldSettings>(0);
					dropDown.AddAttribute(1, "Value", "Id");
					dropDown.AddAttribute(2, "Text", "DocumentName");
					dropDown.CloseComponent();
					dropDown.OpenComponent<DropDownListEvents<byte, DocumentTypeView>>(3);
					// ChangeDoc from the base class also runs on each change of the document type,
					// alongside the binding above.
					dropDown.AddAttribute(4, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.ChangeEventArgs<byte, DocumentTypeView>>(this, ChangeDoc));
					dropDown.CloseComponent();
				}));
				builder.CloseComponent();
				builder.CloseElement();

				builder.OpenElement(70, "div");
				builder.AddAttribute(71, "class", "d-flex gap-4");
				builder.OpenElement(72, "span");
				builder.AddContent(73, Localize("Status"));
				builder.CloseElement();
				builder.OpenComponent<SfDropDownList<byte, DocumentStatus>>(74);
				builder.AddAttribute(75, "DataSource", StatusData);
				builder.AddAttribute(76, "Value", StatusSelected);
				builder.AddAttribute(77, "ValueChanged", EventCallback.Factory.Create<byte>(this, value => { StatusSelected = value; }));
				builder.AddAttribute(78, "ValueExpression", (System.Linq.Expressions.Expression<Func<byte>>)(() => StatusSelected));
				builder.AddAttribute(79, "ChildContent", (RenderFragment)(dropDown =>
				{
					dropDown.OpenComponent<DropDownListFieldSettings>(0);
					dropDown.AddAttribute(1, "Value", "Id");
					dropDown.AddAttribute(2, "Text", "StatusName");
					dropDown.CloseComponent();
					dropDown.OpenComponent<DropDownListEvents<byte, DocumentStatus>>(3);
					// Change from the base class handles each change of the status selection, the
					// same way ChangeDoc does for the document type.
					dropDown.AddAttribute(4, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.ChangeEventArgs<byte, DocumentStatus>>(this, Change));
					dropDown.CloseComponent();
				}));
				builder.CloseComponent();
				builder.CloseElement();

				builder.CloseElement();

				builder.OpenComponent<Syncfusion.Blazor.Grids.SfGrid<AssetRecentTransctionView>>(80);
				builder.AddAttribute(81, "Width", "auto");
				builder.AddAttribute(82, "Height", "auto");
				builder.AddAttribute(83, "AllowResizing", true);
				builder.AddAttribute(84, "AllowPaging", true);
				builder.AddAttribute(85, "ChildContent", (RenderFragment)(grid =>
				{
					grid.OpenComponent<SfDataManager>(0);
					// The grid gets its rows through a custom adaptor instead of an in-memory
					// list, so paging goes through CustomAdapterV2 and the RecentTransactions
					// endpoint.
					grid.AddAttribute(1, "Adaptor", Adaptors.CustomAdaptor);
					grid.AddAttribute(2, "ChildContent", (RenderFragment)(manager =>
					{
						manager.OpenComponent<CustomAdapterV2<AssetRecentTransctionView>>(0);
						manager.AddAttribute(1, "URl", "api/AssetsDashboard/RecentTransactions");
						// The anonymous parameter object is built at render time from the current
						// DocType and Status selections. A new selection reaches the adaptor only
						// after a re-render rebuilds this attribute.
						manager.AddAttribute(2, "ObjectPatameter", new { DocType = DocumentTypeSelected, Status = StatusSelected });
						manager.CloseComponent();
					}));
					grid.CloseComponent();
					grid.OpenComponent<GridPageSettings>(3);
					// Six transactions per page.
					grid.AddAttribute(4, "PageSize", 6);
					grid.CloseComponent();
					grid.OpenComponent<GridColumns>(5);
					grid.AddAttribute(6, "ChildContent", (RenderFragment)(columns =>
					{
						AddGridColumn(columns, 0, nameof(AssetRecentTransctionView.ReferenceNumber), "Reference", null);
						AddGridColumn(columns, 1, nameof(AssetRecentTransctionView.Location), "Location", null);
						AddGridColumn(columns, 2, nameof(AssetRecentTransctionView.Amount), "Amount", null);
						// "d" shows only the short date part, for example 3/14/2024 in an en-US
						// culture.
						AddGridColumn(columns, 3, nameof(AssetRecentTransctionView.Date), "Date", "d");
						columns.OpenComponent<GridColumn>(4);
						columns.AddAttribute(5, "Field", nameof(AssetRecentTransctionView.StatusId));
						columns.AddAttribute(6, "HeaderText", Localize("Status"));
						// The status column replaces the raw StatusId with an InventoryStatus
						// component. The template receives each row as object and casts it back to
						// AssetRecentTransctionView.
						columns.AddAttribute(7, "Template", (RenderFragment<object>)(context => status =>
						{
							var O = context as AssetRecentTransctionView;
							status.OpenComponent<InventoryStatus>(0);
							// If the row is null or of another type, status 1 is shown instead of
							// throwing.
							status.AddAttribute(1, "StatusId", O == null ? (byte)1 : O.StatusId);
							status.CloseComponent();
						}));
						columns.CloseComponent();
					}));
					grid.CloseComponent();
				}));
				// Keeps the grid instance in SfGrid so base-class code can act on it after it
				// renders.
				builder.AddComponentReferenceCapture(86, value => SfGrid = (Syncfusion.Blazor.Grids.SfGrid<AssetRecentTransctionView>)value);
				builder.CloseComponent();

				builder.CloseElement();
				builder.CloseElement();
				builder.CloseElement();
			}

			// Placed outside the IsRender block with its own sequence range, so the spinner keeps
			// the same identity whether or not the dashboard body is drawn.
			builder.OpenComponent<PosSpinnerDialogBox>(90);
			builder.AddAttribute(91, "Message", Localize("Fetching Fixed Assets Insights"));
			builder.AddAttribute(92, "IsVisible", ShowLoadingSpinner);
			// Writes the dialog's visibility back into ShowLoadingSpinner when the dialog changes
			// it itself.
			builder.AddAttribute(93, "IsVisibleChanged", EventCallback.Factory.Create<bool>(this, newValue => { ShowLoadingSpinner = newValue; }));
			builder.CloseComponent();
		}

		/// <summary>
		/// Each key is the English caption, looked up in the Language dictionary through
		/// DictionaryExtension.GetValueOrDefault.
		/// </summary>
		private string Localize(string key) => DictionaryExtension.GetValueOrDefault(Language, key);

		/// <summary>
		/// Wraps one Card in a region keyed by sequence, so several cards can sit side by side in
		/// one fragment with internal numbers 0 to 3. The title is localized here; the amount and
		/// icon are passed through as given.
		/// </summary>
		private void AddCard(RenderTreeBuilder builder, int sequence, string amount, string title, string icon)
		{
			builder.OpenRegion(sequence);
			builder.OpenComponent<Card>(0);
			builder.AddAttribute(1, "Amount", amount);
			builder.AddAttribute(2, "Title", Localize(title));
			builder.AddAttribute(3, "Icon", icon);
			builder.CloseComponent();
			builder.CloseRegion();
		}

		/// <summary>
		/// Emits one accumulation chart with data labels, tooltip and legend turned on, inside a
		/// region keyed by sequence. The data source is taken as object and cast to
		/// IEnumerable&lt;object&gt;, so it must be a collection of reference types; a list of
		/// structs or a non-enumerable would throw InvalidCastException while the chart's content
		/// renders.
		/// </summary>
		private void AddAccumulationChart(RenderTreeBuilder builder, int sequence, string title, object dataSource, string xName, string yName)
		{
			builder.OpenRegion(sequence);
			builder.OpenComponent<SfAccumulationChart>(0);
			builder.AddAttribute(1, "Title", Localize(title));
			builder.AddAttribute(2, "ChildContent", (RenderFragment)(chart =>
			{
				chart.OpenComponent<AccumulationChartSeriesCollection>(0);
				chart.AddAttribute(1, "ChildContent", (RenderFragment)(collection =>
				{
					collection.OpenComponent<AccumulationChartSeries>(0);
					collection.AddAttribute(1, "DataSource", (IEnumerable<object>)dataSource);
					collection.AddAttribute(2, "XName", xName);
					collection.AddAttribute(3, "YName", yName);
					collection.AddAttribute(4, "ChildContent", (RenderFragment)(series =>
					{
						series.OpenComponent<AccumulationDataLabelSettings>(0);
						series.AddAttribute(1, "Visible", true);
						series.CloseComponent();
					}));
					collection.CloseComponent();
				}));
				chart.CloseComponent();
				// Tooltip and legend settings use sequences 2 and 4 after the series collection at
				// 0, keeping the numbers unique within the chart's content.
				chart.OpenComponent<AccumulationChartTooltipSettings>(2);
				chart.AddAttribute(3, "Enable", true);
				chart.CloseComponent();
				chart.OpenComponent<AccumulationChartLegendSettings>(4);
				chart.AddAttribute(5, "Visible", true);
				chart.CloseComponent();
			}));
			builder.CloseComponent();
			builder.CloseRegion();
		}

		/// <summary>
		/// Adds a bound GridColumn with a localized header. A null format leaves out the Format
		/// attribute so the grid uses its default display, and the skipped sequence 2 is allowed
		/// because sequence numbers only need to rise, not be contiguous.
		/// </summary>
		private void AddGridColumn(RenderTreeBuilder builder, int sequence, string field, string headerText, string format)
		{
			builder.OpenRegion(sequence);
			builder.OpenComponent<GridColumn>(0);
			builder.AddAttribute(1, "Field", field);
			if (format != null)
			{
				builder.AddAttribute(2, "Format", format);
			}
			builder.AddAttribute(3, "HeaderText", Localize(headerText));
			builder.CloseComponent();
			builder.CloseRegion();
		}
    }
}
