/*
 * Routable, authorized page in InventoryLayout that passes its route ids to
 * MasterProductDetailsPage; it renders nothing else.
 */
using EldeLin.Blazor.Shared.Inventory_Pages.Products.ProductDetailsComponents;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Products.ProductDetails
{
	[Microsoft.AspNetCore.Authorization.Authorize]
	[Layout(typeof(InventoryLayout))]
	[Route("/Products/{ProductMasterId:int}")]
	[Route("/Products/{ProductMasterId:int}/{Product:int}")]
	public class ProductMasterDetailsPage : ComponentBase
	{
		[Parameter]
		public int ProductMasterId { get; set; }

		[Parameter]
		public int Product { get; set; }

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenComponent<MasterProductDetailsPage>(0);
			builder.AddAttribute(1, "ProductMasterId", ProductMasterId);
			// The route parameter Product is mapped onto the inner component's ProductId.
			builder.AddAttribute(2, "ProductId", Product);
			builder.CloseComponent();
		}
	}
}
