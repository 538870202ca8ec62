/*
 * Backs a page for managing POS payment setups per location. On load it fetches the payment types
 * and this screen's translated strings. Picking a location loads that location's setups and shows
 * the grid. Grid save commands add or update a row and then reload the list, and a completed grid
 * delete removes the row through the service. Saves read SelectedLocation, so a location should be
 * chosen first.
 */
using System.ComponentModel.DataAnnotations;

using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;

using Blazored.Toast.Services;

using EldeLin.Blazor.Shared.Services;
using EldeLin.Blazor.Shared.Services.AccountingServices;
using EldeLin.Blazor.Shared.Services.Contracts;

using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;

using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.ViewModels.POS;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.helper;

namespace EldeLin.Blazor.Shared.AccountingPages.Setup;

[Authorize]
[Layout(typeof(AccountsLayout))]
[Route("/PaymentSetup")]
public partial class PosPayment : ComponentBase
{
	#region Fields
	[Inject]
	public PosPaymentSetupService PosPaymentSetupService { get; set; }
	[Inject]
	public IDictionaryService DictionaryService { get; set; } = default!;
	[Inject]
	public IToastService toastService { get; set; }
	[Inject]
	private LanguageHelper lang { get; set; }
	/// <summary>
	/// Passed to GetDictionary to load the strings for this screen.
	/// </summary>
	public int screenid { get; set; } = 1334;

	private SfComboBox<short?, PaymentType> ComboObj;

	#endregion

	#region Properties
	private string Custom { get; set; } = string.Empty;

	public LocationsView SelectedLocation { get; set; } = new();

	public bool ShowPosPaymentList { get; set; } = false;
	public Dictionary<string, string> langDictoinary { get; set; } = new Dictionary<string, string>();

	public List<PosPaymentSetupView> PosPaymentList { get; set; } = new();
	public List<PaymentType> paymentTypes { get; set; } = new();

	public short? SelectedLocationId { get; set; } = null;

	public SfGrid<PosPaymentSetupView> Grid { get; set; }

	#endregion

	#region Component
	protected override async Task OnInitializedAsync()
	{
		// Failures are swallowed, so the page keeps its empty defaults for the dictionary or the
		// payment types.
		try
		{

			// The payment-type request starts before the dictionary is awaited, so both requests
			// run at the same time.
			var PT = PosPaymentSetupService.GetPaymentTypes();
			langDictoinary = await DictionaryService.GetDictionary(screenid);
			paymentTypes = await PT;
		}
		catch (Exception)
		{
		}
	}
	#endregion

	#region Events
	/// <summary>
	/// Stores the location chosen in the location selector and loads its payment setups for the grid
	/// </summary>
	/// <param name="LocationsViewModel"></param>
	public async Task SelectedLocationInfo(LocationsView LocationsViewModel)
	{
		SelectedLocation = LocationsViewModel;


		PosPaymentList = (await PosPaymentSetupService.GetPaymentSetups(SelectedLocation.Id)).ToList();

		ShowPosPaymentList = true;


	}
	private async Task OnFiltering(FilteringEventArgs args)
	{
		Custom = args.Text;
		// Stops the combo box's built-in filtering so the custom query below is used instead.
		args.PreventDefaultAction = true;
		Syncfusion.Blazor.Data.Query query = new Syncfusion.Blazor.Data.Query().Where(new Syncfusion.Blazor.Data.WhereFilter() { Field = "PaymentTypeName", Operator = "contains", value = args.Text, IgnoreCase = true });
		// Right-to-left languages search ForeignName instead of PaymentTypeName.
		if (lang.IsRTL == true)
		{
			query = new Syncfusion.Blazor.Data.Query().Where(new Syncfusion.Blazor.Data.WhereFilter() { Field = "ForeignName", Operator = "contains", value = args.Text, IgnoreCase = true });
		}
		// Empty text swaps in a query with no filter, so every payment type is listed again.
		query = !string.IsNullOrEmpty(args.Text) ? query : new Syncfusion.Blazor.Data.Query();
		await ComboObj.FilterAsync(paymentTypes, query);
	}

	public async Task OnActionCompleteHandler(ActionEventArgs<PosPaymentSetupView> args)
	{

		if (args.Action != null)
		{
			// ToLower makes the action name match regardless of case.
			if (args.Action.ToLower() == "delete")
			{

				await PosPaymentSetupService.DeletePayment(args.RowData);
				toastService.ShowSuccess(langDictoinary.GetValueOrDefault("Payment settings was deleted successfully"));
			}

		}
	}

	public async Task HandleCommands(CommandClickEventArgs<PosPaymentSetupView> args)
	{
		try
		{

			if (args.CommandColumn.Type == CommandButtonType.Save)
			{
				// Every saved row is stamped with the selected location's Id.
				args.RowData.LocationId = SelectedLocation.Id;

				// An Id of 0 marks a row that has not been stored yet.
				if (args.RowData.Id == 0)
				{
					await PosPaymentSetupService.AddPayment(args.RowData);
				}
				else
				{
					await PosPaymentSetupService.UpdatePayment(args.RowData);
				}

				// Reloads from the service so the grid shows the stored rows, including newly
				// added ones.
				PosPaymentList = (await PosPaymentSetupService.GetPaymentSetups(SelectedLocation.Id)).ToList();

				await Grid.Refresh();
				toastService.ShowSuccess(langDictoinary.GetValueOrDefault("Payment settings was saved successfully"));
			}

		}
		catch (Exception)
		{
			// Cancels the grid's save when a service call fails, and no success toast is shown.
			args.Cancel = true;


		}
	}

	#endregion
}
