using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Pages;

namespace EldeLin.Blazor.Shared.Purchase;

[Authorize]
[Layout(typeof(PurchaseLayout))]
public partial class PaymentTemplateSPUR : ComponentBase
{
}
