/*
 * Hosts MasterProductDetailsPage in a large resizable modal with its toolbar hidden. Callers open
 * it through Open, with a product id, or OpenAsProductMaster, with a master id. Each of these sets
 * one id and the Show flag, then forces a render.
 */
using EldeLin.Blazor.Shared.Inventory_Pages.Products.ProductDetailsComponents;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Options;
using Syncfusion.Blazor.Popups;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Products.ProductDetails
{
	public class ProductMasterDetailsDialog : ComponentBase
	{
		private int ProductMasterId { get; set; }

		/// <summary>
		/// Passed to the inner page as ProductId; it stays zero until Open is called.
		/// </summary>
		private int Product { get; set; }

		private bool Show { get; set; }

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenComponent<SfDialog>(0);
			builder.AddAttribute(1, "EnableResize", true);
			builder.AddAttribute(2, "AllowDragging", true);
			builder.AddAttribute(3, "Width", "1120");
			builder.AddAttribute(4, "Height", "835");
			builder.AddAttribute(5, "ShowCloseIcon", true);
			builder.AddAttribute(6, "IsModal", true);
			builder.AddAttribute(7, "Visible", Show);
			// Writes the user's close back into Show so the dialog's state and the flag agree, and
			// a later Open changes Show back to true.
			builder.AddAttribute(8, "VisibleChanged", EventCallback.Factory.Create<bool>(this, visible => { Show = visible; }));
			builder.AddAttribute(9, "ChildContent", (RenderFragment)(dialog =>
			{
				dialog.OpenComponent<DialogTemplates>(10);
				dialog.AddAttribute(11, "Content", (RenderFragment)(content =>
				{
					content.OpenElement(12, "div");
					content.AddAttribute(13, "class", "modal_container");
					content.OpenComponent<MasterProductDetailsPage>(14);
					content.AddAttribute(15, "ProductMasterId", ProductMasterId);
					content.AddAttribute(16, "ProductId", Product);
					content.AddAttribute(17, "ShowToolbar", false);
					content.CloseComponent();
					content.CloseElement();
				}));
				dialog.CloseComponent();
			}));
			builder.CloseComponent();
		}

		/// <summary>
		/// Leaves ProductMasterId as it was, so after an earlier OpenAsProductMaster call the inner
		/// page receives both ids.
		/// </summary>
		public void Open(int productId)
		{
			Product = productId;
			Show = true;
			// Needed because this method is called from outside the component's own event
			// handlers, which Blazor doesn't follow with an automatic render.
			StateHasChanged();
		}

		public void OpenAsProductMaster(int ProductMaster)
		{
			// Leaves Product unchanged, just as Open leaves ProductMasterId unchanged.
			ProductMasterId = ProductMaster;
			Show = true;
			StateHasChanged();
		}
	}
}
