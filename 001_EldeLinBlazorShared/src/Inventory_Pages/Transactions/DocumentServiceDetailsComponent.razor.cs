/*
 * Edits the service lines of a purchase or sales document in a Syncfusion grid bound to
 * DocumentServiceDetails. The service list is loaded once on initialization and supplies defaults
 * for new rows. Each line is recalculated through CalculateAmount, which applies the header's
 * invoice discount when enabled, then lets the line compute its values from the tax type and
 * company tax rate, and finally notifies the parent through IsChangesHappend. The toolbar's add
 * button first validates existing lines with SaveChanges and adds a prefilled row only if they all
 * pass.
 */
using Blazored.Toast.Services;
using Microsoft.AspNetCore.Components;
using EldeLin.Application.Shared.Extensions;
using EldeLin.Blazor.Shared.AccountingPages;
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.AccountingServices.Contracts;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Transaction;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions
{
	[Layout(typeof(InventoryLayout))]
	public partial class DocumentServiceDetailsComponent : ComponentBase
	{
		[Parameter]
		public bool EnableDetailsEdit { get; set; } = true;
		
		[Parameter]
		public List<DocumentServiceDetailView> DocumentServiceDetails { get; set; } = new List<DocumentServiceDetailView>();

		[Parameter] public string? NumberFormatString { get; set; }
		[Parameter, EditorRequired] public bool IsPurchase { get; set; }
		[Parameter, EditorRequired] public byte TaxType { get; set; }
		[Parameter] public EventCallback<bool> IsChangesHappend { get; set; }
		[Parameter] public PurchaseOrderHeader Header { get; set; }
		[Parameter] public Dictionary<string, string?> PODictionary { get; set; }

		public SfGrid<DocumentServiceDetailView> ServicesGrid { get; set; }
		[Inject]
		private IToastService _ToastService { get; set; }
		public string TranslateTxt(string Txt)
		{
			return PODictionary.GetValueOrDefault(Txt);
		}
		[Inject]
		public SharedAuthService SharedAuthService { get; set; }
		public CompaniesView UserCompany => GetCompany();

		[Inject]
		public IServiceService ServiceService { get; set; }
		public List<Service> ServicesDto { get; set; } = new List<Service>();
		protected override async Task OnInitializedAsync()
		{
			ServicesDto = (await ServiceService.GetAllServices()).ToList();
		}

		public async Task EndEdit()
		{
			try
			{
				await ServicesGrid.EndEditAsync();
			}
			catch (Exception e)
			{
			}
		}

		private byte _previousTaxType;
		protected override Task OnParametersSetAsync()
		{

			// Lines are recalculated, and the parent notified, only when TaxType changes. Because
			// the field starts at 0, a first TaxType other than 0 also triggers a pass.
			if (TaxType != _previousTaxType)
			{
				_previousTaxType = TaxType;
				DocumentServiceDetails.ForEach(x=> CalculateAmount(x));
			}
			return base.OnParametersSetAsync();
		}
		private CompaniesView GetCompany()
		{
			return SharedAuthService.ActiveCompany;
		}

		public async Task AddNewDetail()
		{
			await ServicesGrid.AddRecordAsync();
			await ServicesGrid.EndEditAsync();
			await ServicesGrid.EndEditAsync();
			// The new row is taken to be the last list entry, so it relies on the grid appending
			// the record to the bound list.
			var item = DocumentServiceDetails.Last();
			item.TaxId = GetTaxId();
			item.TaxPercentage = GetTaxPercentage;
			// If no services were loaded, ServiceId stays null and Price becomes 0, which
			// SaveChanges then rejects.
			item.ServiceId = ServicesDto.FirstOrDefault()?.Id;
			item.Price = ServicesDto.FirstOrDefault()?.Price ?? 0;



		}

		/// <summary>
		/// For TaxType 3 the percentage is 0 and GetTaxId returns null. Otherwise IsPurchase picks
		/// the company's purchase or sales rate.
		/// </summary>
		private double GetTaxPercentage => TaxType != 3 ? IsPurchase? (double)UserCompany.PurchaseTaxPercentage: (double)UserCompany.SalesTaxPercentage : 0;

		private byte? GetTaxId()
		{
			return TaxType != 3
				? !IsPurchase
					? UserCompany.SalesTaxId
					: UserCompany.PurchaseTaxId
				: null;
		}

		public async Task<bool> SaveChanges()
		{
			await ServicesGrid.EndEditAsync();
			foreach (var item in DocumentServiceDetails)
			{
				// Validation stops at the first line that has no service or a price of zero or
				// less.
				if (item!.ServiceId.IsNullOrDefault() || item.Price <= 0||item.Price <= 0)
				{
					var counter = await GetRowCounter(item.TempKey);
					_ToastService.ShowWarning(PODictionary.GetValueOrDefault("Check Services at line")+": ("+ $"{counter}"+")");
					return false;
				}
			}
			await ServicesGrid.EndEditAsync();
			return true;
		}

		public async Task<double> GetRowCounter(Guid Id)
		{
			var index = await ServicesGrid.GetRowIndexByPrimaryKeyAsync(Id);
			return index + 1;
		}
		public async Task ToolbarClickHandler(ClickEventArgs args)
		{
			if (args.Item.PrefixIcon == "e-add")
			{
				if(!await SaveChanges())
				{
					// Cancelling stops the grid's own add, so AddNewDetail is the only path that
					// creates a row.
					args.Cancel = true;
					return;
				}
				await AddNewDetail();
				args.Cancel = true;
			}
		}



		public void ChangesHappend()
		{
			IsChangesHappend.InvokeAsync(true);
		}

		void CalculateAmount(DocumentServiceDetailView detail)
		{
			if (Header.IsDiscountByInvoice == true)
			{
				// With Price 50, Qty 4 and DiscountPercent 10, unitTotal is 200 and DiscountAmount
				// is 20. The line's own percentage is replaced by the header's.
				double unitTotal = detail.Price * detail.Qty;
				detail.DiscountPercentage = Header.DiscountPercent ?? 0;
				detail.DiscountAmount =
					unitTotal * (detail.DiscountPercentage * 0.01);
			}
			detail.CalculateValues(TaxType, GetTaxPercentage);
			ChangesHappend();
		}

		void DiscountPercentageChanged(DocumentServiceDetailView detail)
		{
			// The amount is computed from the line's own percentage. CalculateAmount then
			// overrides it whenever the header discounts by invoice.
			double unitTotal = detail.Price * detail.Qty;
			detail.DiscountAmount =
				unitTotal * (detail.DiscountPercentage * 0.01);
			CalculateAmount(detail);
		}


		public async void OnDeleteHandler(BeforeBatchDeleteArgs<DocumentServiceDetailView> args)
		{
			// The row is removed from the bound list directly, and Refresh makes the grid show the
			// change.
			DocumentServiceDetails.Remove(args.RowData);
			await ServicesGrid.Refresh();
			ChangesHappend();
		}


	}
}
