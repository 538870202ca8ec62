/*
 * Authorized page for a planned purchase order, shown inside the purchase layout.
 */
using EldeLin.Blazor.Shared.AuthProvider;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;

namespace EldeLin.Blazor.Shared.Purchase
{
    [Authorize]
    [Layout(typeof(PurchaseLayout))]
    [Route("/PurchasesPlannedPO/{POId:int}")]
    [Route("/PurchasesPlannedPO/New")]
    public partial class PurchaseOrderPlannedDetails
    {
        /// <summary>
        /// Taken from the {POId:int} segment. The /New route supplies no value.
        /// </summary>
        [Parameter]
        public int POId { get; set; }

    }
}
