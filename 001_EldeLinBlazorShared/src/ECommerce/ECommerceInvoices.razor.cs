/*
 * Loads e-commerce invoice headers into a grid one page at a time, with an optional status filter
 * that switches off when the same filter is chosen again. Startup fetches the statuses, then
 * applies the supplied filter or loads page one, then reads the stock-update flag, currency and
 * dictionary before setting IsRender. FilterSelected and Search reset to page one, empty the list
 * and bump fetchVersion, while GetNextSet appends later pages. GetInvoicerecord drops any reply
 * whose captured version is stale, so a slow earlier request cannot add rows to a fresh list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Blazored.Toast.Services;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.helper;
using Syncfusion.Blazor.Grids;
using EldeLin.Blazor.Shared.Components.Layouts;
using Syncfusion.Blazor.Cards;
using Syncfusion.Blazor.Buttons;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.Services.ECommerce;
using EldeLin.Blazor.Shared.ViewModels.ECommerce;
using EldeLin.Blazor.Shared.ViewModels.POS;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.SplitButtons;
using EldeLin.Blazor.Shared.PointofSales.Components;
using Ljbc1994.Blazor.IntersectionObserver.Components;
using Syncfusion.Blazor.Navigations;

namespace EldeLin.Blazor.Shared.ECommerce
{

	public partial class ECommerceInvoices
	{
		[Inject] public IDictionaryService dictionaryService { get; set; }
		[Inject] public LanguageHelper _languageHelper { get; set; }
		[Inject] public EComInvoicesService eComInvoicesService { get; set; }
		[Inject] public IToastService toastService { get; set; }
		[Inject] public EComSettingsService ECommerceService { get; set; }
		[Inject] public IToastService ToastService { get; set; }
		[Parameter] public int SuppliedFilterValue { get; set; }
		public int? SelectedFilterValue { get; set; }
		public bool IsRender { get; set; }
		public bool ShowStockUpdate { get; set; }
		public bool ShowSpinnerDialogBox { get; set; }
		public IEnumerable<EComInvoiceHeaderView> InvoicesViewModels { get; set; }
		private SfDialog Dialog;
		public string InvoiceBase64 { get; set; } = string.Empty;
		public CompanyCurrencyView Currency { get; set; } = new CompanyCurrencyView();
		public Dictionary<string, string> langDictionary { get; set; } = new Dictionary<string, string>();
		public List<EComInvoiceStatusView> InvoiceStatuses { get; set; } = new List<EComInvoiceStatusView>();
		/// <summary>
		/// Maps status ids to hex colour strings; ids outside 1 to 7 have no entry.
		/// </summary>
		private Dictionary<int, string> StatusDictionary = new Dictionary<int, string>
		{
			{ 1, "#CCCCCC" },
			{ 2, "#008000" },
			{ 3, "#87CEEB" },
			{ 4, "#FFA500" },
			{ 5, "#000080" },
			{ 6, "#cc0000" },
			{ 7, "#808080" }
		};
		public MetaData metaData { get; set; } = new MetaData();
		public PaginationParams Params { get; set; } = new PaginationParams() { PageNumber = 1 };
		public SfGrid<EComInvoiceHeaderView> InvoicesGrid { get; set; } = new SfGrid<EComInvoiceHeaderView>();
		protected override async Task OnInitializedAsync()
		{
			InvoiceStatuses = (await eComInvoicesService.GetInvoiceStatuses()).ToList();
			// Zero is the int default, so it stands for no supplied filter.
			if (SuppliedFilterValue != 0)
			{
				// SelectedFilterValue starts null, so this call sets the filter rather than
				// clearing it.
				await FilterSelected(SuppliedFilterValue);
			}
			else
			{
				await GetInvoicerecord();
			}
			ShowStockUpdate = await eComInvoicesService.ShowStockUpdate();
			Currency = await ECommerceService.GetCompanyCurrrency();
			langDictionary = await dictionaryService.GetDictionary(1358);
			IsRender = true;
		}
		public async Task FilterSelected(int FilterId)
		{
			// Choosing the active filter again clears it: picking 3 twice goes from 3 to null.
			if (SelectedFilterValue == FilterId)
			{
				SelectedFilterValue = null;
			}
			else
			{
				SelectedFilterValue = FilterId;
			}
			Params.PageNumber = 1;
			InvoicesViewModels = new List<EComInvoiceHeaderView>();
			fetchVersion++;
			// Renders the emptied list before the new page is awaited.
			StateHasChanged();
			await GetInvoicerecord();
		}
		public async Task Search()
		{
			Params.PageNumber = 1;
			InvoicesViewModels = new List<EComInvoiceHeaderView>();
			fetchVersion++;
			await GetInvoicerecord();
		}
		public async Task GetNextSet()
		{
			// Stops paging once the last loaded page reports no next page.
			if (!metaData.HasNext) return;
			Params.PageNumber++;
			await GetInvoicerecord();
		}
		private int fetchVersion;

		public async Task GetInvoicerecord()
		{
			// A missing filter is sent to the service as 0.
			int? FilterId = SelectedFilterValue.HasValue == true ? SelectedFilterValue : 0;
			var version = fetchVersion;
			PagedList<EComInvoiceHeaderView> InvoicesViewModelsPage = await eComInvoicesService.GetAllInvoices(Params, FilterId.Value);
			// If FilterSelected or Search bumped fetchVersion during the await, this page belongs
			// to an older query and is dropped.
			if (version != fetchVersion)
				return;
			if (InvoicesViewModels == null)
				InvoicesViewModels = new List<EComInvoiceHeaderView>();
			// Appends rather than replaces, so pages build up; the reset paths empty the list
			// first.
			InvoicesViewModels = InvoicesViewModels.Concat(InvoicesViewModelsPage.List).ToList();
			metaData = InvoicesViewModelsPage.MetaData;
			// Grid refresh errors are swallowed, so the loaded data stays in place even if the
			// refresh fails.
			try
			{
				await InvoicesGrid.Refresh();
			}
			catch (Exception)
			{
			}
		}
		public async Task GetA4Invoice(string Barcode)
		{
			try
			{
				ShowSpinnerDialogBox = true;
				string InvoiceString = await eComInvoicesService.GetInvoice(Barcode).ConfigureAwait(true);
				InvoiceBase64 = InvoiceString;
				// The spinner is cleared before the dialog opens and in the catch, so an error
				// does not leave it showing.
				ShowSpinnerDialogBox = false;
				await Dialog.ShowAsync();
			}
			catch (Exception)
			{
				ShowSpinnerDialogBox = false;
			}
		}
		public async Task UpdateStatus(string StatusId)
		{
			// StatusId must parse as a byte (0 to 255), or this throws before anything is sent.
			byte SId = byte.Parse(StatusId);
			var invoices = await InvoicesGrid.GetSelectedRecordsAsync();
			await eComInvoicesService.UpdateStatus(new UpdateStatusDto() { InvoiceIds = invoices.Select(v => v.Id).ToList(), StatusId = SId });
			// First throws if the id is not among the loaded statuses, and by then the server
			// update has already been sent.
			var Status = InvoiceStatuses.First(v => v.Id == SId);
			// Updates the selected rows in place instead of reloading the page.
			foreach (var invoice in invoices)
			{
				invoice.StatusName = Status.StatusName;
			}
		}

		public async Task PerformStockUpdate()
		{
			try
			{
				var Recie = await eComInvoicesService.PerformStockUpdate();
				// Success is shown only for a null result; any other result or exception shows
				// nothing.
				if (Recie is null)
				{ 
					ToastService.ShowSuccess(langDictionary.GetValueOrDefault("Stock Update has been Successful"));
				}
			}
			catch (Exception)
			{

			}
		}
	}
}
