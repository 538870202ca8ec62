/*
 * Routable page at /ACC/Departments, shown in AccountsLayout to authorized users; on
 * initialization it fetches the current user's permission map for its screen code into Perms,
 * which stays null until that call returns.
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
    [Route("/ACC/Departments")]
    public partial class Departments : ComponentBase
    {
        [Inject]
        public IAuthService authService { get; set; }

        public Dictionary<string,string> Perms { get; set; }
        protected override async Task OnInitializedAsync()
        {
            Perms = await authService.GetUserScreenPerms("HDEP");
        }

        [Inject]
        private NavigationManager NavigationManager { get; set; }
    }
}
