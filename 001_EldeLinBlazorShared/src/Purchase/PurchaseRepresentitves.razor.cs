using EldeLin.Blazor.Shared.AuthProvider;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;

namespace EldeLin.Blazor.Shared.Purchase
{
    [Authorize]
    [Layout(typeof(PurchaseLayout))]
    [Route("/PPurchaseRepresentitves")]
    public partial class PurchaseRepresentitves
    {
    }
}
