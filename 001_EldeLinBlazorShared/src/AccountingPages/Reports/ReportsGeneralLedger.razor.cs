/*
 * Code-behind for the general ledger report page, shown to authorized users only, with an injected
 * NavigationManager.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;

namespace EldeLin.Blazor.Shared.AccountingPages.Reports;

[Authorize]
[Layout(typeof(AccountsLayout))]
[Route("/ReportsGeneralLedger")]
public partial class ReportsGeneralLedger
{
    [Inject]
    private NavigationManager NavigationManager { get; set; }
}
