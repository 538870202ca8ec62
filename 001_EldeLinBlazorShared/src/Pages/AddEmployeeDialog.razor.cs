/*
 * Runs a dialog for adding or editing an employee. OnInitializedAsync loads the lookup lists, plus
 * the account lists when CallerId is 2. It also loads dictionary 55, which EDictionary uses to
 * translate every toast and header text by its English key. ActionBeginHandler sends a save to
 * AddEmployee or UpdateEmployee, depending on Employee.Id. After a successful add, AddEmployee
 * hides the dialog through Visible, which tells the parent through VisibleChanged. The email
 * field's focus handlers open or close MyToolTip when the typed address already exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using EldeLin.Application.Shared.Extensions;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.AccountingPages;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Services.AccountingServices.Contracts;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Shared;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.ResponseDtos;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Blazored.Toast.Services;

namespace EldeLin.Blazor.Shared.Pages
{
    [Authorize]
    [Route("/testempmodal")]
    [Layout(typeof(AccountsLayout))]

    public partial class AddEmployeeDialog : ComponentBase
    {
        #region Variables
        /// <summary>
        /// Set only as a side effect of GetHeaderText, so it stays empty until the header text has
        /// been computed.
        /// </summary>
        public string SaveButtonText { get; set; } = string.Empty;
        /// <summary>
        /// Backing value for Visible; it starts true, so the dialog is shown unless the parent
        /// passes false.
        /// </summary>
        private bool _visible { get; set; } = true;
        [CascadingParameter] public Error Error { get; set; } = new();
        [Parameter] public Dictionary<string, string> Perms { get; set; } = new();
        public List<string> ToolbarAdd { get; set; } = new List<string>() { "ColumnChooser" };

        /// <summary>
        /// The setter returns early when the value is unchanged, so VisibleChanged fires only on a
        /// real change. When the parent binds back the same value, the event is not raised again.
        /// </summary>
        [Parameter] public bool Visible
        {
            get
            {
                return _visible;
            }
            set
            {
                if (_visible == value)
                {
                    return;
                }

                _visible = value;
                VisibleChanged.InvokeAsync(value);
            }
        }
        [Parameter] public EventCallback<bool> VisibleChanged { get; set; }
        /// <summary>
        /// When true, AddEmployee does not call EmployeeService; the save is left to the parent's
        /// OnEmployeeAdded handler.
        /// </summary>
        [Parameter] public bool CustomAddMethod { get; set; } = false;
        /// <summary>
        /// Chooses the extra data to load (2 loads receivable and payable accounts) and the
        /// custCallerId/custId pair set in OnInitializedAsync.
        /// </summary>
        [Parameter] public int CallerId { get; set; } = 1;
        [Parameter] public EventCallback OnEmployeeAdded { get; set; }
        [Parameter] public EmployeeViewModel Employee { get; set; } = new();
        [Parameter] public byte CompanyId { get; set; }
        [Parameter] public bool DisableName { get; set; }
        [Parameter] public bool DisableEmail { get; set; }
        /// <summary>
        /// Set to true only after EDictionary has loaded.
        /// </summary>
        public bool dic { get; set; }
        public IEnumerable<Currencies> currencies { get; set; }
        public IEnumerable<CountryView> countryViews { get; set; }
        public IEnumerable<ReceivablePayableDto> receivable { get; set; }
        public IEnumerable<ReceivablePayableDto> payable { get; set; }
        public IEnumerable<Department> departments { get; set; }
        public Dictionary<string, string> EDictionary { get; set; } = new();
        [Inject] public IDictionaryService DictionarySrv { get; set; }
        [Inject] public IEmployeeService EmployeeService { get; set; }
        [Inject] public ICurrencyService CurrencyService { get; set; }
        [Inject] public IChartOfAccountsService ChartOfAccountsService { get; set; }
        [Inject] public ICountryService CountryService { get; set; }
        [Inject] public IDepartmentService departmentService { get; set; }
        [Inject] public LanguageHelper _languageHelper { get; set; }
        [Inject] public IToastService ToastService { get; set; }
        [Inject] public CompanyAccountDto companyAccounts { get; set; }
        [Inject] public SharedAuthService SharedAuthService { get; set; }
        public bool CurrentLangISDefault { get; set; }
        public string NameOfAccount { get; set; } = string.Empty;

        public IEnumerable<PartnerDepartmentDto> partnerDepartmentDtos { get; set; }
        #endregion

        #region Methodes
        protected override async Task OnInitializedAsync()
        {
            try
            {

                // Materialized with ToList so the list is read only once.
                partnerDepartmentDtos = (await EmployeeService.GetEmployeeDepartmentList()).ToList();

                currencies = await CurrencyService.GetCurrencies();

                // For any other CallerId, receivable and payable are never assigned and stay null.
                if (CallerId == 2)
                {
                    receivable = await ChartOfAccountsService.GetAccountsByType(3);

                    payable = await ChartOfAccountsService.GetAccountsByType(9);
                }
                countryViews = await CountryService.GetCountries();

                departments = await departmentService.GetDepartments();

                // GetValueOrDefault returns null for a key missing from this dictionary, so
                // untranslated messages show as empty toasts or headers.
                EDictionary = await DictionarySrv.GetDictionary(55);
                dic = true;

                // Only the company's code is lowercased before it is compared with LangCode.
                CurrentLangISDefault = SharedAuthService.ActiveCompany.LanguageCode.ToLower() == _languageHelper.LangCode;

                // For example, CallerId 1 gives custCallerId 4 and custId 181, while CallerId 2
                // gives 1 and 170.
                if (CallerId == 1)
                {
                    custCallerId = 4;


                    custId = 181;
                }
                else
                {
                    custCallerId = 1;


                    custId = 170;
                }


            }
            catch (Exception e)
            {
                // A failure stops the later loads; for example, if GetCurrencies throws, the
                // countries and the dictionary are not fetched and dic stays false.
                await Error.ProcessError(e, _languageHelper.IsRTL);
            }
        }
        public async Task Cancel()
        {

        }
        /// <summary>
        /// Validation failures are thrown as ApplicationException and caught below, where the
        /// message is used as a dictionary key for the toast. HttpRequestException shows an error
        /// toast and the dialog stays open.
        /// </summary>
        public async Task AddEmployee()
        {
            try
            {
                // The checks run in order and the first failure throws, so only one message is
                // shown. With neither currency nor department set, only "Currency is required" is
                // reported.
                if (Employee.CurrencyId == 0)
                    throw new ApplicationException("Currency is required");

                if (Employee.DepartmentId == null || Employee.DepartmentId == 0)
                    throw new ApplicationException("Department is required");
                #region required Email
                if (Employee.Email.IsNullOrEmpty())
                    throw new ApplicationException("Email is required");
                if (!Employee.Email.ValidEmailAddress())
                    throw new ApplicationException("Please enter a valid email");
                #endregion
                // Either branch counts as success, so the dialog closes unless the awaited call
                // throws.
                if (CustomAddMethod)
                {
                    await OnEmployeeAdded.InvokeAsync();
                }
                else
                {
                    await EmployeeService.AddEmployee(Employee);
                }
                // Reached only after the save succeeds. Setting Visible raises VisibleChanged so
                // the parent can update its bound value.
                Visible = false;
                ToastService.ShowSuccess(EDictionary.GetValueOrDefault("employee was added successfully!"));


            }
            catch (HttpRequestException e)
            {
                ToastService.ShowError(e.Message);
            }
            catch (Exception e)
            {
                // The validation messages thrown above are caught here, in this method, and shown
                // as info toasts by using the message as the dictionary key.
                ToastService.ShowInfo(EDictionary.GetValueOrDefault(e.Message));
            }
        }
        public async Task UpdateEmployee()
        {
            // Has no try block, so any exception goes up to ActionBeginHandler and is shown there
            // as a toast.
            await EmployeeService.UpdateEmolpyee(Employee);
        }
        /// <summary>
        /// Returns the header and also sets SaveButtonText. Id 0 gives the translated "Add New
        /// Employee" with an "Add" button; any other Id gives "&lt;EmployeeName&gt; : Edit Details"
        /// in translated words with an "Update" button.
        /// </summary>
        public string GetHeaderText(EmployeeViewModel EmployeeViewModel)
        {
            if (EmployeeViewModel.Id == 0)
            {
                SaveButtonText = EDictionary.GetValueOrDefault("Add");
                return EDictionary.GetValueOrDefault("Add New Employee");
            }
            else
            {
                SaveButtonText = EDictionary.GetValueOrDefault("Update");
                return $"{EmployeeViewModel.EmployeeName} : {EDictionary.GetValueOrDefault("Edit")} {EDictionary.GetValueOrDefault("Details")}";
            }
        }
        /// <summary>
        /// Routes on Employee.Id: 0 adds, anything else updates. Exceptions other than
        /// ApplicationException are shown as an error toast here.
        /// </summary>
        public async Task ActionBeginHandler()
        {
            try
            {
                if (Employee.Id == 0)
                {
                    await AddEmployee();
                }
                else
                {
                    await UpdateEmployee();
                }
            }
            catch (ApplicationException exMSG)
            {
                ToastService.ShowWarning(EDictionary.GetValueOrDefault(exMSG.Message));
            }
            catch (Exception e)
            {
                ToastService.ShowError(e.Message);
            }
        }
        public string ExistingEmail { get; set; } = string.Empty;
        /// <summary>
        /// The tooltip opens only if the address exists, is not empty and differs from
        /// ExistingEmail. Editing an employee without changing the address therefore does not flag
        /// the employee's own email. EmailExists is called first, for every value.
        /// </summary>
        public async void OnfocusOut(FocusOutEventArgs args)
        {
            if (await EmployeeService.EmailExists(args.Value) && args.Value != null && args.Value != "" && args.Value != ExistingEmail)
            {
                await MyToolTip.OpenAsync();
            }
            // A null value closes the tooltip in case it was left open.
            if (args.Value == null)
            {
                await MyToolTip.CloseAsync();
            }
        }
        /// <summary>
        /// Closes the duplicate-email tooltip every time it is raised, so the warning goes away
        /// once the user edits the field.
        /// </summary>
        public async void OnFoucus(Microsoft.AspNetCore.Components.ChangeEventArgs args)
        {
            await MyToolTip.CloseAsync();
        }
        /// <summary>
        /// The tooltip that OnfocusOut and OnFoucus open and close.
        /// </summary>
        public SfTooltip MyToolTip { get; set; } = new SfTooltip();
        public int id { get; set; }
        /// <summary>
        /// custCallerId and custId are assigned only in OnInitializedAsync and depend on CallerId.
        /// </summary>
        public int custCallerId { get; set; }
        public int custId { get; set; }
        #endregion

    }
}
