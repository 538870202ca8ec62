/*
 * Authorized page for a purchase order request, shown inside the purchase layout.
 */
using EldeLin.Blazor.Shared.AuthProvider;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;

namespace EldeLin.Blazor.Shared.Purchase
{
    [Authorize]
    [Layout(typeof(PurchaseLayout))]
    [Route("/PurchasesPORequest/{POId:int}")]
    [Route("/PurchasesPORequest/New")]
    public partial class PurchaseOrderRequestDetails
    {
        /// <summary>
        /// Taken from the {POId:int} segment. The /New route supplies no value.
        /// </summary>
        [Parameter]
        public int POId { get; set; }

    }
}
