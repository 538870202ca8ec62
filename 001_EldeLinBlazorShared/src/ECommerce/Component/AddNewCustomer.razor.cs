/*
 * Code-behind for a dialog that registers a new point-of-sale customer. On start it loads a
 * translation dictionary, the user's default location and the loyalty settings. AddProRef then
 * checks the entered fields, normalises the phone number and rejects duplicates. It fills in the
 * registration data, any bonus points and a barcode, saves the customer, and passes the saved
 * record to the parent through PosCustomerViewParameter. Each change to IsVisible clears
 * ActiveCustomer, so the dialog opens with an empty form.
 */
using Microsoft.AspNetCore.Components;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.POSServices;
using EldeLin.Blazor.Shared.ViewModels.POS;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Popups;
using Toolbelt.Blazor;
using EldeLin.Blazor.Shared.ViewModels;
using System.Text.RegularExpressions;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.DropDowns;
using Blazored.Toast.Services;
using Newtonsoft.Json;

namespace EldeLin.Blazor.Shared.ECommerce.Component
{
    public partial class AddNewCustomer
    {
        [Inject] private LanguageHelper lang { get; set; }

        bool _IsVisible = false;

        [Parameter]
        public bool IsVisible
        {
            get => _IsVisible;
            // Two-way bindable setter. Setting the same value again does nothing, so
            // ActiveCustomer is not cleared and the parent is not notified. The change callback is
            // started without being awaited.
            set
            {
                if (_IsVisible == value) return;

                _IsVisible = value;
                ActiveCustomer = new PosCustomerView();
                IsVisibleChanged.InvokeAsync(value);
            }
        }
        [Parameter] public EventCallback<bool> IsVisibleChanged { get; set; }

        public bool ShowClose { get; set; } = true;
        [Inject]
        public NavigationManager NavigationManager { get; set; }
        [Inject] public PosCustomersService posCustomersService { get; set; }
        [Inject] public LanguageHelper _languageHelper { get; set; }
        [Inject] public IToastService ToastService { get; set; }
        [Inject] public IDictionaryService DictionaryService { get; set; }
        [Inject] public PosCountryService countryService { get; set; }
        [Inject] public PosLoyaltyPgrmService posLoyaltyPgrmService { get; set; }
        [Inject] public IUserLocationAccessService UserLocationAccessService { get; set; }
        [Parameter] public EventCallback<IEnumerable<PosCustomerView>> PosCustomerViewParameter { get; set; }
        /// <summary>
        /// Country used to validate and format the phone number, and required by AddProRef.
        /// </summary>
        string SelectedCountry = string.Empty;
        public PosCustomerView ActiveCustomer { get; set; } = new PosCustomerView();
        public bool IsCompleted { get; set; } = false;
        /// <summary>
        /// Holds the latest validation or duplicate message. It is cleared only by Discard.
        /// </summary>
        string CustomerErrorMessage = string.Empty;

        /// <summary>
        /// Translations looked up with English text as the key. GetValueOrDefault gives null for a
        /// key that is missing.
        /// </summary>
        public Dictionary<string, string> OPDictionary { get; set; } = new Dictionary<string, string>();

        
        private bool ShowAddButtom { get; set; } = false;
        public bool Render { get; set; } = false;
        public bool ShowDiscardDialogBox { get; set; }
        public bool ShowSaveDialogBox { get; set; }
        private bool IsSupplierChoosen { get; set; } = false;
        public List<PosCustomerView> ActiveCustomersList { get; set; }
        public LoyaltyPgrmSettingsView LoyaltyPgrmSettings { get; set; } = new LoyaltyPgrmSettingsView();
        public UserLocationAccessView userLocationAccessView { get; set; } = new UserLocationAccessView();

        /// <summary>
        /// Loads the dictionary, the location and the loyalty settings in that order, then sets
        /// Render to true.
        /// </summary>
        protected async override Task OnInitializedAsync()
        {
            OPDictionary = await DictionaryService.GetDictionary(1332);
            var allUserLocationAccessView = (await UserLocationAccessService.GetUserLocations(false)).ToList();
            // Falls back to an empty view when no location is marked default, so later reads of
            // LocationId do not hit null.
            userLocationAccessView = allUserLocationAccessView.FirstOrDefault(v => v.IsDefault) ?? new UserLocationAccessView();
            try
            {
                LoyaltyPgrmSettings = await posLoyaltyPgrmService.GetLoyaltyPgrmSettings();
            }
            catch (Exception)
            {
                // A failed settings call leaves null, which AddProRef treats as no bonus points.
                LoyaltyPgrmSettings = null;
            }
            Render = true;
        }
        public void OpenDialog()
        {
            IsVisible = true;
            StateHasChanged();
        }
        public void VisibleChanged(bool args)
        {
            IsVisible = args;
        }
        /// <summary>
        /// Resets ActiveCustomer itself because the IsVisible setter only clears it when visibility
        /// actually changes.
        /// </summary>
        public void Discard()
        {
            IsVisible = false;
            ShowAddButtom = false;
            ActiveCustomer = new PosCustomerView();
            CustomerErrorMessage = string.Empty;
        }
        public bool IsValidEmail(string email)
        {
            string pattern = @"^[a-zA-Z0-9._%+-]+@[a-zA-Z0-9.-]+\.[a-zA-Z]{2,}$";
            return Regex.IsMatch(email, pattern);
        }
        public async Task AddProRef()
        {
            ShowSaveDialogBox = false;
            // Each check that fails sets CustomerErrorMessage and returns, leaving the dialog open
            // with its input. Email is optional and is checked only when it is given.
            if (string.IsNullOrEmpty(SelectedCountry) || string.IsNullOrEmpty(ActiveCustomer.Name) || string.IsNullOrEmpty(ActiveCustomer.Contact))
            {
                CustomerErrorMessage = OPDictionary.GetValueOrDefault("Name, Country and Phone Fields are Compulsory");
                return;
            }
            if (!string.IsNullOrEmpty(ActiveCustomer.Email))
            {
                if (!IsValidEmail(ActiveCustomer.Email))
                {
                    CustomerErrorMessage = OPDictionary.GetValueOrDefault("Email Field is Incorrect");
                    return;
                }
            }
            var isValid = countryService.IsValidPhoneNumber(ActiveCustomer.Contact, SelectedCountry);
            if (!isValid)
            {
                CustomerErrorMessage = OPDictionary.GetValueOrDefault("Phone Number or Country Is Not Valid");
                return;
            }
            // The number is formatted before the duplicate check, so the lookup and the saved
            // record use the same form.
            ActiveCustomer.Contact = countryService.FormatPhoneNumber(ActiveCustomer.Contact, SelectedCountry);
            var CustomerExists = await posCustomersService.CheckIfCustomerExsists(ActiveCustomer.Contact.Trim(), "");
            if (CustomerExists == true)
            {
                CustomerErrorMessage = OPDictionary.GetValueOrDefault("Customer With following details already exsists");
                return;
            }
            ActiveCustomer.Id = 0;
            ActiveCustomer.RegistrationTypeName = null;
            ActiveCustomer.RegistrationType = 1;
            ActiveCustomer.RegistrationDate = DateTime.Now;
            ActiveCustomer.RegistrationLocation = userLocationAccessView.LocationId;
            // A positive bonus becomes both the starting point total and a single point entry
            // dated at registration.
            if (LoyaltyPgrmSettings is not null && LoyaltyPgrmSettings.BonusPts > 0)
            {
                ActiveCustomer.TotalRoyaltyPts = LoyaltyPgrmSettings.BonusPts;
                var Pts = new PosCustomerPtsView()
                {
                    Id = 0,
                    PosCustomersId = 0,
                    NetAmount = 0,
                    PtsReceived = LoyaltyPgrmSettings.BonusPts,
                    TransactionDate = ActiveCustomer.RegistrationDate,
                    Description = "Bonus Points",
                    InvoiceHeaderGuid = string.Empty,
                };
                ActiveCustomer.PosCustomersPts = new() { Pts };
            }
            else
            {
                ActiveCustomer.TotalRoyaltyPts = 0;
                ActiveCustomer.PosCustomersPts = new();
            }
            var random = new Random();
            // Each inner Next picks a bound from 1000 to 9999, and the outer Next picks a value
            // below that bound, so each random part has one to four digits. For example, 312, then
            // the contact ending "4567", then 8801, gives "31245678801PB01". The contact must have
            // at least four characters or Substring throws.
            ActiveCustomer.Barcode = $"{random.Next(random.Next(1000, 10000))}{ActiveCustomer.Contact.Substring(ActiveCustomer.Contact.Length - 4)}{random.Next(random.Next(1000, 10000))}PB01";
            var Customer = await posCustomersService.AddCustomers(ActiveCustomer);
            ToastService.ShowSuccess(OPDictionary.GetValueOrDefault("Customer was added successfully."));
            IsVisible = false;
            ActiveCustomer = Customer;
            ActiveCustomersList = new() { ActiveCustomer };
            // The parent receives a one-element list holding the customer returned by the service.
            await PosCustomerViewParameter.InvokeAsync(ActiveCustomersList);
            ActiveCustomer = new PosCustomerView();
            await InvokeAsync(StateHasChanged);
        }

    }
}
