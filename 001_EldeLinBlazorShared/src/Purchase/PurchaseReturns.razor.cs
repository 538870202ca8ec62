/*
 * Authorized purchase returns page at /PUR/PurchaseReturn, the same path the return details page
 * extends.
 */
using EldeLin.Blazor.Shared.AuthProvider;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;

namespace EldeLin.Blazor.Shared.Purchase
{

    [Authorize]
    [Layout(typeof(PurchaseLayout))]
    [Route("/PUR/PurchaseReturn")]
    public partial class PurchaseReturns
    {
        [Inject]
        NavigationManager NavigationManager { get; set; }
    }
}
