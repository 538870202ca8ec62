/*
 * Sales product list page: it hosts the shared product list with the side bar off, caller id 7 and
 * "SALProducts" as the redirect route. It then adds a style block that lets toolbars take their
 * parent's background.
 */
using System;
using System.Net.Http;
using System.Net.Http.Json;

using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;


namespace EldeLin.Blazor.Shared.Sales.SaleProducts
{
    [Authorize]
    [Layout(typeof(SalesLayout))]
    [Route("/SALProducts")]
    public class SaleProduct : ComponentBase
    {
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<Inventory_Pages.Products.ProductLists.ProductsListComp>(0);
            __builder.AddAttribute(1, "ShowSideBar", false);
            __builder.AddAttribute(2, "ScreenExpCAllerID", (Int32?)7);
            __builder.AddAttribute(3, "RedirectRoute", "SALProducts");
            __builder.CloseComponent();
            __builder.AddMarkupContent(4, "\r\n\r\n\r\n");
            // A style element applies to the whole document while this page is rendered, so other
            // toolbars on screen get these rules too.
            __builder.AddMarkupContent(5, @"<style>
    .e-toolbar {
        background: inherit;
        background-color: inherit;
    }

        .e-toolbar.e-control, .e-toolbar-items {
            background-color: inherit !important;
        }
</style>");
        }
    }
}
