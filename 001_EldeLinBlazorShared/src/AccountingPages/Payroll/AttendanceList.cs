/*
 * Routable page at /ACC/AttendanceRecords, shown in AccountsLayout to authorized users, that loads
 * the current user's permission map for its screen code once on initialization.
 */
using EldeLin.Blazor.Shared.Pages.HR;
using EldeLin.Blazor.Shared.Services.Contracts;

using Microsoft.AspNetCore.Components;

namespace EldeLin.Blazor.Shared.AccountingPages.Payroll
{
    [Microsoft.AspNetCore.Authorization.Authorize]
    [Layout(typeof(AccountsLayout))]
    [Route("/ACC/AttendanceRecords")]
    public partial class AttendanceList : ComponentBase
    {
        [Inject]
        public IAuthService authService { get; set; }

        /// <summary>
        /// Starts empty rather than null, so markup rendered before the fetch completes sees no
        /// permissions.
        /// </summary>
        public Dictionary<string,string> Perms { get; set; } = new Dictionary<string, string>();

        protected override async Task OnInitializedAsync()
        {
            Perms = await authService.GetUserScreenPerms("QOQYU");
        }
    }
}
