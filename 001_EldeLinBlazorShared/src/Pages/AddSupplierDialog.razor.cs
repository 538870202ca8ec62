/*
 * Loads the lookup lists the supplier form needs once, at initialization. A caller then opens the
 * dialog on a new or existing supplier, and Save validates it, stores it through SupplierService
 * and reports the stored record through OnSave. Open always replaces Supplier and NewCurrencies,
 * so nothing from an earlier session carries over. Save adds or updates depending on Supplier.Id.
 * For a new supplier it then stores each entry of NewCurrencies against the returned id, and
 * finally clears the form and hides the dialog. Validation failures become warning toasts, and
 * every other failure goes to the cascading Error handler.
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
    /// Dialog that adds a supplier or shows (and, when allowed, edits) an existing one. Both a new
    /// and an updated supplier are reported through OnSave.
    /// </summary>
    public partial class AddSupplierDialog : ComponentBase
    {
        private bool _visible;

        [CascadingParameter] public Error Error { get; set; } = new();

        [Parameter]
        public bool Visible
        {
            get => _visible;
            set
            {
                // The early return makes VisibleChanged fire only on a real change, so a parent
                // that sends the same value back through its binding raises no callback.
                if (_visible == value)
                {
                    return;
                }
                _visible = value;
                // A property setter cannot await, so the callback is started without being
                // awaited. The field already holds the new value when the parent hears of it.
                VisibleChanged.InvokeAsync(value);
            }
        }
        [Parameter] public EventCallback<bool> VisibleChanged { get; set; }
        [Parameter] public int CallerId { get; set; } = 1;
        [Parameter] public EventCallback<SupplierDto> OnSave { get; set; }

        [Inject] public ISupplierService SupplierService { get; set; }
        [Inject] public ICurrencyService CurrencyService { get; set; }
        [Inject] public ICountryService CountryService { get; set; }
        [Inject] public IChartOfAccountsService ChartOfAccountsService { get; set; }
        [Inject] public IPaymentTemplateService PaymentTemplateService { get; set; }
        [Inject] public PartnerGroupView PartnerGroupService { get; set; }
        [Inject] public IDictionaryService DictionaryService { get; set; }
        [Inject] public IToastService ToastService { get; set; }
        [Inject] public LanguageHelper _languageHelper { get; set; }

        public SupplierDto Supplier { get; set; } = new();
        public bool AllowEdit { get; set; } = true;
        public Dictionary<string, string> CDictionary { get; set; } = new();
        public IEnumerable<Currencies> currencies { get; set; } = new List<Currencies>();
        public IEnumerable<CountryView> countries { get; set; } = new List<CountryView>();
        public IEnumerable<ReceivablePayableDto> payables { get; set; } = new List<ReceivablePayableDto>();
        public IEnumerable<PaymentTemplateView> templates { get; set; } = new List<PaymentTemplateView>();
        public IEnumerable<PartnerGroupView> groups { get; set; } = new List<PartnerGroupView>();
        /// <summary>
        /// The additional currencies chosen for a supplier not saved yet; they are stored once the
        /// supplier has its id.
        /// </summary>
        public List<PartnerCurrencyDto> NewCurrencies { get; set; } = new();

        protected override async Task OnInitializedAsync()
        {
            try
            {
                // The lookups run one after another. If one throws, the ones after it keep their
                // empty defaults and the form still renders with those empty lists.
                CDictionary = await DictionaryService.GetDictionary(12);
                currencies = await CurrencyService.GetCurrencies();
                countries = await CountryService.GetCountries();
                payables = await ChartOfAccountsService.GetAccountsByType(9);
                templates = await PaymentTemplateService.GetAllPaymentTemplate(true);
                groups = await PartnerGroupService.Get((byte)PartnerTypes.Supplier);
            }
            catch (Exception e)
            {
                await Error.ProcessError(e, _languageHelper.IsRTL);
            }
        }

        /// <summary>
        /// Opens the dialog on the supplier with this Id (an Id of 0 opens an empty form to add
        /// one), read-only unless AllowEdit.
        /// </summary>
        public async Task Open(int Id, bool AllowEdit)
        {
            try
            {
                // The form binds to the result of Clone, not to the object the service returned.
                // NewCurrencies is reset on the next line so that currencies picked in an earlier
                // unsaved session are not attached here.
                Supplier = Id == 0 ? new SupplierDto() : (await SupplierService.GetSupplier(Id)).Clone();
                NewCurrencies = new();
                // A new supplier is always editable, so Open(0, false) still sets AllowEdit to
                // true.
                this.AllowEdit = AllowEdit || Id == 0;
                Visible = true;
                // Open is called from the parent, outside this component's own event handling, so
                // without StateHasChanged no render would follow.
                StateHasChanged();
            }
            catch (Exception e)
            {
                await Error.ProcessError(e, _languageHelper.IsRTL);
            }
        }

        protected override void OnParametersSet()
        {
            // Shown by its caller's flag without Open: an empty form to add a supplier.
            if (Visible && Supplier.Id == 0)
            {
                AllowEdit = true;
            }
        }

        public string GetHeaderText()
        {
            // Id 0 marks an unsaved supplier. For an existing one the header reads "<name> : Edit"
            // or "<name> : Details", depending on AllowEdit.
            if (Supplier.Id == 0)
            {
                return CDictionary.GetValueOrDefault("Add New Supplier");
            }
            return $"{Supplier.SupplierName} : {CDictionary.GetValueOrDefault(AllowEdit ? "Edit" : "Details")}";
        }

        public async Task Save()
        {
            try
            {
                // These exception messages double as dictionary keys, which the
                // ApplicationException catch below looks up in CDictionary for the warning toast.
                if (string.IsNullOrWhiteSpace(Supplier.SupplierName))
                    throw new ApplicationException("Supplier name is required");
                if (Supplier.CurrencyId == 0)
                    throw new ApplicationException("Currency is required");
                // The name is taken from the loaded currencies list. If the id is not in that
                // list, CurrencyName becomes null.
                Supplier.CurrencyName = currencies.FirstOrDefault(c => c.Id == Supplier.CurrencyId)?.CurrencyName;

                // The later Id == 0 checks read Supplier again, not saved, to choose the currency
                // step and the toast text.
                SupplierDto saved = Supplier.Id == 0
                    ? await SupplierService.AddSupplier(Supplier)
                    : await SupplierService.UpdateSupplier(Supplier);
                if (Supplier.Id == 0)
                {
                    // Extra currencies are stored only for a new supplier, and only once the add
                    // has returned its id. If one call throws, the general catch reports it, the
                    // remaining currencies are skipped and the dialog stays open.
                    foreach (var currency in NewCurrencies)
                    {
                        await SupplierService.AddSupplierCurrency(saved.Id, currency.CurrencyId);
                    }
                }
                // OnSave receives the object the service returned, not the form's Supplier, which
                // is replaced two lines below.
                await OnSave.InvokeAsync(saved);
                ToastService.ShowSuccess(CDictionary.GetValueOrDefault(Supplier.Id == 0 ? "Supplier added successfully" : "Supplier updated successfully"));
                // Resetting before hiding means that if the parent later shows the dialog without
                // calling Open, it shows an empty add form, which OnParametersSet then makes
                // editable.
                Supplier = new SupplierDto();
                NewCurrencies = new();
                Visible = false;
            }
            catch (ApplicationException e)
            {
                ToastService.ShowWarning(CDictionary.GetValueOrDefault(e.Message));
            }
            catch (Exception e)
            {
                await Error.ProcessError(e, _languageHelper.IsRTL);
            }
        }
    }
}
