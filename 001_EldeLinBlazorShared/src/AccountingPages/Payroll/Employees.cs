/*
 * Routable page at /ACC/Employees, shown in AccountsLayout to authorized users, that fills Perms
 * with the user's permissions for its screen code on initialization; Perms is null until then.
 */
using EldeLin.Blazor.Shared.Pages;
using EldeLin.Blazor.Shared.Services.Contracts;

using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;

using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.AccountingPages.Payroll
{
    [Authorize]
    [Layout(typeof(AccountsLayout))]
    [Route("/ACC/Employees")]
    public partial class Employees : ComponentBase
    {
        [Inject]
        public IAuthService authService { get; set; }

        public Dictionary<string,string> Perms { get; set; }
        protected override async Task OnInitializedAsync()
        {
            Perms = await authService.GetUserScreenPerms("HEMP");
        }
    }
}
