/*
 * Sales product detail page with two routes: the master id alone, or the master id and a product
 * id. It hosts the shared master product page with toolbar and sidebar hidden. Its redirect route
 * is "SALProducts", the same route the list page uses.
 */
using System.Net.Http;
using System.Net.Http.Json;

using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;

using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Inventory_Pages.Products.ProductDetailsComponents;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;

using Microsoft.JSInterop;

namespace EldeLin.Blazor.Shared.Sales.SaleProducts
{
    [Authorize]
    [Layout(typeof(SalesLayout))]
    [Route("/SALProducts/{ProductMasterId:int}")]
    [Route("/SALProducts/{ProductMasterId:int}/{Product:int}")]
    public class SaleProductDetails : ComponentBase
    {
        [Parameter] public int ProductMasterId { get; set; }
        /// <summary>
        /// Stays 0 on the single-segment route; passed on as ProductId.
        /// </summary>
        [Parameter] public int Product { get; set; }
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {

            __builder.OpenComponent<MasterProductDetailsPage>(0);
            __builder.AddAttribute(1, "ProductMasterId", ProductMasterId);
            __builder.AddAttribute(2, "ProductId", Product);
            __builder.AddAttribute(3, "ShowToolbar", false);
            __builder.AddAttribute(4, "ShowSidebar", false);
            // The same caller id 7 that the other Sales pages pass.
            __builder.AddAttribute(5, "ScreenExpCAllerID", 7);
            __builder.AddAttribute(6, "RedirectRoute", "SALProducts");
            __builder.CloseComponent();
        }
    }
}
