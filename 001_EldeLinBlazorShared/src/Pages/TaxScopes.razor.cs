/*
 * Partial code-behind for the TaxScopes Razor component; the [Authorize] attribute, given with no
 * policy or roles, restricts the page to authenticated users, and the container supplies an
 * HttpClient.
 */
using System.Net.NetworkInformation;
using System.Net.Http.Json;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using EldeLin.Blazor.Shared.Shared;
using Microsoft.AspNetCore.SignalR.Client;
using Newtonsoft.Json;
using Microsoft.JSInterop;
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
		/// Blazor sets this property through dependency injection after constructing the component,
		/// so it is null inside the constructor.
		/// </summary>
		[Inject]
		private HttpClient Http { get; set; }
	}
}
