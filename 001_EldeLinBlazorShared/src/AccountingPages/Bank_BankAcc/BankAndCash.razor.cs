/*
 * Shows the bank and cash-fund page. It loads translated labels for screen 66, then builds a
 * permission-wrapped page template with a breadcrumb, a transfer link and two tabs.
 * OnInitializedAsync fills CDictionary and only then sets rendbank. The render tree checks that
 * flag before reading any label, so the first render, which runs before the await finishes, draws
 * nothing inside the Perm wrapper. The permission dictionary supplied by Perm and the same
 * CDictionary are handed down to both the Banks and CashFunds children.
 */
using EldeLin.Blazor.Shared.Services.Contracts;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System.ComponentModel.Design;
using Blazored.Toast.Services;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Navigations;
using EldeLin.Blazor.Shared.helper;
using Syncfusion.Blazor.Notifications;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.Components.Layouts;
using EldeLin.Blazor.Shared.Components.inputs;
using System;
using Syncfusion.Blazor.Data;

namespace EldeLin.Blazor.Shared.AccountingPages.Bank_BankAcc
{
	[Authorize]
	[Layout(typeof(AccountsLayout))]
	[Route("/Bank_CashFunds")]
	public class BankAndCash : ComponentBase
	{
		[Inject] public Services.Contracts.IDictionaryService DictionaryService { get; set; }
		[Inject] private HttpClient Http { get; set; }
		[Inject] private NavigationManager NavigationManager { get; set; }
		[Inject] public IAuthService authService { get; set; }

		public int screenid { get; set; } = 66;

		public Dictionary<string, string> CDictionary { get; set; }
		public bool rendbank { get; set; }
		protected async override Task OnInitializedAsync()
		{
			// Banks, Cash Funds and the breadcrumb text are read with the indexer, so a dictionary
			// lacking one of those keys makes rendering throw KeyNotFoundException; only Transfer
			// is read through GetValueOrDefault.
			CDictionary = await DictionaryService.GetDictionary(screenid);
			// Set after the dictionary is assigned, so the guard in BuildRenderTree never lets
			// CDictionary be read while it is still null.
			rendbank = true;
		}

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenComponent<Perm>(0);
			builder.AddAttribute(1, "ScreenCode", "ABAN");
			// Perm calls this fragment with the permission dictionary for screen code ABAN; perms
			// is captured by both tab fragments below.
			builder.AddAttribute(2, "ChildContent", (RenderFragment<Dictionary<string, string>>)(perms => content =>
			{
				// Until initialization completes CDictionary is null and every label lookup below
				// would throw, so the Perm body stays empty until the render that follows
				// OnInitializedAsync.
				if (!rendbank)
				{
					return;
				}

				// Sequence numbers are literals fixed per source position, which Blazor's diffing
				// relies on; keep them unique within each builder when adding elements.
				content.OpenComponent<PageTemplate>(3);
				content.AddAttribute(4, "Tabs", new List<string> { CDictionary["Banks"], CDictionary["Cash Funds"] });
				content.AddAttribute(5, "TopLeft", (RenderFragment)(topLeft =>
				{
					topLeft.OpenComponent<SfBreadcrumb>(6);
					topLeft.AddAttribute(7, "ChildContent", (RenderFragment)(breadcrumb =>
					{
						breadcrumb.OpenComponent<BreadcrumbItems>(8);
						breadcrumb.AddAttribute(9, "ChildContent", (RenderFragment)(items =>
						{
							items.OpenComponent<BreadcrumbItem>(10);
							items.AddAttribute(11, "IconCss", "e-icons e-home");
							items.AddAttribute(12, "Url", "/Acc");
							items.CloseComponent();

							items.OpenComponent<BreadcrumbItem>(13);
							items.AddAttribute(14, "Text", CDictionary["Banks / Cash Funds"]);
							items.CloseComponent();
						}));
						breadcrumb.CloseComponent();
					}));
					topLeft.CloseComponent();
				}));
				content.AddAttribute(15, "OppOfTabs", (RenderFragment)(opposite =>
				{
					opposite.OpenComponent<MdButton>(16);
					opposite.AddAttribute(17, "NavLink", "BankTransfers");
					opposite.AddAttribute(18, "IconClass", "fa-solid fa-exchange");
					opposite.AddAttribute(19, "ChildContent", (RenderFragment)(text =>
					{
						text.AddContent(20, DictionaryExtension.GetValueOrDefault(CDictionary, "Transfer"));
					}));
					opposite.CloseComponent();
				}));
				content.AddAttribute(21, "ChildContent", (RenderFragment)(tabs =>
				{
					tabs.OpenComponent<MdTab>(22);
					tabs.AddAttribute(23, "Tab", CDictionary["Banks"]);
					tabs.AddAttribute(24, "ChildContent", (RenderFragment)(tab =>
					{
						tab.OpenComponent<Banks>(25);
						tab.AddAttribute(26, "CDictionary", CDictionary);
						// rendbank is always true here because of the early return above.
						tab.AddAttribute(27, "rendbank", rendbank);
						tab.AddAttribute(28, "Perms", perms);
						tab.CloseComponent();
					}));
					tabs.CloseComponent();

					tabs.OpenComponent<MdTab>(29);
					tabs.AddAttribute(30, "Tab", CDictionary["Cash Funds"]);
					tabs.AddAttribute(31, "ChildContent", (RenderFragment)(tab =>
					{
						tab.OpenComponent<CashFunds>(32);
						tab.AddAttribute(33, "CDictionary", CDictionary);
						tab.AddAttribute(34, "rendbank", rendbank);
						tab.AddAttribute(35, "Perms", perms);
						tab.CloseComponent();
					}));
					tabs.CloseComponent();
				}));
				content.CloseComponent();
			}));
			builder.CloseComponent();
		}
	}
}
