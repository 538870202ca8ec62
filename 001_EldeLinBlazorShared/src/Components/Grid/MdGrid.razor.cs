/*
 * Renders a Syncfusion grid in one of two modes chosen by flags from the base class. In paging
 * mode the grid loads pages from DataRoute through a Web API data manager and offers sorting, menu
 * filtering and page-size choice. In infinite-scroll mode it binds Items directly with an adaptive
 * vertical layout. A sentinel div watched by an intersection observer then hands GetNextSet to an
 * AsyncOperation while the sentinel is visible. Both modes share the optional toolbar, the
 * ViewBill record click, aggregates and columns from the base class, and both store the grid
 * instance in Grid. If neither flag is set, nothing renders.
 */
using Ljbc1994.Blazor.IntersectionObserver;
using Ljbc1994.Blazor.IntersectionObserver.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.Grids;
using Navigations = Syncfusion.Blazor.Navigations;

namespace EldeLin.Blazor.Shared.Components.Grid;

public class MdGrid<TValue> : MdGridBase<TValue>
{
	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		// Paging is checked first, so it wins when both flags are true.
		if (AllowPagination)
		{
			builder.OpenElement(0, "div");
			builder.AddAttribute(1, "style", "height:100%");
			builder.OpenComponent<SfGrid<TValue>>(2);
			builder.AddAttribute(3, "Height", "100%");
			builder.AddAttribute(4, "Width", "auto");
			builder.AddAttribute(5, "EnableStickyHeader", true);
			builder.AddAttribute(6, "AllowResizing", true);
			builder.AddAttribute(7, "AllowPaging", true);
			builder.AddAttribute(8, "AllowSorting", true);
			builder.AddAttribute(9, "AllowFiltering", true);
			// GridQuery is sent along with every remote data request.
			builder.AddAttribute(10, "Query", GridQuery);
			builder.AddAttribute(11, "ChildContent", (RenderFragment)(grid =>
			{
				if (ToolbarTemplate != null)
				{
					grid.OpenComponent<Navigations.SfToolbar>(12);
					grid.AddAttribute(13, "ChildContent", (RenderFragment)(toolbar =>
					{
						toolbar.OpenComponent<Navigations.ToolbarItems>(14);
						toolbar.AddAttribute(15, "ChildContent", (RenderFragment)(items =>
						{
							items.OpenComponent<Navigations.ToolbarItem>(16);
							items.AddAttribute(17, "Type", Navigations.ItemType.Button);
							items.AddAttribute(18, "Template", (RenderFragment)(item => item.AddContent(19, ToolbarTemplate)));
							items.CloseComponent();
						}));
						toolbar.CloseComponent();
					}));
					grid.CloseComponent();
				}
				grid.OpenComponent<GridEvents<TValue>>(20);
				// Clicking a row calls ViewBill in both modes, while OnActionBegin is only wired
				// in paging mode.
				grid.AddAttribute(21, "OnRecordClick", EventCallback.Factory.Create<RecordClickEventArgs<TValue>>(this, ViewBill));
				grid.AddAttribute(22, "OnActionBegin", EventCallback.Factory.Create<ActionEventArgs<TValue>>(this, OnActionBeginHandler));
				grid.CloseComponent();
				// With Offline false, the data manager sends paging, sorting and filtering
				// requests to DataRoute through the WebApiAdaptor instead of working on a local
				// copy.
				grid.OpenComponent<SfDataManager>(23);
				grid.AddAttribute(24, "Offline", false);
				grid.AddAttribute(25, "Data", Items);
				grid.AddAttribute(26, "Adaptor", Adaptors.WebApiAdaptor);
				grid.AddAttribute(27, "Url", DataRoute);
				grid.CloseComponent();
				grid.OpenComponent<GridPageSettings>(28);
				// Shows 5 page buttons and 20 rows per page at first. 20 is also one of the sizes
				// the user can pick.
				grid.AddAttribute(29, "PageCount", 5);
				grid.AddAttribute(30, "PageSize", 20);
				grid.AddAttribute(31, "PageSizes", new[] { "5", "10", "20", "50" });
				grid.CloseComponent();
				grid.OpenComponent<GridEditSettings>(32);
				grid.AddAttribute(33, "ChildContent", (RenderFragment)(settings =>
				{
					settings.OpenComponent<GridFilterSettings>(34);
					settings.AddAttribute(35, "Type", Syncfusion.Blazor.Grids.FilterType.Menu);
					settings.CloseComponent();
				}));
				grid.CloseComponent();
				grid.OpenComponent<GridAggregates>(36);
				grid.AddAttribute(37, "ChildContent", (RenderFragment)(aggregates => aggregates.AddContent(38, MdAggregate)));
				grid.CloseComponent();
				grid.OpenComponent<GridColumns>(39);
				grid.AddAttribute(40, "ChildContent", (RenderFragment)(columns => columns.AddContent(41, MdGridColumns)));
				grid.CloseComponent();
			}));
			// The grid instance is stored in Grid so code in the base class can act on it.
			builder.AddComponentReferenceCapture(42, value => Grid = (SfGrid<TValue>)value);
			builder.CloseComponent();
			builder.CloseElement();
		}
		else if (AllowInfiniteScroll)
		{
			// Sequence numbers carry on from the paging branch (43 onward), so the renderer never
			// mixes frames of the two layouts when the flags change. This grid has no paging,
			// filtering or fixed height, and it grows as Items grows.
			builder.OpenComponent<SfGrid<TValue>>(43);
			builder.AddAttribute(44, "DataSource", Items);
			builder.AddAttribute(45, "Width", "auto");
			builder.AddAttribute(46, "EnableStickyHeader", true);
			builder.AddAttribute(47, "AllowResizing", true);
			builder.AddAttribute(48, "AllowSorting", true);
			builder.AddAttribute(49, "EnableAdaptiveUI", true);
			builder.AddAttribute(50, "AdaptiveUIMode", AdaptiveMode.Mobile);
			builder.AddAttribute(51, "RowRenderingMode", RowDirection.Vertical);
			builder.AddAttribute(52, "ChildContent", (RenderFragment)(grid =>
			{
				if (ToolbarTemplate != null)
				{
					grid.OpenComponent<Navigations.SfToolbar>(53);
					grid.AddAttribute(54, "ChildContent", (RenderFragment)(toolbar =>
					{
						toolbar.OpenComponent<Navigations.ToolbarItems>(55);
						toolbar.AddAttribute(56, "ChildContent", (RenderFragment)(items =>
						{
							items.OpenComponent<Navigations.ToolbarItem>(57);
							items.AddAttribute(58, "Type", Navigations.ItemType.Button);
							items.AddAttribute(59, "Template", (RenderFragment)(item => item.AddContent(60, ToolbarTemplate)));
							items.CloseComponent();
						}));
						toolbar.CloseComponent();
					}));
					grid.CloseComponent();
				}
				grid.OpenComponent<GridEvents<TValue>>(61);
				grid.AddAttribute(62, "OnRecordClick", EventCallback.Factory.Create<RecordClickEventArgs<TValue>>(this, ViewBill));
				grid.CloseComponent();
				grid.OpenComponent<GridAggregates>(63);
				grid.AddAttribute(64, "ChildContent", (RenderFragment)(aggregates => aggregates.AddContent(65, MdAggregate)));
				grid.CloseComponent();
				grid.OpenComponent<GridColumns>(66);
				grid.AddAttribute(67, "ChildContent", (RenderFragment)(columns => columns.AddContent(68, MdGridColumns)));
				grid.CloseComponent();
			}));
			builder.AddComponentReferenceCapture(69, value => Grid = (SfGrid<TValue>)value);
			builder.CloseComponent();
			// The sentinel is only rendered once Items exists, which keeps the next-set loading
			// from starting before any data is bound.
			if (Items != null)
			{
				builder.OpenComponent<IntersectionObserve>(70);
				builder.AddAttribute(71, "ChildContent", (RenderFragment<IntersectionObserverContext>)(context => observer =>
				{
					observer.OpenElement(72, "div");
					observer.AddAttribute(73, "style", "padding:1rem;");
					// Putting this div into context.Ref is what tells the observer which element
					// to watch.
					observer.AddElementReferenceCapture(74, value => context.Ref.Current = value);
					// AsyncOperation exists only while the sentinel is visible. Scrolling away
					// removes it, and scrolling back renders a new one with GetNextSet; the
					// parameter name AsyncOpertaion is passed as it stands.
					if (context.IsIntersecting)
					{
						observer.OpenComponent<AsyncOperation>(75);
						observer.AddAttribute(76, "AsyncOpertaion", EventCallback.Factory.Create(this, GetNextSet));
						observer.CloseComponent();
					}
					observer.CloseElement();
				}));
				builder.CloseComponent();
			}
		}
	}
}
