/*
 * Loads its lookup lists once on initialization, then waits for the caller to use Open, which sets
 * the customer, decides whether it can be edited and shows the dialog. Save validates the form,
 * adds or updates the customer through CustomerService, raises the matching callback, then resets
 * the form and hides the dialog. Validation failures appear as translated warning toasts, and any
 * other failure goes to the cascaded Error handler. Visible supports two-way binding through
 * VisibleChanged, and the caller can also show the dialog just by setting that flag.
 */
using Blazored.Toast.Services;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.AccountingServices.Contracts;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Shared;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using Microsoft.AspNetCore.Components;

namespace EldeLin.Blazor.Shared.Pages
{
    /// <summary>
    /// Dialog that adds a customer or shows (and, when allowed, edits) an existing one. It reports
    /// a new customer through CustomerCreated and an update through CustomerUpdated, whose value
    /// tells whether the customer's currency changed.
    /// </summary>
    public partial class AddCustomerDialog : ComponentBase
    {
        /// <summary>
        /// A backing field lets the setter skip values that have not changed.
        /// </summary>
        private bool _visible;

        [CascadingParameter] public Error Error { get; set; } = new();

        [Parameter]
        public bool Visible
        {
            get => _visible;
            set
            {
                // Returning on an unchanged value stops a parent that passes the same value back
                // from raising VisibleChanged again.
                if (_visible == value)
                {
                    return;
                }
                _visible = value;
                // The callback is started but not awaited.
                VisibleChanged.InvokeAsync(value);
            }
        }
        [Parameter] public EventCallback<bool> VisibleChanged { get; set; }
        [Parameter] public int CallerId { get; set; } = 1;
        [Parameter] public EventCallback<CustomerDto> CustomerCreated { get; set; }
        [Parameter] public EventCallback<bool> CustomerUpdated { get; set; }

        [Inject] public ICustomerService CustomerService { get; set; }
        [Inject] public ICurrencyService CurrencyService { get; set; }
        [Inject] public ICountryService CountryService { get; set; }
        [Inject] public IChartOfAccountsService ChartOfAccountsService { get; set; }
        [Inject] public IPaymentTemplateService PaymentTemplateService { get; set; }
        [Inject] public PartnerGroupView PartnerGroupService { get; set; }
        [Inject] public IDictionaryService DictionaryService { get; set; }
        [Inject] public IToastService ToastService { get; set; }
        [Inject] public LanguageHelper _languageHelper { get; set; }

        /// <summary>
        /// Open fills this from the result of Clone() on the loaded customer, and Save sends it.
        /// </summary>
        public CustomerDto Customer { get; set; } = new();
        public bool AllowEdit { get; set; } = true;
        public Dictionary<string, string> CDictionary { get; set; } = new();
        public IEnumerable<Currencies> currencies { get; set; } = new List<Currencies>();
        public IEnumerable<CountryView> countries { get; set; } = new List<CountryView>();
        public IEnumerable<ReceivablePayableDto> receivables { get; set; } = new List<ReceivablePayableDto>();
        public IEnumerable<PaymentTemplateView> templates { get; set; } = new List<PaymentTemplateView>();
        public IEnumerable<PartnerGroupView> groups { get; set; } = new List<PartnerGroupView>();

        /// <summary>
        /// The currency the opened customer had, to tell the caller whether an update changed it.
        /// </summary>
        private byte loadedCurrencyId;

        protected override async Task OnInitializedAsync()
        {
            try
            {
                // The dictionary supplies the header text and the toast and warning messages
                // through GetValueOrDefault lookups.
                CDictionary = await DictionaryService.GetDictionary(19);
                currencies = await CurrencyService.GetCurrencies();
                countries = await CountryService.GetCountries();
                receivables = await ChartOfAccountsService.GetAccountsByType(3);
                templates = await PaymentTemplateService.GetAllPaymentTemplate(false);
                // Only groups of the customer partner type are offered.
                groups = await PartnerGroupService.Get((byte)PartnerTypes.Customer);
            }
            catch (Exception e)
            {
                // The first failing call skips the rest, so lists already loaded keep their values
                // and the later ones stay empty.
                await Error.ProcessError(e, _languageHelper.IsRTL);
            }
        }

        /// <summary>
        /// Opens the dialog on the customer with this Id, read-only unless AllowEdit; with IsNew
        /// it opens an empty form to add a customer instead.
        /// </summary>
        public async Task Open(int Id, bool AllowEdit, bool IsNew)
        {
            try
            {
                // A new customer is always editable, whatever AllowEdit is passed.
                this.AllowEdit = AllowEdit || IsNew;
                // Id 0 is treated like IsNew. For example, Open(5, false, false) loads customer 5
                // read-only, and the header reads its name followed by the translated "Details".
                Customer = IsNew || Id == 0 ? new CustomerDto() : (await CustomerService.GetCustomer(Id)).Clone();
                // Taken before any edit, so Save can tell whether the currency was changed.
                loadedCurrencyId = Customer.CurrencyId;
                // The setter raises VisibleChanged, so the parent's bound flag follows.
                Visible = true;
                // Open is called on the component from outside its own event handlers, so a render
                // is requested explicitly.
                StateHasChanged();
            }
            catch (Exception e)
            {
                await Error.ProcessError(e, _languageHelper.IsRTL);
            }
        }

        protected override void OnParametersSet()
        {
            // Shown by its caller's flag without Open: an empty form to add a customer.
            if (Visible && Customer.Id == 0)
            {
                // This only turns editing on; it never turns it off.
                AllowEdit = true;
            }
        }

        public string GetHeaderText()
        {
            if (Customer.Id == 0)
            {
                // GetValueOrDefault returns null when the key is missing from the dictionary.
                return CDictionary.GetValueOrDefault("Add New Customer");
            }
            return $"{Customer.CustomerName} : {CDictionary.GetValueOrDefault(AllowEdit ? "Edit" : "Details")}";
        }

        public async Task Save()
        {
            try
            {
                // Validation throws ApplicationException so that the first catch below shows its
                // message as a warning instead of passing it to Error.
                if (string.IsNullOrWhiteSpace(Customer.CustomerName))
                    throw new ApplicationException("Customer name is required");
                if (Customer.CurrencyId == 0)
                    throw new ApplicationException("Currency is required");
                // The currency name is filled in from the loaded list before sending, and it is
                // null if the id is not in that list.
                Customer.CurrencyName = currencies.FirstOrDefault(c => c.Id == Customer.CurrencyId)?.CurrencyName;

                if (Customer.Id == 0)
                {
                    var added = await CustomerService.AddCustomer(Customer);
                    // Only the new Id is taken from the result; CustomerCreated receives the
                    // form's own object.
                    Customer.Id = added.Id;
                    await CustomerCreated.InvokeAsync(Customer);
                    ToastService.ShowSuccess(CDictionary.GetValueOrDefault("Customer added successfully"));
                }
                else
                {
                    // The returned customer replaces the form. Its currency is then compared with
                    // the one loaded: opened with 1 and saved with 2 gives true.
                    Customer = await CustomerService.UpdateCustomer(Customer);
                    await CustomerUpdated.InvokeAsync(Customer.CurrencyId != loadedCurrencyId);
                    ToastService.ShowSuccess(CDictionary.GetValueOrDefault("Customer updated successfully"));
                }
                // Resetting means that the next time the caller's flag shows the dialog, it opens
                // an empty, editable form.
                Customer = new CustomerDto();
                Visible = false;
            }
            catch (ApplicationException e)
            {
                // The exception message is used as the dictionary key, so a message with no entry
                // shows a null warning.
                ToastService.ShowWarning(CDictionary.GetValueOrDefault(e.Message));
            }
            catch (Exception e)
            {
                // Any other failure leaves the dialog open with the entered data still in it.
                await Error.ProcessError(e, _languageHelper.IsRTL);
            }
        }
    }
}
