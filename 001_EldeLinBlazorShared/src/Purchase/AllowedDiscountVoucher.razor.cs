/*
 * Blazor page for an allowed-discount voucher: it loads an existing voucher by route Id or starts
 * a new draft, and drives save, post, unpost, approve and delete through the discount-voucher and
 * journal services. A snapshot of the header and its detail lines is taken after loading and
 * before each save, and Discard restores the page from that snapshot. GetDetails builds the two
 * journal lines from the partner's accounts and the discounted amount, converting to the main
 * currency when the voucher currency differs. An import modal collects vouchers whose codes become
 * the reference and whose amounts are summed into the header amount. ExcelExport writes the
 * details grid under a fifteen-row header.
 */
namespace EldeLin.Blazor.Shared.Purchase;

using Blazored.Toast.Services;
using global::EldeLin.Blazor.Shared.AuthProvider;
using static global::EldeLin.Blazor.Shared.Components.SearchSuppliers;
using global::EldeLin.Blazor.Shared.helper;
using global::EldeLin.Blazor.Shared.Services.AccountingServices;
using global::EldeLin.Blazor.Shared.Services.Contracts;
using global::EldeLin.Blazor.Shared.ViewModels;
using global::EldeLin.Blazor.Shared.ViewModels.Accounting;
using global::EldeLin.Blazor.Shared.ViewModels.ResponseDtos;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;

[Authorize]
[Layout(typeof(PurchaseLayout))]
public partial class AllowedDiscountVoucher : ComponentBase
{
	#region Infrastructre
	/// <summary>
	/// Used only to report load failures; the new() default is replaced when an ancestor cascades
	/// an Error component.
	/// </summary>
	[CascadingParameter] public EldeLin.Blazor.Shared.Shared.Error Error { get; set; } = new();

	[Inject] public IToastService? toastService { get; set; }
	[Inject] public LanguageHelper? languageHelper { get; set; }
	[Inject] public SharedAuthService? sharedAuthService { get; set; }

	[Inject] public CostCenterSevice? CostCenterSevice { get; set; }

	[Inject] public PartnerAccountService? PartnerAccountService { get; set; }

	[Inject] public NavigationManager? NavigationManager { get; set; }
	[Inject] public JournalVoucherService? JournalVoucherService { get; set; }
	[Inject] public IDictionaryService? DictionaryService { get; set; }
	[Inject] public DiscountVoucherService? VoucherService { get; set; }
	#endregion

	/// <summary>
	/// Route id; a value of 0 or less means the page creates a new voucher.
	/// </summary>
	[Parameter] public int Id { get; set; }
	public bool IsEditPage => Id > 0;

	/// <summary>
	/// Starts true for a new voucher and false for an existing one; Post, UnPost, Approve and
	/// GetDetails branch on it.
	/// </summary>
	public bool isEditing { get; set; }

	public PartnerAccount PartnerAccount { get; set; }
	public DiscountVoucher voucherHeader { get; set; }
	public ComanySettings Company { get; set; }
	public ListCount listCount { get; set; }
	/// <summary>
	/// Snapshot written by CloneVoucher and read by ResetVoucher; it must be set before Discard
	/// runs on an edit page.
	/// </summary>
	public DiscountVoucher TempCopyOfHeader { get; set; }
	public List<VoucherDetail> TempCopyOfDetails { get; set; }
	public decimal DebitSum { get; set; }
	public decimal CreditSum { get; set; }
	public SfGrid<VoucherDetail> DetailsGrid { get; set; }
	/// <summary>
	/// Position of this voucher in listCount.ints; FindIndex gives -1 when the id is absent, and
	/// new vouchers use 0.
	/// </summary>
	public int index { get; set; }
	public bool ShowValidationMessage { get; set; } = false;
	public SfComboBox<int?, Voucher> ImportComboBox { get; set; }
	public Voucher SelectedVoucher { get; set; }
	public bool ShowImportsModal { get; set; } = false;
	public IEnumerable<CostCenterView> costCenters { get; set; }
	/// <summary>
	/// GetValueOrDefault returns null for a key missing from ADictionary, which is why the export
	/// adds ?? "" in places.
	/// </summary>
	public string TranslateTxt(string txt)
	{
		return ADictionary.GetValueOrDefault(txt);
	}
	public string GetVouchersToImportRoute { get; set; } = "api/BillReturns/SupplierBills";
	/// <summary>
	/// Base route for navigation: Discard on a new voucher goes here, and a saved voucher opens at
	/// BackLink/Id.
	/// </summary>
	public string BackLink { get; set; } = "DiscountVouchers";
	public bool RenderPage { get; set; }
	public string ValidationMessage { get; set; } = string.Empty;
	public List<Voucher> SelectedVouchers { get; set; } = new List<Voucher>();
	public Dictionary<string, string> ADictionary { get; set; } = new();

	protected override async Task OnParametersSetAsync()
	{
		try
		{
			// The cost-center, company-settings and count calls are started before any await so
			// they run while the voucher loads; each is awaited later.
			Task<IEnumerable<CostCenterView>> CC = CostCenterSevice.GetCostCenters();
			var CS = sharedAuthService.GetActiveCompanySettings();
			var LC = VoucherService.GetCount();
			// A new voucher starts dated today with StatusId 1.
			voucherHeader = IsEditPage ? await VoucherService.GetDiscountVoucher(Id) : new DiscountVoucher { VoucherDate = DateTime.Today, StatusId = 1 };
			if (voucherHeader.PartnerId != null) PartnerAccount = await PartnerAccountService.GetPartnerAccount((int)voucherHeader.PartnerId);
			// The count task is always started, but its result is only awaited on an edit page.
			listCount = IsEditPage ? await LC : new ListCount();
			isEditing = !IsEditPage;
			index = IsEditPage && listCount != null ? listCount.ints.FindIndex(x => x == voucherHeader.Id) : 0;
			costCenters = await CC;
			Company = await CS;
			// Snapshot is taken after the voucher and partner are loaded, so Discard returns to
			// the server state.
			CloneVoucher();
			ADictionary = await DictionaryService.GetDictionary(233);
			// RenderPage becomes true only when every load step succeeds; on an exception control
			// passes to the catch and it stays false.
			RenderPage = true;
		}
		catch (Exception e)
		{
			// Any load failure goes to the cascaded Error component together with the current
			// right-to-left flag.
			await Error.ProcessError(e, languageHelper.IsRTL);
		}
	}
	#region DetailsGGrid
	internal async Task ExcelExport()
	{
		var cpmpanyname = sharedAuthService.ActiveCompany.CompanyName;
		var exportProperties = new ExcelExportProperties()
		{
			FileName = $"{TranslateTxt("Allowed Discount Vouchers")}-{voucherHeader.VoucherCode}.xlsx",
		};
		//Create Headers  
		var header = new ExcelHeader() { HeaderRows = 15 };
		var company = new List<ExcelCell>()
																{
																		new ExcelCell() {RowSpan = 1, ColSpan = 5, Value = cpmpanyname??"", Style = new ExcelStyle() { Bold = true, FontSize = 16, Italic = false, } }
																};
		var Vouchers = new List<ExcelCell>()
																{
																		new ExcelCell() {RowSpan = 1, ColSpan = 5, Value = TranslateTxt("Allowed Discount Vouchers") ?? "", Style = new ExcelStyle() { Bold = true, FontSize = 14, Italic = false, } }
																};
		var voucherNo = new List<ExcelCell>()
																{
																		new ExcelCell() {RowSpan = 1, ColSpan = 5, Value = voucherHeader.VoucherCode ?? "", Style = new ExcelStyle() { Bold = true, FontSize = 14, Italic = false, } }
																};
		var blank1 = new List<ExcelCell>()
																{
																		new ExcelCell() {RowSpan = 1, ColSpan = 5, Value = "", Style = new ExcelStyle() { Bold = false, FontSize = 14, Italic = false, } }
																};
		var issuer = new List<ExcelCell>()
																{
																		new ExcelCell() {RowSpan = 1, ColSpan = 5, Value = $"{TranslateTxt("Partner")} : {voucherHeader.PartnerName}", Style = new ExcelStyle() { Bold = false, FontSize = 12, Italic = false, } }
																};
		var Reference = new List<ExcelCell>()
																{
																		new ExcelCell() {RowSpan = 1, ColSpan = 5, Value = $"{TranslateTxt("Reference")} : {voucherHeader.VoucherReference}", Style = new ExcelStyle() { Bold = false, FontSize = 12, Italic = false, } }
																};
		var CostCenter = new List<ExcelCell>()
																{
																		new ExcelCell() {RowSpan = 1, ColSpan = 5, Value = $" {TranslateTxt("Cost Center")}: {voucherHeader.CostCentreName}", Style = new ExcelStyle() { Bold = false, FontSize = 12, Italic = false, } }
																};
		var amount = new List<ExcelCell>()
																 {
																		new ExcelCell() {RowSpan = 1, ColSpan = 5, Value = $"{TranslateTxt("Amount")} : {voucherHeader.Amount}", Style = new ExcelStyle() { Bold = false, FontSize = 12, Italic = false, } }
																 };
		var Currency = new List<ExcelCell>()
																{
																		new ExcelCell() {RowSpan = 1, ColSpan = 5, Value = $"{TranslateTxt("Currency")} : {voucherHeader.CurrencyName}", Style = new ExcelStyle() { Bold = false, FontSize = 12, Italic = false, } }
																};
		var discount = new List<ExcelCell>()
																 {
																		new ExcelCell() {RowSpan = 1, ColSpan = 5, Value = $"{TranslateTxt("Discount")} : {voucherHeader.DiscountPercent}" , Style = new ExcelStyle() { Bold = false, FontSize = 12, Italic = false, } }
																 };
		// An empty or null comment prints the translated word for None instead of a blank value.
		var comments = string.IsNullOrEmpty(voucherHeader.VoucherComments) ? TranslateTxt("None") : voucherHeader.VoucherComments;
		var Remarks = new List<ExcelCell>()
																{
																		new ExcelCell() {RowSpan = 1, ColSpan = 5, Value = $" {TranslateTxt("Comments")} : {comments}", Style = new ExcelStyle() { Bold = false, FontSize = 12, Italic = false, } }
																};

		var voucherDescription = string.IsNullOrEmpty(voucherHeader.VoucherDescription) ? TranslateTxt("None") : voucherHeader.VoucherDescription;
		var Description = new List<ExcelCell>()
																{
																		new ExcelCell() {RowSpan = 1, ColSpan = 5, Value = $" {TranslateTxt("Description")} : {voucherDescription}"  , Style = new ExcelStyle() { Bold = false, FontSize = 12, Italic = false, } }
																};
		var status = new List<ExcelCell>()
																{
																		new ExcelCell() {RowSpan = 1, ColSpan = 5, Value = $" {TranslateTxt("Status")} : {voucherHeader.StatusName}", Style = new ExcelStyle() { Bold = false, FontSize = 12, Italic = false, } }
																};
		// The date is formatted as yyyy-MM-dd; for example 5 March 2024 prints as 2024-03-05.
		var date = new List<ExcelCell>()
																{
																		new ExcelCell() {RowSpan = 1, ColSpan = 5, Value = $"{TranslateTxt("Date")} : {string.Format("{0:yyyy-MM-dd}", voucherHeader.VoucherDate.Date)}", Style = new ExcelStyle() { Bold = false, FontSize = 12, Italic = false, } }
																};

		var blank = new List<ExcelCell>()
																{
																		new ExcelCell() {RowSpan = 1, ColSpan = 5, Value = "", Style = new ExcelStyle() { Bold = false, FontSize = 14, Italic = false, BackColor="#e1e1e1" } }
																};

		var rows = new List<ExcelRow>  {
																new ExcelRow() {Cells = company, Index = 0 },
																new ExcelRow() {Cells = Vouchers, Index = 1 },
																new ExcelRow() {Cells = voucherNo, Index = 2 },
																new ExcelRow() {Cells = blank1, Index = 3 },
																new ExcelRow() {Cells = issuer, Index = 4 },
																new ExcelRow() {Cells = Reference, Index = 5 },
																new ExcelRow() {Cells = CostCenter, Index = 6 },
																new ExcelRow() {Cells = amount, Index = 7 },
																new ExcelRow() {Cells = Currency, Index = 8 },
																new ExcelRow() {Cells = discount, Index = 9 },
																new ExcelRow() {Cells = Remarks, Index = 10 },
																new ExcelRow() {Cells = Description, Index = 11 },
																new ExcelRow() {Cells = status, Index = 12 },
																new ExcelRow() {Cells = date, Index = 13 },
																new ExcelRow() {Cells = blank, Index = 14 },
		};
		header.Rows = rows;
		// The header is attached only after all rows are set; the export then writes it above the
		// grid's own column header row.
		exportProperties.IncludeTemplateColumn = true;
		exportProperties.IncludeHeaderRow = true;
		exportProperties.Header = header;

		await DetailsGrid.ExportToExcelAsync(exportProperties);
	}
	#endregion
	/// <summary>
	/// Header and every detail line are copied, so edits made later to voucherHeader do not change
	/// the snapshot.
	/// </summary>
	public void CloneVoucher()
	{
		TempCopyOfHeader = voucherHeader.Clone();
		TempCopyOfDetails = voucherHeader.VoucherDetails.Select(VI => VI.Copy()).ToList();
	}
	/// <summary>
	/// The snapshot is copied again instead of assigned, so a second Discard still has an unchanged
	/// baseline.
	/// </summary>
	public void ResetVoucher()
	{
		voucherHeader = TempCopyOfHeader.Clone();
		voucherHeader.VoucherDetails = TempCopyOfDetails.Select(VI => VI.Copy()).ToList();
	}

	/// <summary>
	/// Copies name, decimal places, id and rate from the chosen currency, then refreshes the grid
	/// so it re-renders with them.
	/// </summary>
	public async Task CurrencyChanged(Currencies selectedCurrency)
	{
		voucherHeader.CurrencyName = selectedCurrency.CurrencyName;
		voucherHeader.DecimalPlaces = selectedCurrency.DecimalPlaces;
		voucherHeader.CurrencyId = selectedCurrency.Id;
		voucherHeader.Rate = selectedCurrency.Rate;
		await DetailsGrid.Refresh();
	}
	/// <summary>
	/// Loads the partner's account setup, which GetDetails needs to pick the discount and payable
	/// accounts.
	/// </summary>
	public async Task SuppChosen(SupplierDTO supplierDTO)
	{
		voucherHeader.PartnerName = supplierDTO.SupplierName;
		PartnerAccount = await PartnerAccountService.GetPartnerAccount(supplierDTO.Id);
	}
	/// <summary>
	/// Compares the company main currency with the voucher currency; Company must already be loaded
	/// by OnParametersSetAsync.
	/// </summary>
	public bool PartnerUsesFxCurrency()
	{
		return Company.MainCurrencyId != voucherHeader.CurrencyId;
	}

	/// <summary>
	/// On an edit page the page leaves edit mode and rolls back to the snapshot; on a new page it
	/// simply navigates away.
	/// </summary>
	public async Task Discard()
	{
		if (IsEditPage)
		{
			isEditing = false;
			ResetVoucher();
			await DetailsGrid.Refresh();
		}
		else NavigationManager.NavigateTo(BackLink ?? "");
	}
	public async Task SaveWraper()
	{
		await Save();
	}
	/// <summary>
	/// IsPosting is true when Post, UnPost or Approve call this; errors are then rethrown to them
	/// instead of being shown here.
	/// </summary>
	public async Task Save(bool IsPosting = false)
	{
		// Ends any open grid cell edit first so its value is in VoucherDetails before the snapshot
		// and the save.
		await DetailsGrid.EndEditAsync();
		try
		{
			// The snapshot is taken before the request, so a later Discard returns to the values
			// that were submitted.
			CloneVoucher();
			if (!IsEditPage)
			{
				DiscountVoucher Record = await VoucherService.AddVoucher(voucherHeader);
				// A new voucher takes its id and code from the server record; when posting, the
				// page stays put so Post can use that id.
				voucherHeader.Id = Record.Id;
				voucherHeader.VoucherCode = Record.VoucherCode;
				if (!IsPosting) NavigationManager.NavigateTo($"{BackLink}/{Record.Id}");

			}
			else await VoucherService.UpdateVoucher(voucherHeader);
			isEditing = false;
		}

		catch (HttpRequestException e)
		{
			if (IsPosting) throw;
			ShowValidationMessage = true;
			ValidationMessage = e.Message;
		}

		catch (Exception e)
		{
			if (IsPosting) throw;
			ShowValidationMessage = true;
			ValidationMessage = e.Message;
		}
	}

	public async Task Post()
	{
		try
		{
			if (isEditing)
				await Save(true);

			// Checks run after the save, so they see the saved lines and partner.
			if (voucherHeader.VoucherDetails == null || voucherHeader.VoucherDetails.Count == 0)
				throw new Exception("You need to add a line first");

			if (!voucherHeader.PartnerId.HasValue)
				throw new Exception("Select a vendor for the bill");

			await VoucherService.PostVoucher(voucherHeader.Id);
			// Status is set locally to 2 with the name Posted instead of being reloaded from the
			// server.
			voucherHeader.StatusId = 2;
			voucherHeader.StatusName = "Posted";

		}
		catch (Exception e)
		{
			ShowValidationMessage = true;
			ValidationMessage = e.Message;
		}

		// Runs outside the try, so a voucher created during posting opens at its own route even if
		// the post step itself failed.
		if (!IsEditPage && voucherHeader.Id > 0) NavigationManager.NavigateTo($"/{BackLink}/{voucherHeader.Id}");

	}

	public async Task UnPost()
	{
		try
		{
			if (isEditing)
				await Save(true);

			// Status id and name come from the server response; any failure is swallowed, leaving
			// the status unchanged and no message shown.
			var header = await JournalVoucherService.UnPostVoucher(voucherHeader.Id);
			voucherHeader.StatusId = header.StatusId;
			voucherHeader.StatusName = header.StatusName;
		}
		catch (Exception)
		{
		}
	}
	public async Task Delete()
	{
		try
		{
			// Discard runs first, so an edit page rolls back to its snapshot before the delete
			// request by route Id.
			await Discard();
			await JournalVoucherService.DeleteVoucher(Id);
			voucherHeader.StatusId = 0;
			voucherHeader.StatusName = "Deleted";
		}
		catch (Exception)
		{

			throw;
		}
	}
	/// <summary>
	/// Only ApplicationException is caught and shown as a warning toast; other exceptions,
	/// including those Save(true) rethrows, propagate to the caller.
	/// </summary>
	public async Task Approve()
	{
		try
		{
			if (isEditing)
				await Save(true);

			if (voucherHeader.Amount == 0)
				throw new ApplicationException("Amount can not be 0");

			if (!voucherHeader.PartnerId.HasValue)
				throw new ApplicationException("Select a supplier for the bill");

			await VoucherService.ApproveVoucher(voucherHeader.Id);
			// Status is set locally to 5 with the name Approved.
			voucherHeader.StatusId = 5;
			voucherHeader.StatusName = "Approved";
		}
		catch (ApplicationException ex)
		{
			toastService.ShowWarning(ex.Message);
		}
	}

	/// <summary>
	/// Rebuilds the lines only in edit mode with a partner and its account setup loaded; otherwise
	/// the existing lines stay.
	/// </summary>
	public void GetDetails()
	{
		if (isEditing)
		{
			// Zero percent uses the full amount; for example Amount 1000 at 5 percent gives 0.05 *
			// 1000 = 50.
			var amountInSales = voucherHeader.DiscountPercent == 0 ? (decimal)voucherHeader.Amount : (voucherHeader.DiscountPercent / 100) * (decimal)voucherHeader.Amount;

			if (voucherHeader.PartnerId.HasValue && PartnerAccount != null)
			{
				// The allowed-discount account line carries the amount in its Credit field; with a
				// foreign currency at rate 3.75, 50 becomes 187.5 and FxAmount keeps 50.
				VoucherDetail Debit = new()
				{
					AccountId = PartnerAccount.AllowedDiscountAccountId,
					AccountCode = PartnerAccount.AllowedDiscountAccountCode,
					AccountName = PartnerAccount.AllowedDiscountAccountName,
					PartnerId = voucherHeader.PartnerId,
					PartnerName = voucherHeader.PartnerName,
					Credit = amountInSales * (PartnerUsesFxCurrency() ? voucherHeader.Rate : 1),
					FxAmount = PartnerUsesFxCurrency() ? amountInSales : 0,
					CostCentreId = voucherHeader.CostCentreId,
					CurrencyId = voucherHeader.CurrencyId,
				};
				// The payable account line carries the same converted amount in its Debit field,
				// so the two lines balance.
				VoucherDetail Credit = new()
				{
					AccountId = PartnerAccount.PayableAccountId,
					AccountCode = PartnerAccount.PayableAccountCode,
					AccountName = PartnerAccount.PayableAccountName,
					PartnerId = voucherHeader.PartnerId,
					PartnerName = voucherHeader.PartnerName,
					Debit = amountInSales * (PartnerUsesFxCurrency() ? voucherHeader.Rate : 1),
					FxAmount = PartnerUsesFxCurrency() ? amountInSales : 0,
					CostCentreId = voucherHeader.CostCentreId,
					CurrencyId = voucherHeader.CurrencyId,
				};
				// Replaces all existing detail lines with exactly these two.
				voucherHeader.VoucherDetails = new() { Debit, Credit };
			}
		}
	}
	public async Task HandleCostCenterSelected(CostCenterView costCenter)
	{
		// A cleared selection passes null, which clears the stored cost-center name.
		voucherHeader.CostCentreName = costCenter?.CostCentreName;
	}
	#region ImportationModal
	public void selectVoucher(Voucher voucher)
	{
		// A voucher already in the list is ignored and the pending selection is left unchanged.
		if (SelectedVouchers.Any(v => v.Id == voucher.Id)) return;
		SelectedVoucher = voucher;
	}
	public async Task AddVoucher()
	{
		SelectedVouchers.Add(SelectedVoucher);
		SelectedVoucher = null;
		// The combo box is cleared so the next voucher can be picked.
		await ImportComboBox.ClearAsync();
	}
	public async Task ImportVouchers()
	{
		// Overwrites any reference already on the header with the selected vouchers' codes.
		string voucherRef = GetRefences();
		voucherHeader.VoucherReference = voucherRef;
		List<int> ids = SelectedVouchers.Select(v => v.Id).ToList();
		var vouchersDetails = await JournalVoucherService.GetItemsBatch(ids);
		// The header amount becomes the total over the fetched batch; with no vouchers selected
		// the sum is 0.
		voucherHeader.Amount = vouchersDetails.Sum(v => v.Amount);
		ShowImportsModal = false;
	}
	public string GetRefences()
	{
		string refs = "";
		// Codes are joined with commas and no trailing comma; for example A1, B2 and C3 give
		// "A1,B2,C3", and an empty list gives "".
		foreach (var (voucher, i) in SelectedVouchers.Select((voucher, i) => (voucher, i)))
		{
			if (i == SelectedVouchers.Count - 1)
				refs += voucher.VoucherCode;
			else
				refs += $"{voucher.VoucherCode},";
		}
		return refs;
	}
	public void DiscardImportation()
	{
		// Empties the selection without closing the modal.
		SelectedVouchers = new();
	}
	#endregion
}
