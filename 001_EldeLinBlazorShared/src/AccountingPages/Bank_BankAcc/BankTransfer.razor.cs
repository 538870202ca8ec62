/*
 * Blazor page for creating, editing, posting, unposting, reversing, deleting and printing a fund
 * transfer voucher between two bank or cash accounts. Initialization loads permissions, the
 * language dictionary, company settings and a list of voucher ids; parameter setup then either
 * fetches the header for the edit route or gives a new voucher the company's main currency. Edits
 * go into voucherHeader, while TempCopyOfHeader keeps a clone taken on load and on Edit so Discard
 * can restore it. Post and UnPost call Save with isPosting true, so save errors pass up to their
 * own handlers and raise a single warning.
 */
#nullable disable
using Blazored.Toast.Services;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services;
using EldeLin.Blazor.Shared.Services.AccountingServices;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.ViewModels.ResponseDtos;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.Configuration;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Grids;
using System.Collections;
using System.Dynamic;
using System.Linq.Expressions;
using System.Net.Http.Json;
using System.Reflection.Emit;

namespace EldeLin.Blazor.Shared.AccountingPages.Bank_BankAcc
{
    [Authorize]
	[Layout(typeof(AccountsLayout))]
	[Route("/BankTransfers/new")]
	[Route("/BankTransfers/{Id:int}")]
	public partial class BankTransfer
	{
		public SfGrid<VoucherDetail> VoucherDetailsGrid;
		[Parameter]
		public int Id { get; set; }

		[Inject]
		public JournalVoucherService journalVoucherService { get; set; }

		[Inject]
		public NavigationManager NavManager { get; set; }

		[Inject]
		public SharedAuthService AuthService { get; set; }

		[Inject]
		public IDictionaryService dictionaryService { get; set; }

		[Inject]
		public IToastService toastService { get; set; }

		[Inject]
		public IAuthService authService { get; set; }

		[Inject]
		public BankTransfersService bankTransfersService { get; set; }

		[Parameter]
		public string ScreenCode { get; set; } = "BFT";

		[Parameter]
		public string BaseRoute { get; set; } = "BankTransfers";

		[Parameter]
		public Func<Task<ListCount>> GetListCount { get; set; }

		[Parameter]
		public string Title { get; set; } = "Fund Transfer";

		/// <summary>
		/// The "/BankTransfers/new" route leaves Id at 0, so only the "{Id:int}" route with a
		/// positive id counts as an edit page.
		/// </summary>
		public bool IsEditPage { get { return Id > 0; } }
		public bool IsEditing { get; set; }

		/// <summary>
		/// A new voucher starts dated today with status id 1 ("Draft").
		/// </summary>
		public BankTransferHeaderView voucherHeader { get; set; } = new()
		{
			VoucherDate = DateTime.Today,
			StatusName = "Draft",
			StatusId = 1,
		};

		public BankTransferHeaderView TempCopyOfHeader { get; set; } = new();

		public ComanySettings comanySettings { get; set; } = new();
		public IEnumerable<CostCenterView> costCenters { get; set; } = new List<CostCenterView>();

		//Nav
		public ListCount listCount { get; set; } = new();
		public int index { get; set; }

		//Permssions
		public Dictionary<string, string> langDictionary { get; set; } = new();
		public string PDF { get; set; } = string.Empty;

		public Dictionary<string, string> Perms { get; set; } = new();

		public int screenid { get; set; } = 222;

		public decimal DebitSum { get; set; }

		public decimal CreditSum { get; set; }

		public bool Render { get; set; } = false;

		protected override async Task OnInitializedAsync()
		{
			// All four calls start before any await, so the requests run concurrently. A host page
			// can pass GetListCount to supply its own id list; otherwise bankTransfersService
			// provides it.
			var getUserScreenPerms = authService.GetUserScreenPerms(ScreenCode);
			var getLangDictionary = dictionaryService.GetDictionary(screenid);
			var getComanySettings = AuthService.GetActiveCompanySettings();
			var getListCount = GetListCount is null ? bankTransfersService.GetBankTransfersCount() : GetListCount();

			Perms = await getUserScreenPerms;
			langDictionary = await getLangDictionary;
			listCount = await getListCount;
			comanySettings = await getComanySettings;
		}

		protected override async Task OnParametersSetAsync()
		{
			try
			{
				if (IsEditPage)
				{
					// FindIndex returns -1 when Id is not among listCount.ints.
					index = listCount.ints.FindIndex(x => x == Id);
					voucherHeader = await bankTransfersService.GetVoucherHeader(Id);
				}
				else
				{
					// Blazor awaits OnInitializedAsync before this method, so comanySettings is
					// already loaded here.
					voucherHeader.CurrencyId = comanySettings.MainCurrencyId;
				}

				// The snapshot is taken after loading, so a later Discard goes back to the server
				// state or the new-voucher defaults.
				CloneVoucher();
				IsEditing = !IsEditPage;
				Render = true;
			}
			catch (Exception)
			{
				throw;
			}
		}

		public void CloneVoucher()
		{
			TempCopyOfHeader = voucherHeader.Clone();
		}

		public void ResetVoucher()
		{
			// Copies back through Clone instead of assigning the snapshot object itself.
			voucherHeader = TempCopyOfHeader.Clone();
		}

		public void Edit()
		{
			CloneVoucher();
			IsEditing = true;
		}

		public async Task Reverse()
		{
			try
			{
				// Dropping unsaved edits first means the reversal starts from the saved header. On
				// a new page Discard navigates to the list instead.
				await Discard();

				var reversedVoucher = await journalVoucherService.ReverseVoucher(voucherHeader.Id);

				NavManager.NavigateTo($"/{BaseRoute}/{reversedVoucher.Id}", false);
			}
			catch (ApplicationException e)
			{
				toastService.ShowWarning(e.Message);
			}
			catch (HttpRequestException)
			{
			}
		}

		public async Task Discard()
		{
			if (!IsEditPage)
				NavManager.NavigateTo($"/" + BaseRoute, false);
			else
			{
				IsEditing = false;
				ResetVoucher();
				// The grid reference is null until the grid has rendered, so there is nothing to
				// refresh yet.
				if (VoucherDetailsGrid is null)
					return;
				await VoucherDetailsGrid.Refresh();
				await VoucherDetailsGrid.Refresh();
			}
		}

		/// <summary>
		/// When isPosting is true, both exception types are rethrown for Post or UnPost to handle.
		/// Otherwise an ApplicationException shows a warning and an HttpRequestException is
		/// ignored.
		/// </summary>
		public async Task Save(bool isPosting)
		{
			try
			{
				if (!voucherHeader.AccountId.HasValue)
					throw new ApplicationException("please select the bank to trasnfer from");

				if (IsEditPage)
				{
					await bankTransfersService.UpdateVoucher(voucherHeader);
				}
				else
				{
					// Keeping the new Id lets Post send PostVoucher for the voucher just created.
					// While posting, navigation waits until Post finishes.
					voucherHeader.Id = (await bankTransfersService.CreateVoucher(voucherHeader)).Id;

					if (!isPosting)
						NavManager.NavigateTo($"/{BaseRoute}/{voucherHeader.Id}", false);
				}

				IsEditing = false;
			}
			catch (ApplicationException e)
			{
				if (isPosting)
					throw;
				else
					toastService.ShowWarning(e.Message);
			}
			catch (HttpRequestException)
			{
				if (isPosting)
					throw;
			}
		}

		public async Task Post()
		{
			try
			{
				await Save(true);

				// This check runs after Save, so a voucher with no destination is still saved, or
				// created, before the warning appears.
				if (!voucherHeader.ToAccountId.HasValue)
					throw new ApplicationException("Select the bank to transfer to");

				var response = await bankTransfersService.PostVoucher(voucherHeader.Id);

				// Posting appends the returned detail lines to the header's existing lines.
				voucherHeader.StatusId = response.StatusId;
				voucherHeader.StatusName = "Posted";
				voucherHeader.VoucherDetails.AddRange(response.VoucherDetails);
			}
			catch (ApplicationException e)
			{
				toastService.ShowWarning(e.Message);
			}
			catch (HttpRequestException)
			{

			}

			// This also runs after a failed post. If the create succeeded (Id is not 0), the page
			// still moves to that voucher's edit route.
			if (!IsEditPage && voucherHeader.Id != 0)
				NavManager.NavigateTo($"/{BaseRoute}/{voucherHeader.Id}", false);
		}

		public async Task UnPost()
		{
			try
			{
				await Save(true);

				var response = await journalVoucherService.UnPostVoucher(voucherHeader.Id);

				voucherHeader.StatusId = response.StatusId;
				// Clears the detail lines locally, undoing the lines that Post appended.
				voucherHeader.VoucherDetails.Clear();
			}
			catch (ApplicationException e)
			{
				toastService.ShowWarning(e.Message);
			}
			catch (HttpRequestException)
			{
			}
		}

		public async Task Delete()
		{
			try
			{
				await journalVoucherService.DeleteVoucher(voucherHeader.Id);

				// Marks the voucher deleted only on the page's local copy (status 0, "Deleted").
				voucherHeader.StatusId = 0;
				voucherHeader.StatusName = "Deleted";
			}
			catch (ApplicationException e)
			{
				toastService.ShowWarning(e.Message);
			}
			catch (HttpRequestException)
			{
			}
		}

		public void FromAccountChosen(ViewModels.Accounting.BankAndCash bankAccountDTO)
		{
			// Copies only the display name and the bank flag from the chosen source account.
			voucherHeader.AccountName = bankAccountDTO.BankAccName;
			voucherHeader.IsBank = bankAccountDTO.IsBank;
		}

		public void ToAccountChosen(ViewModels.Accounting.BankAndCash bankAccountDTO)
		{
			voucherHeader.ToAccountName = bankAccountDTO.BankAccName;
			voucherHeader.ToIsBank = bankAccountDTO.IsBank;
		}

		public async Task Print()
		{
			// Uses the route Id and stores the result's ToString() in PDF.
			PDF = (await journalVoucherService.GetVoucherHeader(Id, true)).ToString();
		}
	}
}
