/*
 * Purchase order page shown inside the accounts layout, reached by numeric id or at
 * /PurchasesAcc/New.
 */
using EldeLin.Blazor.Shared.AccountingPages;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
namespace EldeLin.Blazor.Shared.Purchase
{
    [Layout(typeof(AccountsLayout))]
    [Route("/Acc/PurchaseOrders/{POId:int}")]
    [Route("/PurchasesAcc/New")]
    public partial class PurchaseOrdersDetailsForAccount
    {
        /// <summary>
        /// Taken from the {POId:int} segment. The /New route supplies no value.
        /// </summary>
        [Parameter]
        public int POId { get; set; }

    }
}
