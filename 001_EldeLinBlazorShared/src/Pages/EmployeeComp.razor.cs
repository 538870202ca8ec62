/*
 * Shows the active company's employees in a grid, filtered on the client by SearchString. Add,
 * edit and delete are offered as the Perms parameter from the caller allows. Adding or editing
 * builds a copy of the row in SelectedEmployee and sets ShowDialog. When the dialog later reports
 * itself hidden through DialogVisibleChanged, the list is fetched again. Deletes run in the grid's
 * ActionBegin: they call EmployeeService and reload, and they are cancelled in the grid when the
 * call fails. The company id is read from SharedAuthService on every load, so each load uses
 * whichever company is active at that moment.
 */
using Blazored.Toast.Services;
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.AccountingServices.Contracts;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Shared;
using EldeLin.Blazor.Shared.ViewModels;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;

namespace EldeLin.Blazor.Shared.Pages
{
    /// <summary>
    /// The employee list that the HR (CallerId 1) and accounting (2) pages share: search, add and
    /// edit through AddEmployeeDialog, delete from the grid, as the user's permissions allow.
    /// </summary>
    public partial class EmployeeComp : ComponentBase
    {
        [CascadingParameter] public Error Error { get; set; } = new();
        [Parameter] public int CallerId { get; set; } = 1;
        /// <summary>
        /// Unlike the customer list, this component does not fetch its own permissions. An empty
        /// dictionary hides Add and stops double-click editing.
        /// </summary>
        [Parameter] public Dictionary<string, string> Perms { get; set; } = new();

        [Inject] public IEmployeeService EmployeeService { get; set; }
        [Inject] public IDictionaryService DictionaryService { get; set; }
        [Inject] public SharedAuthService SharedAuthService { get; set; }
        [Inject] public IToastService ToastService { get; set; }
        [Inject] public LanguageHelper _languageHelper { get; set; }

        public SfGrid<EmployeeViewModel> EmployeesGrid { get; set; }
        public List<EmployeeViewModel> Employees { get; set; } = new();
        public EmployeeViewModel SelectedEmployee { get; set; } = new();
        public Dictionary<string, string> EDictionary { get; set; } = new();
        public List<object> Toolbar { get; set; } = new();
        public bool Render { get; set; }
        public bool ShowDialog { get; set; }
        public string SearchString { get; set; } = string.Empty;
        /// <summary>
        /// With no active company the id falls back to 0, and that value is sent to GetEmployees
        /// and stamped on new employees.
        /// </summary>
        public byte CompanyId => SharedAuthService.ActiveCompany?.Id ?? 0;

        protected override async Task OnInitializedAsync()
        {
            try
            {
                EDictionary = await DictionaryService.GetDictionary(55);
                // Perms is read only here, so a later change to the parameter neither adds nor
                // removes the Add button.
                if (Perms.ContainsKey("ADD"))
                {
                    Toolbar.Add(new ItemModel { Id = "Add", Text = EDictionary.GetValueOrDefault("Add"), PrefixIcon = "e-add" });
                }
                await LoadEmployees();
                // Render stays false if the dictionary or the employee list fails to load.
                Render = true;
            }
            catch (Exception e)
            {
                await Error.ProcessError(e, _languageHelper.IsRTL);
            }
        }

        public async Task LoadEmployees()
        {
            // Only partners of the employee type are requested, for the company active at the time
            // of this call.
            var all = await EmployeeService.GetEmployees(CompanyId, (byte)PartnerTypes.Employee);
            // A blank or whitespace-only search keeps every employee, and any other value keeps
            // those matching in name, code, email or phone.
            Employees = string.IsNullOrWhiteSpace(SearchString)
                ? all.ToList()
                : all.Where(e => Contains(e.EmployeeName) || Contains(e.EmployeeCode) || Contains(e.Email) || Contains(e.Phone)).ToList();

            // Null fields never match. The comparison ignores case, so the search "smi" matches an
            // email containing "SMI".
            bool Contains(string text) => text?.Contains(SearchString, StringComparison.OrdinalIgnoreCase) == true;
        }

        public async Task OnSearch(InputEventArgs args)
        {
            SearchString = args.Value;
            await LoadEmployees();
        }

        public void ToolbarClickHandler(ClickEventArgs args)
        {
            if (args.Item.Id == "Add")
            {
                // A new employee starts with Id 0 and already carries the company and partner
                // type.
                Open(new EmployeeViewModel { Id = 0, CompanyId = CompanyId, PartnerTypeId = (byte)PartnerTypes.Employee });
            }
        }

        public void OnRecordDoubleClick(RecordDoubleClickEventArgs<EmployeeViewModel> args)
        {
            // A double-click opens the dialog only with EDIT. The command column path below does
            // not consult Perms.
            if (Perms.ContainsKey("EDIT"))
            {
                Open(args.RowData);
            }
        }

        public void CommandClickedHandler(CommandClickEventArgs<EmployeeViewModel> args)
        {
            if (args.CommandColumn.Title == "Edit")
            {
                Open(args.RowData);
            }
        }

        /// <summary>
        /// The dialog edits a copy, so a cancelled edit leaves the row as it was.
        /// </summary>
        private void Open(EmployeeViewModel employee)
        {
            // Each property is copied by hand, so a property added to EmployeeViewModel is not
            // carried into the copy until it is listed here.
            SelectedEmployee = new EmployeeViewModel
            {
                Id = employee.Id,
                EmployeeName = employee.EmployeeName,
                EmployeeCode = employee.EmployeeCode,
                Email = employee.Email,
                Phone = employee.Phone,
                Mobile = employee.Mobile,
                Address = employee.Address,
                CountryId = employee.CountryId,
                DepartmentId = employee.DepartmentId,
                CurrencyId = employee.CurrencyId,
                CreditLimit = employee.CreditLimit,
                IsActive = employee.IsActive,
                IsIndividual = employee.IsIndividual,
                CompanyId = employee.CompanyId,
                PartnerTypeId = employee.PartnerTypeId,
                PayablesAccountId = employee.PayablesAccountId,
                ReceivablesAccountId = employee.ReceivablesAccountId
            };
            ShowDialog = true;
        }

        /// <summary>
        /// The dialog stores the employee itself; once it closes the list is read again.
        /// </summary>
        public async Task DialogVisibleChanged(bool visible)
        {
            // ShowDialog follows the dialog's own visibility, which keeps the two-way binding in
            // step. The reload runs only on closing.
            ShowDialog = visible;
            if (!visible)
            {
                await LoadEmployees();
            }
        }

        public async Task ActionBeginHandler(ActionEventArgs<EmployeeViewModel> args)
        {
            try
            {
                if (args.RequestType == Syncfusion.Blazor.Grids.Action.Delete)
                {
                    // A null Id is sent to the service as 0.
                    await EmployeeService.DeleteEmployee(args.Data.Id ?? 0);
                    ToastService.ShowSuccess(EDictionary.GetValueOrDefault("Employee deleted successfully"));
                    await LoadEmployees();
                }
            }
            catch (Exception e)
            {
                // Cancelling the grid action keeps the row visible when the delete or the reload
                // fails.
                args.Cancel = true;
                await Error.ProcessError(e, _languageHelper.IsRTL);
            }
        }
    }
}
