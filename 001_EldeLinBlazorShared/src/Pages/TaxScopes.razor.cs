using EldeLin.Application.ViewModels;
using System.Net.NetworkInformation;
using System.Net.Http.Json;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using EldeLin.Blazor.Shared.Authentication.Models;
using EldeLin.Domain.Entities.Currencies;
using EldeLin.Blazor.Shared.Shared;
using EldeLin.Application.ViewModels.Currencies;
using Microsoft.AspNetCore.SignalR.Client;
using EldeLin.Blazor.Shared.ViewModels.Account;
using EldeLin.Blazor.Shared.Models.RestPoss;
using EldeLin.Application.ViewModels.Accounts;
using Newtonsoft.Json;
using Microsoft.JSInterop;
using EldeLin.Application.ViewModels.Caches;
using EldeLin.Application.ViewModels.RestPoss;
using EldeLin.Domain.Entities.AccountGroups;
using EldeLin.Application.ViewModels.AccountGroups;
using Microsoft.AspNetCore.Components.Web;
using EldeLin.Blazor.Shared.Services;
using Syncfusion.Blazor.TreeGrid;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.AccountingPages;

namespace EldeLin.Blazor.Shared.Pages
{
	[Authorize]
	public partial class TaxScopes
	{
		/// <summary>
		/// Http is the page's injected HttpClient. It is declared here and not in TaxScopesBase,
		/// which the markup inherits, so only members of this part can reach it. Blazor fills it
		/// before initialization, so it is unset in constructors.
		/// </summary>
		[Inject]
		private HttpClient Http { get; set; }
	}
}
