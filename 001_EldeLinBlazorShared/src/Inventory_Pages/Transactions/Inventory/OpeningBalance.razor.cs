/*
 * Authorized page that lists stock document headers for document type 13 through InvStockHeaders,
 * with the supplier column off, base route "OpeningBalance" and screen code "IOP". A
 * ScreenExplantionComp with fixed ids is rendered below it.
 */
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Services;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System.ComponentModel.DataAnnotations;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Inventory
{
    [Route("/OpeningBalance")]
    [Authorize]
    [Layout(typeof(InventoryLayout))]
    public class OpeningBalance : ComponentBase
    {

        [Inject]
        NavigationManager NavigationManager { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<InvStockHeaders>(0);
            // Cast to byte because InvStockHeaders declares DocumentTypeId as byte, and a boxed
            // int would not be accepted for that parameter.
            builder.AddAttribute(1, "DocumentTypeId", (byte)13);
            builder.AddAttribute(2, "ShowSupplier", false);
            builder.AddAttribute(3, "BaseRoute", "OpeningBalance");
            builder.AddAttribute(4, "ScreenCode", "IOP");
            builder.CloseComponent();
            builder.AddMarkupContent(5, "\n ");
            builder.OpenComponent<ScreenExplantionComp>(6);
            builder.AddAttribute(7, "Screenid", 3);
            builder.AddAttribute(8, "Customid", (int?)226);
            builder.CloseComponent();
        }
    }
}
