/*
 * Serves /RequestForQoutation to authorized users inside the inventory layout. It renders a
 * DocumentsList with document type 1, screen code PQR and base route RequestForQoutation.
 */
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Authorization;
namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases
{

    [Authorize]
    [Layout(typeof(InventoryLayout))]
    [Route("/RequestForQoutation")]
    public class RequestForQoutation : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DocumentsList>(0);
            builder.AddAttribute(1, "DocumentTypeId", (byte)1);
            builder.AddAttribute(2, "ScreenCode", "PQR");
            builder.AddAttribute(3, "BaseRoute", "RequestForQoutation");
            builder.CloseComponent();
        }
    }
}
