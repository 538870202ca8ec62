/*
 * Loads the company's employees for the given caller id, together with lookup data (a dictionary,
 * currencies, receivable and payable accounts, countries and application users), and shows the
 * employees in a Syncfusion grid. The grid's built-in delete is cancelled: the row is stored and a
 * confirmation modal is shown. On confirmation the record is saved through an update call and the
 * list is fetched again. New entries are added through a separate dialog, after which the list is
 * reloaded. Any exception goes to the cascading Error component along with the language direction.
 */
using Blazored.Toast.Services;
using Microsoft.AspNetCore.Components;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Components.Modals;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.AccountingServices.Contracts;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Shared;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using Syncfusion.Blazor.Grids;
using System.Text.Json;

namespace EldeLin.Blazor.Shared.Inventory_Pages
{
	public partial class Representitives : ComponentBase
    {
		public string SaveButtonText { get; set; } = string.Empty;

        public SfGrid<EmployeeViewModel> EmployeeGrid { get; set; } = new SfGrid<EmployeeViewModel>();

        public IEnumerable<EmployeeViewModel>? EmployeeViewModels { get; set; }

		/// <summary>
		/// Cast to byte in every employee fetch, so values outside 0–255 are truncated; for
		/// example, 260 becomes 4.
		/// </summary>
		[Parameter] public int CallerId { get; set; } = 4;

        [CascadingParameter] public Error Error { get; set; } = new Error();

		/// <summary>
		/// Used for the initial load and after adding. Confirmdelete instead reloads with the
		/// deleted row's own CompanyId.
		/// </summary>
		public byte companyId { get; set; } = 1;

        #region ServicesInjections
        [Inject] public IEmployeeService EmployeeService { get; set; } = null!;
        public IEnumerable<Currencies>? currencies { get; set; }
        [Inject] public ICurrencyService CurrencyService { get; set; } = null!;
        [Inject] public IChartOfAccountsService ChartOfAccountsService { get; set; } = null!;
        public IEnumerable<CountryView>? countryViews { get; set; }
        [Inject] public ICountryService CountryService { get; set; } = null!;
        [Inject] public IDictionaryService DictionaryService { get; set; } = null!;
        [Inject] public LanguageHelper _languageHelper { get; set; } = null!;
        [Inject] public IToastService ToastService { get; set; } = null!;
        #endregion

        #region Variables

        public bool Render { get; set; }
        public Dictionary<string, string>? OPDictionary { get; set; }
        public IEnumerable<ReceivablePayableDto>? receivable { get; set; }
        public IEnumerable<ReceivablePayableDto>? payable { get; set; }


        public IEnumerable<EmployeeDepartmentView>? employeeDepartmentViews { get; set; }

        public int id { get; set; }
		public DeleteConfirmModal DeleteConfirmation { get; set; } = null!;
		/// <summary>
		/// Set by ActionBeginHandler before the modal opens, and read by Confirmdelete when the
		/// user answers.
		/// </summary>
		public EmployeeViewModel DataToDelete { get; set; } = null!;
        #endregion

        #region Life Cycle Methods

        protected override async Task OnInitializedAsync()
        {
            try
            {
                EmployeeViewModels = (await EmployeeService.GetEmployees(companyId, (byte)CallerId)).ToList();
                OPDictionary = await DictionaryService.GetDictionary(20);
                currencies = await CurrencyService.GetCurrencies();
                receivable = await ChartOfAccountsService.GetAccountsByType(3);
                payable = await ChartOfAccountsService.GetAccountsByType(9);
                countryViews = await CountryService.GetCountries();
                employeeDepartmentViews = (await EmployeeService.GetApplicationUsers()).ToList();
                // Set only after every load succeeds; if any call throws, it stays false.
                Render = true;
            }
            catch (Exception ex)
            {
                await Error.ProcessError(ex, _languageHelper.IsRTL);
            }
        }

        #endregion

        #region Methods

        public async Task Confirmdelete(bool deletConfirmed)
		{
			try
			{
				// A false answer does nothing; the modal is not closed from here.
				if (deletConfirmed)
				{
					// The record is not removed: its partner type id is set to 3 and the record is
					// saved through the update service.
					DataToDelete.PartnerTypeId = 3;
					await EmployeeService.UpdateEmolpyee(DataToDelete);
					DeleteConfirmation.close();
					EmployeeViewModels = (await EmployeeService.GetEmployees(DataToDelete.CompanyId, (byte)CallerId)).ToList();
					await EmployeeGrid.Refresh();
					// Looks up the message by its English text as the key; a missing key throws,
					// and the catch below handles it.
					ToastService.ShowSuccess(OPDictionary!["Representative was deleted successfully."]);
				}
			}
			catch (Exception ex)
			{
				await Error.ProcessError(ex, _languageHelper.IsRTL);
			}
		}

        public async Task ReloadList(IEnumerable<EmployeeViewModel> employeeViewModels)
        {
            // Replaces the list with the one supplied without contacting the service.
            EmployeeViewModels = employeeViewModels;
            await EmployeeGrid.Refresh();
        }

        public async Task Cancel()
		{
			await EmployeeGrid.CloseEditAsync();
		}

		public async Task Save()
		{
			await EmployeeGrid.EndEditAsync();
		}

		public AddNewRepresentitve AddRepresentitve { get; set; } = null!;
		public async Task AddNewRep()
		{
			try
			{
                // Turns grid rendering back on before the dialog opens, so the later Refresh can
                // redraw the rows.
                EmployeeGrid.PreventRender(false);
				await AddRepresentitve.OpenDialog();
				EmployeeViewModels = (await EmployeeService.GetEmployees(companyId, (byte)CallerId)).ToList();
                await EmployeeGrid.Refresh();

            }
            catch (Exception ex)
            {
                await Error.ProcessError(ex, _languageHelper.IsRTL);
            }
        }
        public string GetHeaderText(EmployeeViewModel EmployeeViewModel)
		{
			// An Id of 0 marks a row not yet saved. The same check also sets the save button text.
			if (EmployeeViewModel.Id == 0)
			{
				SaveButtonText = "Add";
				return "Add New Employee";
			}
			else
			{
				SaveButtonText = "Update";
				return $"Edit {EmployeeViewModel.EmployeeName} Details";
			}
		}
		/// <summary>
		/// Searching with an empty string clears any filter, so all loaded rows show when the grid
		/// is created.
		/// </summary>
		public async void GridCreated() => await EmployeeGrid.SearchAsync(string.Empty);
		public async void ActionBeginHandler(ActionEventArgs<EmployeeViewModel> Args)
		{
			try
			{
				// Only delete requests are intercepted; every other grid action goes ahead as
				// normal.
				if (Args.RequestType.Equals(Syncfusion.Blazor.Grids.Action.Delete))
				{
					Args.Cancel = true;
					DataToDelete = Args.Data;
					DeleteConfirmation.Show();
				}
			}
			catch (Exception ex)
			{
				await Error.ProcessError(ex, _languageHelper.IsRTL);
			}
		}
		/// <summary>
		/// Runs a grid search on each input value, narrowing the displayed rows as the user types.
		/// </summary>
		public async void OnInput(string args) => await EmployeeGrid.SearchAsync(args);
		#endregion
	}
}
