/*
 * Shows a hand-built Blazor dialog for editing a point-of-sale customer's name, email, country and
 * phone, with a second confirmation box in front of the save. When the parent supplies a nonzero
 * CustomerId, the stored record is loaded and its single contact string is split into a country
 * code and a local number for the form. The Save button only opens the confirmation box.
 * Confirming runs AddProRef, which validates the fields, re-joins and formats the phone, rejects
 * duplicates, saves, and passes the saved record to the parent through PosCustomerViewParameter.
 * Labels come from a phrase dictionary loaded once at initialization, and the dialogs render only
 * after that load sets Render.
 */
using Blazored.Toast.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.SignalR.Client;
using EldeLin.Blazor.Shared;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.POSServices;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.POS;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Popups;
using System.Linq.Expressions;
using System.Text.RegularExpressions;


namespace EldeLin.Blazor.Shared.ECommerce.Component
{
    public class EditExsistingCustomer : ComponentBase
    {
        /// <summary>
        /// Read only for the header's RTL class; the button labels use the separately injected
        /// _languageHelper.
        /// </summary>
        [Inject]
        private LanguageHelper lang { get; set; }
        private bool _IsVisible;
        [Parameter]
        public bool IsVisible
        {
            get => _IsVisible;
            // Only a real change does any work: the form model is replaced with a blank customer
            // and the parent is told through IsVisibleChanged, which supports two-way binding. The
            // returned task is not awaited, so the setter returns before the parent has handled
            // it.
            set
            {
                if (_IsVisible != value)
                {
                    _IsVisible = value;
                    ActiveCustomer = new PosCustomerMinimalView();
                    IsVisibleChanged.InvokeAsync(value);
                }
            }
        }
        [Parameter] public EventCallback<bool> IsVisibleChanged { get; set; }
        public bool ShowClose { get; set; } = true;
        [Parameter] public int CustomerId { get; set; }
        [Inject] public NavigationManager NavigationManager { get; set; }
        [Inject] public PosCustomersService posCustomersService { get; set; }
        [Inject] public LanguageHelper _languageHelper { get; set; }
        [Inject] public IToastService ToastService { get; set; }
        [Inject] public IDictionaryService DictionaryService { get; set; }
        [Inject] public PosCountryService countryService { get; set; }
        [Inject] public PosLoyaltyPgrmService posLoyaltyPgrmService{ get; set; }
        [Inject] public IUserLocationAccessService UserLocationAccessService{ get; set; }
        public bool IsCompleted { get; set; } 
        private bool ShowAddButtom { get; set; } 
        public bool Render { get; set; }
        public bool ShowDiscardDialogBox { get; set; }
        /// <summary>
        /// Drives the confirmation box. The Save button sets it, and AddProRef or the box's own
        /// IsVisibleChanged clears it.
        /// </summary>
        public bool ShowSaveDialogBox { get; set; }
        private bool IsSupplierChoosen { get; set; }
        /// <summary>
        /// Shown in red at the top of the dialog. Each failed check in AddProRef overwrites it, and
        /// Discard empties it.
        /// </summary>
        private string CustomerErrorMessage { get; set; } = string.Empty; 
        /// <summary>
        /// Receives the record returned by the update after a successful save.
        /// </summary>
        [Parameter] public EventCallback<PosCustomerMinimalView> PosCustomerViewParameter { get; set; }
        /// <summary>
        /// Form model; every input writes back into it through its ValueChanged callback.
        /// </summary>
        public PosCustomerMinimalView ActiveCustomer { get; set; }
        /// <summary>
        /// Phrases keyed by their English text. GetValueOrDefault yields null for a missing key,
        /// which renders as empty text.
        /// </summary>
        public Dictionary<string, string> OPDictionary { get; set; } = new();
        public UserLocationAccessView userLocationAccessView { get; set; } = new();
        /// <summary>
        /// Blazor renders once when this method first yields, and Render is still false then, so
        /// that pass emits only the style block.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            OPDictionary = await DictionaryService.GetDictionary(1332);
            Render = true;
        }
        /// <summary>
        /// Runs after every parameter update. With a nonzero CustomerId the record is fetched again
        /// each time, and zero leaves the current form model untouched.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            if (CustomerId == 0) { return; }
            ActiveCustomer = await posCustomersService.GetMinimalCustomerDetails(CustomerId);
            (ActiveCustomer.CountryCode, ActiveCustomer.Contact) = countryService.GetCountryCodeAndNumber(ActiveCustomer.Contact);
        }
        private bool IsValidEmail(string email)
        {
            string pattern = @"^[a-zA-Z0-9._%+-]+@[a-zA-Z0-9.-]+\.[a-zA-Z]{2,}$";
            return Regex.IsMatch(email, pattern);
        }
        /// <summary>
        /// Bound to the dialog's VisibleChanged and routed through the setter, so closing the
        /// dialog from its own controls also blanks the form and notifies the parent.
        /// </summary>
        public void VisibleChanged(bool args)
        {
            IsVisible = args;
        }
        /// <summary>
        /// Runs straight from the Cancel button with no confirmation. It blanks the form again here
        /// because the setter skips the reset when the dialog is already hidden.
        /// </summary>
        public void Discard()
        {
            IsVisible = false;
            ShowAddButtom = false;
            ActiveCustomer = new PosCustomerMinimalView();
            CustomerErrorMessage = string.Empty;
        }
        /// <summary>
        /// Runs from the confirmation box. Checks run in a fixed order, and the first failure sets
        /// the message and returns with the edit dialog still open.
        /// </summary>
        public async Task AddProRef()
        {
            // Hidden first so the confirmation box closes whether or not validation passes.
            ShowSaveDialogBox = false;
            if (string.IsNullOrEmpty(ActiveCustomer.CountryCode) || string.IsNullOrEmpty(ActiveCustomer.Name) || string.IsNullOrEmpty(ActiveCustomer.Contact))
            {
                CustomerErrorMessage = OPDictionary.GetValueOrDefault("Name, Country and Phone Fields are Compulsory");
                return;
            }
            // Email is optional and is checked only when something was entered.
            if (!string.IsNullOrEmpty(ActiveCustomer.Email) && !IsValidEmail(ActiveCustomer.Email))
            {
                CustomerErrorMessage = OPDictionary.GetValueOrDefault("Email Field is Incorrect");
                return;
            }
            // The number is checked against the selected country before any formatting.
            if (!countryService.IsValidPhoneNumber(ActiveCustomer.Contact,ActiveCustomer.CountryCode))
            {
                CustomerErrorMessage = OPDictionary.GetValueOrDefault("Phone Number or Country Is Not Valid");
                return;
            }

            // Replaces the entered number with the service's formatted form. The duplicate check
            // and the save both see this form, and it stays in the textbox if a later check fails.
            ActiveCustomer.Contact = countryService.FormatPhoneNumber(ActiveCustomer.Contact, ActiveCustomer.CountryCode);

            // A true result blocks the save. The check receives the formatted contact trimmed,
            // together with the email and the customer's Id.
            if (await posCustomersService.CheckIfCustomerExsistsById(ActiveCustomer.Id, ActiveCustomer.Contact.Trim(), ActiveCustomer.Email))
            {
                CustomerErrorMessage = OPDictionary.GetValueOrDefault("Customer With following details already exsists");
                return;
            }
            var CustomerDetails = await posCustomersService.UpdateMinimalCustomerDetails(ActiveCustomer);
            ToastService.ShowSuccess(OPDictionary.GetValueOrDefault("Customer Details are saved successfully"));
            // Order matters: hiding the dialog runs the setter, which blanks ActiveCustomer. Only
            // after that is the saved record assigned, so the parent callback receives the saved
            // details rather than a blank customer.
            IsVisible = false;
            ActiveCustomer = CustomerDetails;
            await PosCustomerViewParameter.InvokeAsync(ActiveCustomer);
            // Leaves a blank model for the next time the dialog opens.
            ActiveCustomer = new PosCustomerMinimalView();
            // Re-renders with the dialog hidden and the form cleared.
            await InvokeAsync(StateHasChanged);

        }

        /// <summary>
        /// Emitted as raw markup after the dialogs. The header selector depends on the dialog ID
        /// "AddNewCustomer", and the button rules target the Confirm-button and Cancel-button CSS
        /// classes set below.
        /// </summary>
        private const string DialogStyles = @"<style>
    div#AddNewCustomer_dialog-header {
        background-image: linear-gradient(to bottom right, #1D2671, #f80759);
    }

    .cancel-Button {
        background-color: grey;
        color: #ef6262;
        border: 2px solid #e77067;
        font-size: 1.4rem;
        padding: 0.4rem 0.8rem;
        box-shadow: 0px 3px 6px #00000029;
        border-radius: 0.6rem;
        font-weight: bold;
    }

    .content-grid {
        display: flex;
        grid-gap: 19px;
        width: 97%;
        flex-direction: column;
        align-items: center;
        margin: 1rem;
    }

    .AddBoxText {
        white-space: break-spaces !important;
    }

    div#PosDialogeBox_dialog-content {
        position: relative;
    }

    button.e-control.e-btn.e-lib.e-flat.Confirm-button.e-primary {
        background: green !important;
        color: white !important;
        border-radius: 6px;
        font-size: 1.5rem;
        width: 80px;
    }

    button.e-control.e-btn.e-lib.e-flat.Cancel-button.e-primary {
        background: #808080 !important;
        color: white !important;
        border-radius: 6px;
        font-size: 1.5rem;
        width: 80px;
    }

    .e-dialog .e-dlg-content {
        padding: 5px;
    }

    .heading-text {
        color: white;
        font-size: 2rem;
        margin: 0;
    }

    span.e-input-value {
        padding: 16px;
        font-size: 2rem !important;
    }
</style>";

        /// <summary>
        /// Each sequence number is a fixed constant per call site, which Blazor's diffing relies
        /// on; the gaps between them are harmless. New frames need fresh constants rather than
        /// computed values.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (Render)
            {
                builder.OpenComponent<SfDialog>(0);
                builder.AddAttribute(1, "ID", "AddNewCustomer");
                builder.AddAttribute(2, "Width", "500");
                // Visible follows IsVisible, and user-driven changes come back through
                // VisibleChanged.
                builder.AddAttribute(3, "Visible", (object)IsVisible);
                builder.AddAttribute(4, "VisibleChanged", EventCallback.Factory.Create<bool>(this, VisibleChanged));
                builder.AddAttribute(5, "ChildContent", (RenderFragment)(dialog =>
                {
                    dialog.OpenComponent<DialogTemplates>(6);
                    dialog.AddAttribute(7, "Header", (RenderFragment)(header =>
                    {
                        header.OpenElement(8, "h2");
                        // For LTR the class becomes "AddBoxText heading-text", and for RTL it
                        // becomes " heading-text" without the break-spaces rule.
                        header.AddAttribute(9, "class", (lang.IsRTL ? "" : "AddBoxText") + " heading-text");
                        header.AddContent(10, OPDictionary.GetValueOrDefault("Edit Customer"));
                        header.CloseElement();
                    }));
                    dialog.AddAttribute(11, "Content", (RenderFragment)(content =>
                    {
                        // The error banner is always present, and an empty message gives an empty
                        // heading.
                        content.OpenElement(12, "div");
                        content.AddAttribute(13, "style", "display: flex; justify-content: center; margin: 1rem; color: red;");
                        content.OpenElement(14, "h3");
                        content.AddContent(15, CustomerErrorMessage);
                        content.CloseElement();
                        content.CloseElement();

                        content.OpenElement(17, "div");
                        content.AddAttribute(18, "class", "content-grid");

                        content.OpenElement(19, "div");
                        content.AddAttribute(20, "class", "d-flex gap-4");
                        content.AddAttribute(21, "style", "width: 100%");

                        // ValueExpression names the bound property for the Syncfusion input, while
                        // ValueChanged stores each edit in ActiveCustomer.
                        content.OpenComponent<SfTextBox>(22);
                        content.AddAttribute(23, "CssClass", "e-outline");
                        // The indexer here, unlike GetValueOrDefault elsewhere, requires the
                        // "Name" key to exist in the dictionary.
                        content.AddAttribute(24, "Placeholder", OPDictionary["Name"]);
                        content.AddAttribute(25, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Auto);
                        content.AddAttribute(26, "Value", ActiveCustomer.Name);
                        content.AddAttribute(27, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { ActiveCustomer.Name = value; }));
                        content.AddAttribute(28, "ValueExpression", (Expression<Func<string>>)(() => ActiveCustomer.Name));
                        content.CloseComponent();

                        content.OpenComponent<SfTextBox>(30);
                        content.AddAttribute(31, "CssClass", "e-outline");
                        content.AddAttribute(32, "Placeholder", OPDictionary["Email"]);
                        content.AddAttribute(33, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Auto);
                        content.AddAttribute(34, "Value", ActiveCustomer.Email);
                        content.AddAttribute(35, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { ActiveCustomer.Email = value; }));
                        content.AddAttribute(36, "ValueExpression", (Expression<Func<string>>)(() => ActiveCustomer.Email));
                        content.CloseComponent();

                        content.CloseElement();

                        content.OpenElement(38, "div");
                        content.AddAttribute(39, "class", "d-flex gap-4");
                        content.AddAttribute(40, "style", "width: 100%");

                        // Disabled, so the country split from the stored contact cannot be changed
                        // in this dialog. Its value still feeds phone validation and formatting.
                        content.OpenComponent<SfDropDownList<string, Countries>>(41);
                        content.AddAttribute(42, "Enabled", false);
                        content.AddAttribute(43, "ID", "CountryListBox");
                        content.AddAttribute(44, "AllowFiltering", true);
                        content.AddAttribute(45, "FilterType", Syncfusion.Blazor.DropDowns.FilterType.Contains);
                        content.AddAttribute(46, "Placeholder", OPDictionary.GetValueOrDefault("Select Country"));
                        content.AddAttribute(47, "DataSource", countryService.CountriesList);
                        content.AddAttribute(48, "Value", ActiveCustomer.CountryCode);
                        content.AddAttribute(49, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { ActiveCustomer.CountryCode = value; }));
                        content.AddAttribute(50, "ValueExpression", (Expression<Func<string>>)(() => ActiveCustomer.CountryCode));
                        content.AddAttribute(51, "ChildContent", (RenderFragment)(dropDown =>
                        {
                            // Items bind by TwoLetterCode and display Name, so CountryCode holds a
                            // two-letter code.
                            dropDown.OpenComponent<DropDownListFieldSettings>(52);
                            dropDown.AddAttribute(53, "Value", "TwoLetterCode");
                            dropDown.AddAttribute(54, "Text", "Name");
                            dropDown.CloseComponent();

                            dropDown.OpenComponent<DropDownListTemplates<Countries>>(56);
                            // Each list item shows a 16 by 12 flag image with the country name
                            // beside it.
                            dropDown.AddAttribute(57, "ItemTemplate", (RenderFragment<Countries>)(country => item =>
                            {
                                item.OpenElement(58, "div");
                                item.OpenElement(59, "img");
                                item.AddAttribute(60, "src", country.CountryImage);
                                item.AddAttribute(61, "width", "16");
                                item.AddAttribute(62, "height", "12");
                                item.AddAttribute(63, "alt", country.Name);
                                item.CloseElement();
                                item.OpenElement(65, "span");
                                item.AddContent(66, country.Name);
                                item.CloseElement();
                                item.CloseElement();
                            }));
                            // The selected value uses the same flag-and-name markup as the list
                            // items.
                            dropDown.AddAttribute(67, "ValueTemplate", (RenderFragment<Countries>)(country => selected =>
                            {
                                selected.OpenElement(68, "div");
                                selected.OpenElement(69, "img");
                                selected.AddAttribute(70, "src", country.CountryImage);
                                selected.AddAttribute(71, "width", "16");
                                selected.AddAttribute(72, "height", "12");
                                selected.AddAttribute(73, "alt", country.Name);
                                selected.CloseElement();
                                selected.OpenElement(75, "span");
                                selected.AddContent(76, country.Name);
                                selected.CloseElement();
                                selected.CloseElement();
                            }));
                            dropDown.CloseComponent();
                        }));
                        content.CloseComponent();

                        content.OpenComponent<SfTextBox>(78);
                        content.AddAttribute(79, "CssClass", "e-outline");
                        content.AddAttribute(80, "Placeholder", OPDictionary["Contact"]);
                        content.AddAttribute(81, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Auto);
                        content.AddAttribute(82, "Value", ActiveCustomer.Contact);
                        content.AddAttribute(83, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { ActiveCustomer.Contact = value; }));
                        content.AddAttribute(84, "ValueExpression", (Expression<Func<string>>)(() => ActiveCustomer.Contact));
                        content.CloseComponent();

                        content.CloseElement();
                        content.CloseElement();
                    }));
                    dialog.CloseComponent();

                    dialog.OpenComponent<DialogButtons>(86);
                    dialog.AddAttribute(87, "ChildContent", (RenderFragment)(buttons =>
                    {
                        buttons.OpenComponent<DialogButton>(88);
                        buttons.AddAttribute(89, "IconCss", "fa-solid fa-save");
                        buttons.AddAttribute(90, "IsPrimary", true);
                        buttons.AddAttribute(91, "CssClass", "Confirm-button");
                        // The label is in Arabic when the layout is RTL and in English otherwise.
                        buttons.AddAttribute(92, "Content", _languageHelper.IsRTL ? "حفظ" : "Save");
                        // Only opens the confirmation box; all validation waits for the confirmed
                        // AddProRef.
                        buttons.AddAttribute(93, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { ShowSaveDialogBox = true; }));
                        buttons.CloseComponent();

                        buttons.OpenComponent<DialogButton>(95);
                        buttons.AddAttribute(96, "IconCss", "fa-solid fa-times");
                        buttons.AddAttribute(97, "CssClass", "Cancel-button");
                        buttons.AddAttribute(98, "Content", _languageHelper.IsRTL ? "إلغاء" : "Cancel");
                        buttons.AddAttribute(99, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Discard));
                        buttons.CloseComponent();
                    }));
                    dialog.CloseComponent();
                }));
                builder.CloseComponent();

                // The confirmation box runs AddProRef through OnClickAction, and its visibility is
                // bound both ways to ShowSaveDialogBox.
                builder.OpenComponent<ECommerceDialogBox>(100);
                builder.AddAttribute(101, "IconClass", "fa-solid fa-check-circle");
                builder.AddAttribute(102, "OnClickAction", EventCallback.Factory.Create(this, AddProRef));
                builder.AddAttribute(103, "IconColor", "green");
                builder.AddAttribute(104, "IsVisible", (object)ShowSaveDialogBox);
                builder.AddAttribute(105, "IsVisibleChanged", EventCallback.Factory.Create<bool>(this, value => { ShowSaveDialogBox = value; }));
                builder.CloseComponent();
            }
            // Outside the Render check, so the styles are present even before the dictionary has
            // loaded.
            builder.AddMarkupContent(106, DialogStyles);
        }
    }
}
