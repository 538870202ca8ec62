/*
 * Builds the purchase-order detail grid's cell templates and its tab animation setting as
 * hand-written render fragments. Each cell template casts the grid's row object to
 * PurchaseOrderDetail and emits either a span or a child component. Sequence numbers are fixed
 * literals within each fragment, so Blazor's diffing matches the same output across renders.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Blazored.LocalStorage;
using Microsoft.JSInterop;
using Newtonsoft.Json;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Buttons;
using EldeLin.Blazor.Shared.Services;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents;
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases
{
	public partial class PurchaseOrdersDetailsBatch : PurchaseOrdersDetailsBatchBase
	{
		public RenderFragment<object> IDTemplate => (context) => (RenderTreeBuilder __builder) =>
		{
			// Unlike the other templates, there is no fallback here, so the row must be a
			// PurchaseOrderDetail.
			string CUID = (context as PurchaseOrderDetail).ProductCode;
			__builder.OpenElement(0, "span");
			__builder.AddContent(1, CUID);
			__builder.CloseElement();
		};

		public RenderFragment<object> NameTemplate => (context) => (RenderTreeBuilder __builder) =>
		{
			// A row of any other type becomes an empty detail and renders an empty span.
			PurchaseOrderDetail product = context as PurchaseOrderDetail ?? new();

			__builder.OpenElement(0, "span");
			// The title repeats the name as a hover tooltip.
			__builder.AddAttribute(1, "title", product.ProductName);
			__builder.AddContent(2, product.ProductName);
			__builder.CloseElement();
		};

		public RenderFragment<object> CategoryTemplate => (context) => (RenderTreeBuilder __builder) =>
		{
			PurchaseOrderDetail product = context as PurchaseOrderDetail ?? new();

			__builder.OpenComponent<CategoryColumn>(0);
			// CategoryColumn receives the whole row through its Context parameter.
			__builder.AddAttribute(1, "Context", product);
			__builder.CloseComponent();
		};

		public RenderFragment SetEffect => (RenderTreeBuilder __builder) =>
		{
			// Both tab transitions use SlideTopIn; sequence numbers continue from 0 to 3 across
			// the two components.
			__builder.OpenComponent<TabAnimationPrevious>(0);
			__builder.AddAttribute(1, "Effect", AnimationEffect.SlideTopIn);
			__builder.CloseComponent();
			__builder.OpenComponent<TabAnimationNext>(2);
			__builder.AddAttribute(3, "Effect", AnimationEffect.SlideTopIn);
			__builder.CloseComponent();
		};
	}
}
