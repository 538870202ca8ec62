/*
 * Authorized purchase order page in the purchase layout, opened by numeric id or at /New.
 */
using EldeLin.Blazor.Shared.AuthProvider;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;

namespace EldeLin.Blazor.Shared.Purchase
{
    [Authorize]
    [Layout(typeof(PurchaseLayout))]
    [Route("/PurchasesPO/{POId:int}")]
    [Route("/PurchasesPO/New")]
    public partial class PurchaseOrdersDetailsForPurchase
    {
        [Parameter]
        public int POId { get; set; }
        /// <summary>
        /// Filled from the RetrieveReferenceNumber query-string value. It is null when the URL has
        /// none.
        /// </summary>
        [Parameter]
        [SupplyParameterFromQuery]
        public string? RetrieveReferenceNumber { get; set; }
    }
}
