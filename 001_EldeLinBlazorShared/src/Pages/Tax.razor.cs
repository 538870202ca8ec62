/*
 * Maps the /Tax route to a component whose HttpClient comes from dependency injection.
 */
using System.Net.Http;

using Microsoft.AspNetCore.Components;

namespace EldeLin.Blazor.Shared.Pages
{
	[Route("/Tax")]
    public partial class Tax
	{
		#region Inject
		/// <summary>
		/// The framework sets this after construction, so the constructor sees null.
		/// </summary>
		[Inject]
		private HttpClient Http { get; set; }
		#endregion
	}
}
