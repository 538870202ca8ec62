/*
 * Gives the AdditionalCostsSetup component a navigation manager and an HTTP client, both filled in
 * by Blazor's dependency injection.
 */
using System.ComponentModel.DataAnnotations;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Web;
using EldeLin.Blazor.Shared.Components.Modals;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Navigations;
namespace EldeLin.Blazor.Shared.AccountingPages.Setup
{
	public partial class AdditionalCostsSetup
	{
		[Inject] private NavigationManager NavigationManager { get; set; }
		/// <summary>
		/// Injected properties are set before the component's lifecycle methods run, so they can be
		/// used from initialization onward.
		/// </summary>
		[Inject] private HttpClient Http { get; set; }
	}
}
