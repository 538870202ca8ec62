/*
 * Declares the code-behind half of the Banks page, which only authorized users can reach, renders
 * inside AccountsLayout, takes its behavior from BanksBase, and receives an HttpClient through
 * dependency injection.
 */
using System.Net.Http;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Authorization;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.Components;
using Syncfusion.Blazor.Grids;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.RichTextEditor;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Popups;
using System.Web;
using Syncfusion.Blazor.Data;
using System.Net.Http;
using System.Net.Http.Json;
using System.Net.Sockets;

namespace EldeLin.Blazor.Shared.AccountingPages.Bank_BankAcc
{
    [Authorize]
    [Layout(typeof(AccountsLayout))]
    public partial class Banks : BanksBase
    {
        /// <summary>
        /// Blazor sets this from the service container before the component's lifecycle methods
        /// run.
        /// </summary>
        [Inject]
        private HttpClient Http { get; set; }
    }
}
