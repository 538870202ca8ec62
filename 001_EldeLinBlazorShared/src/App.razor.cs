/*
 * Builds the application root: a render tree that cascades the sign-in state and the HTTP client's
 * base address to every page, wraps routing in the Error component, and chooses between an
 * authorized route view for matched addresses and a not-found view for the rest. Routes are looked
 * up only in the assembly that holds App. Initialization starts the injected logger job. Disposal
 * stops that job and then awaits the notification service's disposal.
 */
using EldeLin.Blazor.Shared;
using EldeLin.Blazor.Shared.Components.Layouts;
using EldeLin.Blazor.Shared.Logging;
using EldeLin.Blazor.Shared.Services;
using EldeLin.Blazor.Shared.Shared;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Spinner;

namespace EldeLin.Blazor.Shared
{
	public class App : ComponentBase, IDisposable, IAsyncDisposable
	{
		[Inject]
		public IJSRuntime JSRuntime { get; set; }
		[Inject]
		public NavigationManager NavigationManager { get; set; }

		[Inject]
		public NotificatoinService notificatoinService { get; set; }

		[Inject]
		private LoggerJob _job { get; set; }
		[Inject]
		private HttpClient http { get; set; }
		[Inject]
		private NavigationManager navManager { get; set; }

		/// <summary>
		/// Read from the HTTP client on every access, and the setter discards any value. If the
		/// client has no BaseAddress, reading this throws a NullReferenceException.
		/// </summary>
		public string ApiAddress { get { return http.BaseAddress.AbsoluteUri; } set { } }
		/// <summary>
		/// Returns the current thread culture at the moment of each read, and assignments are
		/// ignored.
		/// </summary>
		private System.Globalization.CultureInfo Culture { get { return System.Globalization.CultureInfo.CurrentCulture; } set { } }

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			// The fixed sequence numbers 0 to 34 let the renderer match frames between renders. A
			// new frame needs a fresh number; reusing one changes how the diff pairs frames.
			builder.OpenComponent<CascadingAuthenticationState>(0);
			builder.AddAttribute(1, "ChildContent", (RenderFragment)(authBuilder =>
			{
				authBuilder.OpenComponent<CascadingValue<string>>(2);
				// The value is cascaded without a name, so any descendant [CascadingParameter] of
				// type string receives this address.
				authBuilder.AddAttribute(3, "Value", ApiAddress);
				authBuilder.AddAttribute(4, "ChildContent", (RenderFragment)(valueBuilder =>
				{
					valueBuilder.OpenComponent<Error>(5);
					valueBuilder.AddAttribute(6, "ChildContent", (RenderFragment)(errorBuilder =>
					{
						errorBuilder.OpenComponent<Router>(7);
						errorBuilder.AddAttribute(8, "AppAssembly", typeof(App).Assembly);
						// For a matched route, AuthorizeRouteView shows the spinner while the
						// sign-in state is still pending. It renders RedirectToLogin when the
						// page's authorization requirements fail.
						errorBuilder.AddAttribute(9, "Found", (RenderFragment<RouteData>)(routeData => foundBuilder =>
						{
							foundBuilder.OpenComponent<AuthorizeRouteView>(10);
							foundBuilder.AddAttribute(11, "RouteData", routeData);
							foundBuilder.AddAttribute(12, "Authorizing", (RenderFragment)(authorizingBuilder =>
							{
								authorizingBuilder.OpenComponent<SfSpinner>(13);
								authorizingBuilder.AddAttribute(14, "Visible", true);
								authorizingBuilder.AddAttribute(15, "Label", "Authorizing");
								authorizingBuilder.CloseComponent();
							}));
							foundBuilder.AddAttribute(16, "NotAuthorized", (RenderFragment<AuthenticationState>)(context => notAuthorizedBuilder =>
							{
								notAuthorizedBuilder.OpenComponent<RedirectToLogin>(17);
								notAuthorizedBuilder.CloseComponent();
							}));
							foundBuilder.CloseComponent();
							foundBuilder.AddMarkupContent(18, "\n\t\t\t\t\t");
							// After each navigation to a matched page, focus moves to the page's
							// first h1 element.
							foundBuilder.OpenComponent<FocusOnNavigate>(19);
							foundBuilder.AddAttribute(20, "RouteData", routeData);
							foundBuilder.AddAttribute(21, "Selector", "h1");
							foundBuilder.CloseComponent();
						}));
						errorBuilder.AddAttribute(22, "NotFound", (RenderFragment)(notFoundBuilder =>
						{
							notFoundBuilder.OpenComponent<PageTitle>(23);
							notFoundBuilder.AddAttribute(24, "ChildContent", (RenderFragment)(titleBuilder =>
							{
								titleBuilder.AddContent(25, "Not found");
							}));
							notFoundBuilder.CloseComponent();
							notFoundBuilder.AddMarkupContent(26, "\n\t\t\t\t\t");
							// Unknown addresses show the not-found message only to signed-in users.
							// Anonymous users are sent to sign-in instead. The sign-in state is read
							// before the layout opens, because the layout's requests need the token.
							notFoundBuilder.OpenComponent<AuthorizeView>(27);
							// LayoutView supplies LayoutTemplate here, because the not-found path
							// has no page whose Layout attribute could choose one.
							notFoundBuilder.AddAttribute(28, "Authorized", (RenderFragment<AuthenticationState>)(context => authorizedBuilder =>
							{
								authorizedBuilder.OpenComponent<LayoutView>(29);
								authorizedBuilder.AddAttribute(30, "Layout", typeof(LayoutTemplate));
								authorizedBuilder.AddAttribute(31, "ChildContent", (RenderFragment)(layoutBuilder =>
								{
									layoutBuilder.AddMarkupContent(32, "<p role=\"alert\">Sorry, there's nothing at this address.</p>");
								}));
								authorizedBuilder.CloseComponent();
							}));
							notFoundBuilder.AddAttribute(33, "NotAuthorized", (RenderFragment<AuthenticationState>)(context => notAuthorizedBuilder =>
							{
								notAuthorizedBuilder.OpenComponent<RedirectToLogin>(34);
								notAuthorizedBuilder.CloseComponent();
							}));
							notFoundBuilder.CloseComponent();
						}));
						errorBuilder.CloseComponent();
					}));
					valueBuilder.CloseComponent();
				}));
				authBuilder.CloseComponent();
			}));
			builder.CloseComponent();
		}

		/// <summary>
		/// The first render happens when this await first yields, so routed pages may already be
		/// showing before Start completes.
		/// </summary>
		protected override async Task OnInitializedAsync()
		{
			await _job.Start();
		}

		/// <summary>
		/// Stops the logger job started in OnInitializedAsync.
		/// </summary>
		public void Dispose()
		{
			_job.Stop();
		  
		}

		/// <summary>
		/// The synchronous Dispose runs first, so the logger job has stopped before the
		/// notification service's disposal is awaited.
		/// </summary>
		async ValueTask IAsyncDisposable.DisposeAsync()
		{
			Dispose();
			await notificatoinService.Dispose();
		}

	}

}
