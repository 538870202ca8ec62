using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;

namespace EldeLin.Blazor.Shared.AccountingPages;

[Authorize]
[Layout(typeof(AccountsLayout))]
[Route("/VoucherDetails")]
public partial class VoucherDetails : VoucherDetailsBase
{
}
