/*
 * Shows the paged list of bank fund transfers by configuring a generic PagedListTemplate, with a
 * screen explanation rendered after it. The template calls GetVouchers with its own paging
 * parameters, and GetVouchers forwards them unchanged to BankTransfersService. The template also
 * passes a label dictionary into PlGridColumns, which builds the translated column headers. The
 * page loads nothing on initialization; data loading and paging are driven by the template through
 * the GetItems delegate.
 */
using Blazored.Toast.Services;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.Services.AccountingServices;
using EldeLin.Blazor.Shared.Services.Contracts;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Grids;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.Components.Layouts;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.helper;


namespace EldeLin.Blazor.Shared.AccountingPages.Bank_BankAcc
{

	[Authorize]
	[Layout(typeof(AccountsLayout))]
	[Route("/BankTransfers")]
	public class BankTransfers: ComponentBase
	{
		[Inject] public NavigationManager NavigationManager { get; set; }
		[Inject] public IAuthService authService { get; set; }
		[Inject] public BankTransfersService bankTransfersService { get; set; }
		[Inject] public IDictionaryService dictionaryService { get; set; }
		[Inject] public IToastService toastService { get; set; }
		/// <summary>
		/// Route, Title and ScreenCode default to the transfer screen but are parameters, so a
		/// parent can set other values; all three go straight to the template.
		/// </summary>
		[Parameter] public string Route { get; set; } = "BankTransfers";
		[Parameter] public string Title { get; set; } = "Fund Transfer";
		[Parameter] public string ScreenCode { get; set; } = "BFT";
		public MetaData metaData { get; set; } = new MetaData();
		public PaginationParams pagination { get; set; } = new PaginationParams();
		public List<BankTransferView> Vouchers { get; set; }
		public SfGrid<BankTransferView> Grid { get; set; }
		public Dictionary<string, string> langDictionary { get; set; }
		public Dictionary<string, string> Perms { get; set; } = new Dictionary<string, string>();
		/// <summary>
		/// Passed both as the template's ScreenId and as Screenid of the explanation component.
		/// </summary>
		public int screenid { get; set; } = 230;

		protected override async Task OnInitializedAsync()
		{

		}

		/// <summary>
		/// Returns the service's page as it is; with no try block here, any exception from the
		/// service reaches the template that called this delegate.
		/// </summary>
		public async Task<PagedList<BankTransferView>> GetVouchers(PaginationParams paginationParams)
		{
			return await bankTransfersService.GetVoucherHeaders(paginationParams);
		}

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenComponent<PagedListTemplate<BankTransferView>>(0);
			builder.AddAttribute(1, "Title", Title);
			builder.AddAttribute(2, "ScreenCode", ScreenCode);
			builder.AddAttribute(3, "ScreenId", screenid);
			builder.AddAttribute(4, "Route", Route);
			builder.AddAttribute(5, "GetItems", new Func<PaginationParams, Task<PagedList<BankTransferView>>>(GetVouchers));
			// Headers are looked up by English key (Code, From, To, Amount, Status) in the
			// dictionary the template passes in, not in this class's own dictionary properties.
			builder.AddAttribute(6, "PlGridColumns", (RenderFragment<Dictionary<string, string>>)(dictionary => columns =>
			{
				columns.OpenComponent<GridColumn>(7);
				columns.AddAttribute(8, "Field", "VoucherCode");
				columns.AddAttribute(9, "HeaderText", DictionaryExtension.GetValueOrDefault(dictionary, "Code"));
				columns.CloseComponent();

				columns.OpenComponent<GridColumn>(10);
				columns.AddAttribute(11, "Field", "AccountName");
				columns.AddAttribute(12, "HeaderText", DictionaryExtension.GetValueOrDefault(dictionary, "From"));
				columns.CloseComponent();

				columns.OpenComponent<GridColumn>(13);
				columns.AddAttribute(14, "Field", "ToAccountName");
				columns.AddAttribute(15, "HeaderText", DictionaryExtension.GetValueOrDefault(dictionary, "To"));
				columns.CloseComponent();

				columns.OpenComponent<GridColumn>(16);
				columns.AddAttribute(17, "Field", "Amount");
				columns.AddAttribute(18, "HeaderText", DictionaryExtension.GetValueOrDefault(dictionary, "Amount"));
				columns.CloseComponent();

				columns.OpenComponent<GridColumn>(19);
				columns.AddAttribute(20, "Field", "StatusName");
				columns.AddAttribute(21, "HeaderText", DictionaryExtension.GetValueOrDefault(dictionary, "Status"));
				columns.AddAttribute(22, "Template", (RenderFragment<object>)(context => statusBuilder =>
				{
					// Grid templates receive the row as object; the as-cast gives null for any
					// other type, and reading StatusId would then throw NullReferenceException.
					var transfer = context as BankTransferView;
					statusBuilder.OpenComponent<Status>(23);
					statusBuilder.AddAttribute(24, "StatusId", transfer.StatusId);
					// The raw StatusName doubles as the dictionary key, so a row whose StatusName
					// is X shows the dictionary entry stored under X.
					statusBuilder.AddAttribute(25, "StatusName", DictionaryExtension.GetValueOrDefault(dictionary, transfer.StatusName));
					statusBuilder.CloseComponent();
				}));
				columns.CloseComponent();
			}));
			builder.CloseComponent();

			// Rendered as a sibling after the template, so the explanation follows the list; it
			// gets the same screen id plus the fixed Customid value 66.
			builder.OpenComponent<ScreenExplantionComp>(26);
			builder.AddAttribute(27, "Screenid", screenid);
			builder.AddAttribute(28, "Customid", (int?)66);
			builder.CloseComponent();
		}
	}
}
