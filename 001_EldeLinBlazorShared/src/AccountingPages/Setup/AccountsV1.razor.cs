/*
 * Code-behind for a Blazor tree-grid page that lists the chart of accounts and lets users add
 * child accounts, edit and delete them. On start it loads accounts, currencies and account types
 * from the injected services. Grid events then send adds, updates and deletes to the
 * chart-of-accounts service and reload the whole account list after each change. RowDetails is
 * shared state: command clicks and row selection set it, and the add path, the dialog header and
 * the active toggle read it, so a row must be chosen before adding a child. Expand and collapse
 * events copy each row's state onto its Expanded flag, which row selection reads to toggle groups.
 */
using EldeLin.Blazor.Shared.Services.AccountingServices.Contracts;
using EldeLin.Blazor.Shared.ViewModels.Accounting;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;

using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.TreeGrid;

using System.ComponentModel.DataAnnotations;

using Action = Syncfusion.Blazor.Grids.Action;

namespace EldeLin.Blazor.Shared.AccountingPages.Setup;

[Layout(typeof(AccountsLayout))]
[Route("/AccountChartOld")]

public partial class AccountsV1

{
	#region Fields
	//Grid Fields
	[Inject]
	public NavigationManager NavigationManager { get; set; }
	internal List<AccountChartDto> ChartOfAccounts { get; set; } = new List<AccountChartDto>();
	[Inject]
	internal IChartOfAccountsService ChartOfAccountsService { get; set; }
	[Inject]
	public IAccountTypesService AccountTypesService { get; set; }
	[Inject]
	public ICurrencyService CurrencyService { get; set; }
	public IEnumerable<Currencies> Currencies { get; set; }
	public IEnumerable<AccountTypesView> AccountTypesViewModel { get; set; }
	public SfToast ToastObj;
	public bool SpinnerVisible { get; set; } = true;
	public string ToastPosition = "Right";
	public string ToastContent = string.Empty;
	public string SaveButtonText { get; set; }

	public List<string> GridToolBar = new() { "PdfExport", "ExcelExport" };
	public string[] SearchColumns = new string[] { "CodeAndName" };
	public string? ErrorMessage { get; set; }
	internal SfTreeGrid<AccountChartDto> AccountChartGrid { get; set; }

	private DialogSettings DialogParams = new DialogSettings() { MinHeight = "400px", Width = "450px" };

	bool isChecked = false;
	SfComboBox<int?, AccountTypesView> AccountType;
	public bool ExpandCollapseRow;

	public async Task Cancel()
	{
		await AccountChartGrid.CloseEditAsync();
	}

	public async Task Save()
	{
		await AccountChartGrid.EndEditAsync();
	}

	/// <summary>
	/// Needs RowDetails to be set first. An Id of 0 marks a new record, and the method also sets
	/// SaveButtonText as a side effect: with parent "Cash", a new record gives "Add Account from
	/// Cash" and the button reads "Add".
	/// </summary>
	public string GetHeaderText(AccountChartDto accountChartDto)
	{
		string p = RowDetails.AccountName;
		if (accountChartDto.Id == 0)
		{
			SaveButtonText = "Add";
			return "Add Account from " + p;


		}
		SaveButtonText = "Update";
		return "Edit " + p + " Details";
	}

	#endregion
	#region Building Treegrid
	/// <summary>
	/// The spinner is hidden in both branches, so a failing service call doesn't leave it spinning.
	/// After a failure, lists not yet loaded keep their defaults: an empty ChartOfAccounts and null
	/// Currencies or AccountTypesViewModel.
	/// </summary>
	protected override async Task OnInitializedAsync()
	{
		try
		{
			ChartOfAccounts = (await ChartOfAccountsService.GetChartOfAccounts()).ToList();
			Currencies = await CurrencyService.GetCurrencies();
			AccountTypesViewModel = (await AccountTypesService.GetAccountTypes()).ToList();
			SpinnerVisible = false;
		}
		catch (Exception ex)
		{
			SpinnerVisible = false;
			Console.WriteLine(ex.Message);
		}
	}


	/// <summary>
	/// When the selection is cleared, ItemData is null and the filter is removed. Otherwise rows
	/// whose CodeAndName contains the chosen account name are kept, and all rows are expanded so
	/// matching children show.
	/// </summary>
	internal async void OnInput(Syncfusion.Blazor.DropDowns.ChangeEventArgs<string, AccountChartDto> args)
	{
		if (args.ItemData != null)
		{
			string text = string.Empty;
			text = args.ItemData.AccountName;
			Console.WriteLine("Acount Name " + args.ItemData.AccountName);
			await this.AccountChartGrid.FilterByColumnAsync("CodeAndName", "contains", text);
			await this.AccountChartGrid.ExpandAllAsync();
		}
		else
		{

			await this.AccountChartGrid.ClearFilteringAsync();

		}
	}

	internal async void OnSearch(Syncfusion.Blazor.Inputs.InputEventArgs args)
	{
		AccountChartGrid.PreventRender();
		// Searches only when the text is longer than two characters, so "cas" runs a search and
		// expands all rows, while "ca" just refreshes the grid.
		if (args.Value.ToString().Length > 2)
		{
			await AccountChartGrid.SearchAsync(args.Value.ToString());
			await AccountChartGrid.ExpandAllAsync();
		}
		else
		{
			await this.AccountChartGrid.RefreshAsync();
		}
	}

	/// <summary>
	/// Gives each row one class by level: no parent gives main-Ledger, a group with a parent gives
	/// sub-ledger, and anything else gives e-leaves. The early returns stop a row getting more than
	/// one class.
	/// </summary>
	internal void OnRowDataBound(RowDataBoundEventArgs<AccountChartDto> args)
	{
		args.PreventRender = true;
		if (args.Data.ParentId == null)
		{
			args.Row.AddClass(new string[] { "main-Ledger" });
			return;
		}
		if (args.Data.IsGroup)
		{
			args.Row.AddClass(new string[] { "sub-ledger" });
			return;
		}
		args.Row.AddClass(new string[] { "e-leaves" });
	}
	public AccountChartDto RowDetails { get; set; }
	private bool IsHidden { get; set; } = true;
	/// <summary>
	/// The clicked row is stored before the command is handled, so ActionBeginHandler can use it as
	/// the parent of a new child. IsHidden becomes false only for "Add Child"; every other command,
	/// Ledger included, sets it to true.
	/// </summary>
	private async Task CommandClicked(CommandClickEventArgs<AccountChartDto> args)
	{
		RowDetails = args.RowData;
		if (args.CommandColumn.Title == "Ledger")
		{
			NavigationManager.NavigateTo($"Ledger/{args.RowData.Id}", replace: false, forceLoad: false);
		}
		if (args.CommandColumn.Title == "Add Child")
		{
			IsHidden = false;
			await AccountChartGrid.AddRecordAsync();
		}
		else
		{
			IsHidden = true;
		}
	}
	public async void ActionBeginHandler(ActionEventArgs<AccountChartDto> args)
	{
		if (args.RequestType.Equals(Action.Save))
		{

			// The new child takes its parent id, code and root account from RowDetails, which the
			// Add Child command set.
			if (args.Action == "Add")
			{
				args.Data.ParentId = RowDetails.Id;
				args.Data.ParentCode = RowDetails.AccountCode;
				args.Data.RootAccountId = RowDetails.RootAccountId;
				await ChartOfAccountsService.AddAccount(args.Data);
				// The full list is fetched again after each add, update or delete instead of being
				// patched in place.
				ChartOfAccounts = (await ChartOfAccountsService.GetChartOfAccounts()).ToList();
			}
			else
			{
				await ChartOfAccountsService.UpdateAccount(args.Data);
				ChartOfAccounts = (await ChartOfAccountsService.GetChartOfAccounts()).ToList();
				this.StateHasChanged();
			}
		}
		if (args.RequestType.Equals(Action.Delete))
		{
			//Check There is no existing transactions
			if (args.Data.Balance != 0)
			{
				args.Cancel = true;
				ToastContent = "Cannot delete this account because it is associated with a transaction";
			}
			else
			{
				await ChartOfAccountsService.DeleteAccount(args.Data.Id);
				ChartOfAccounts = (await ChartOfAccountsService.GetChartOfAccounts()).ToList();
				ToastContent = "Account " + args.Data.AccountName + " Deleted Successfully!!";
			}
			await this.ToastObj.ShowAsync();

		}
	}

	public async void ActionCompleteHandler(ActionEventArgs<AccountChartDto> args)
	{
		if (args.RequestType.Equals(Action.Save))
		{
			Console.WriteLine("args:" + args.Action);
			// After an add nothing is reloaded here, because ActionBeginHandler already refetched
			// the list. After an update the list is reloaded and the grid is refreshed.
			if (args.Action == "Add")
			{

				Console.WriteLine("args:" + args.Action);
			}
			else
			{

				ChartOfAccounts = (await ChartOfAccountsService.GetChartOfAccounts()).ToList();
				args.PreventRender = true;
				await AccountChartGrid.RefreshAsync();
			}
		}


		// A refresh collapses all rows and resets the toggle to "+", while BeforeRefresh expands
		// all and sets "-", so the toggle text matches the tree state.
		if (args.RequestType.Equals(Action.Refresh))
		{
			ToggleButtonContent = "+";
			await AccountChartGrid.CollapseAllAsync();

		}

		if (args.RequestType.Equals(Action.BeforeRefresh))
		{

			Console.WriteLine("args:" + args.RowData?.ToString());
			ToggleButtonContent = "-";
			await AccountChartGrid.ExpandAllAsync();

		}
	}

	/// <summary>
	/// Casts the event value to bool, then sets both the displayed status text and IsActive on the
	/// selected row.
	/// </summary>
	public void ValueChanged(Microsoft.AspNetCore.Components.ChangeEventArgs args)
	{
		isChecked = (bool)args.Value;

		if (isChecked)
		{
			AccountStatus = "Active";
		}
		else
		{
			AccountStatus = "Blocked";
		}
		RowDetails.IsActive = isChecked;

	}



	internal async Task PDFExport()
	{
		PdfExportProperties PDFEx = new PdfExportProperties();
		PDFEx.FileName = "Chart of Accounts.pdf";
		await AccountChartGrid.ExportToPdfAsync(PDFEx);
	}

	internal async Task ExcelExport()
	{
		ExcelExportProperties ExcelEx = new ExcelExportProperties();
		ExcelEx.FileName = "Chart of Accounts.xlsx";
		await AccountChartGrid.ExcelExport(ExcelEx);
	}
	public string ToggleButtonContent { get; set; } = "+";
	public bool IsGrouped { get; set; } = true;

	/// <summary>
	/// "+" means the tree is collapsed and "-" means it is expanded; each click flips the text and
	/// the tree together.
	/// </summary>
	public async void ToggleButtonClick()
	{
		if (ToggleButtonContent == "+")
		{

			ToggleButtonContent = "-";
			await AccountChartGrid.ExpandAllAsync();
		}
		else
		{
			ToggleButtonContent = "+";
			await AccountChartGrid.CollapseAllAsync();
		}
	}

	internal void IsGroupChanged(Microsoft.AspNetCore.Components.ChangeEventArgs args)
	{
		// When the account is a group, the account-type combo box is hidden through a CSS class;
		// clearing the class shows it again.
		var check = (bool)args.Value;
		Console.WriteLine("Checked:" + args.Value);
		if (check)
		{
			this.AccountType.CssClass = "e-custom-hide";
		}
		else
		{
			this.AccountType.CssClass = "";
		}
	}
	public string AccountStatus { get; set; } = "Active";

	#endregion
	internal async Task RowSelectingHandler(RowSelectingEventArgs<AccountChartDto> args)
	{
		RowDetails = args.Data;

		// Only group rows toggle. The Expanded flag, kept by the handlers below, decides whether
		// the row is expanded or collapsed.
		if (args.Data.IsGroup)
		{
			if (!args.Data.Expanded)
			{
				await AccountChartGrid.ExpandRowAsync(args.Data);
			}
			else
			{
				await AccountChartGrid.CollapseRowAsync(args.Data);
			}
		}
	}
	#region Track Selected Rows

	public int[] currentdata = new int[] { };
	private List<int> list = new List<int>();

	/// <summary>
	/// Keeps each DTO's Expanded flag in step with the grid, so RowSelectingHandler can tell open
	/// groups from closed ones.
	/// </summary>
	public void ExpandingHandler(RowExpandedEventArgs<AccountChartDto> args)
	{
		if (args.Data != null)
		{
			args.Data.Expanded = true;

		}

	}

	public void CollapsingHandler(RowCollapsedEventArgs<AccountChartDto> args)
	{

		if (args.Data != null)
		{
			args.Data.Expanded = false;

		}


	}

	#endregion Track Selected Rows


	public class ToolbarData
	{
		public string PrefixIcon { get; set; }
		public string Text { get; set; }
		public string TooltipText { get; set; }
		public string Id { get; set; }
	}
}
