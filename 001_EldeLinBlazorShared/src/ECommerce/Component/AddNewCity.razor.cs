/*
 * Shows a modal dialog where the user picks a city for a country supplied by the parent, enters a
 * delivery fee, and saves the pair as a new e-commerce location. On initialization it loads a
 * translation dictionary and the company currency, and the Render flag keeps the dialog out of the
 * render tree until both have arrived. Visibility is two-way bound through IsVisible and
 * IsVisibleChanged, and choosing a non-empty city reveals the Save button. Save and Cancel each
 * open a confirmation box: confirming Save runs AddProRef, which stores the location and passes
 * the result to two callbacks, and confirming Cancel runs DiscardCityBox, which resets the inputs.
 */
using Blazored.Toast.Services;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.ECommerce;
using EldeLin.Blazor.Shared.Services.POSServices;
using EldeLin.Blazor.Shared.ViewModels.ECommerce;
using EldeLin.Blazor.Shared.ViewModels.POS;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Popups;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.ECommerce.Component
{
    /// <summary>
    /// Makes the component reachable as a page as well as usable as a child dialog; when routed,
    /// parameters keep their defaults, so the country is empty and the city list has no entries.
    /// </summary>
    [Route("/ECom/Sesttings")]
    public class AddNewCity : ComponentBase
    {
        /// <summary>
        /// Used only to choose the header CSS class; the button labels read the same flag through
        /// _languageHelper.
        /// </summary>
        [Inject] private LanguageHelper lang { get; set; }

        [Inject] public LanguageHelper _languageHelper { get; set; }

        [Inject] public IToastService ToastService { get; set; }

        [Inject] public EComSettingsService ECommerceService { get; set; }

        [Inject] public IDictionaryService DictionaryService { get; set; }

        [Inject] public PosCountryService countryService { get; set; }

        [Parameter] public int ECommerceSettingsId { get; set; }

        /// <summary>
        /// Copied into EComCountryId of every location this dialog creates.
        /// </summary>
        [Parameter] public int ECommerceCountryId { get; set; }

        /// <summary>
        /// Holds a two-letter country code, because the country dropdown uses TwoLetterCode as its
        /// value field; it also becomes the prefix of the new location's Code.
        /// </summary>
        [Parameter] public string SelectedCountry { get; set; } = string.Empty;

        /// <summary>
        /// Data source for the city dropdown; the chosen entry becomes both the Name and part of
        /// the Code of the new location.
        /// </summary>
        [Parameter] public List<string> Cities { get; set; } = new List<string>();

        /// <summary>
        /// Receives a one-element list with the stored location; AddProRef awaits this callback.
        /// </summary>
        [Parameter] public EventCallback<IEnumerable<EComLocationsView>> EComLocationsParameter { get; set; }

        /// <summary>
        /// Receives the stored location itself; AddProRef does not await this callback.
        /// </summary>
        [Parameter] public EventCallback<EComLocationsView> OnLocationAdded { get; set; }

        private bool _IsVisible;

        [Parameter]
        public bool IsVisible
        {
            get => _IsVisible;
            set
            {
                // Skips equal values, so a parent binding that writes back the value it just
                // received does not reset NewCity again or raise another change event.
                if (_IsVisible == value)
                    return;
                _IsVisible = value;
                NewCity = new EComLocationsView();
                // Raised from inside the setter and not awaited, so the parent's handler may still
                // be running when the setter returns.
                IsVisibleChanged.InvokeAsync(value);
            }
        }

        [Parameter] public EventCallback<bool> IsVisibleChanged { get; set; }

        /// <summary>
        /// Set to true by the SelectedCity setter and back to false only by DiscardCityBox.
        /// </summary>
        private bool ShowAddButtom { get; set; }

        public EComLocationsView NewCity { get; set; } = new EComLocationsView();

        /// <summary>
        /// Replaced on every save, so it only ever holds the most recent stored location.
        /// </summary>
        public List<EComLocationsView> newCitiesList { get; set; } = new List<EComLocationsView>();

        /// <summary>
        /// Stays false until OnInitializedAsync finishes; BuildRenderTree reads Currency only when
        /// this is true, so Currency is never read before it has been loaded.
        /// </summary>
        public bool Render { get; set; }

        /// <summary>
        /// Keys are English source strings; GetValueOrDefault returns null for a missing key, and
        /// that text then renders empty.
        /// </summary>
        public Dictionary<string, string> OPDictionary { get; set; } = new Dictionary<string, string>();

        /// <summary>
        /// Visibility of the confirmation box opened by Cancel.
        /// </summary>
        public bool ShowDiscardDialogBox { get; set; } = false;

        /// <summary>
        /// Visibility of the confirmation box opened by Save.
        /// </summary>
        public bool ShowSaveDialogBox { get; set; } = false;

        private string _SelectedCity = string.Empty;

        public string SelectedCity
        {
            get => _SelectedCity;
            set
            {
                if (_SelectedCity == value)
                    return;
                _SelectedCity = value;
                // Only a non-empty city reveals Save; setting the city back to empty leaves the
                // button visible.
                if (!string.IsNullOrEmpty(value))
                {
                    ShowAddButtom = true;
                }
            }
        }

        /// <summary>
        /// Bound to the numeric box, which has a minimum of 0 and rounds to the currency's decimal
        /// places.
        /// </summary>
        public double Deliveryfee { get; set; }

        public CompanyCurrencyView Currency { get; set; }

        protected override async Task OnInitializedAsync()
        {
            OPDictionary = await DictionaryService.GetDictionary(1368);
            Currency = await ECommerceService.GetCompanyCurrrency();
            // Both awaits have completed at this point, so the first render with content already
            // has translations and a currency.
            Render = true;

        }

        /// <summary>
        /// Lets a parent holding a reference open the dialog. The setter also resets NewCity and
        /// notifies the parent, and StateHasChanged is needed because no event handler of this
        /// component triggered the call.
        /// </summary>
        public void OpenDialog()
        {
            IsVisible = true;
            StateHasChanged();
        }

        /// <summary>
        /// Handler for the dialog's own VisibleChanged, so a close initiated by the dialog flows
        /// back through the IsVisible setter.
        /// </summary>
        public void VisibleChanged(bool args)
        {
            IsVisible = args;
        }

        public void DiscardCityBox()
        {

            IsVisible = false;
            ShowAddButtom = false;
            SelectedCity = string.Empty;
            // Left null here rather than replaced with a new object; the next change of IsVisible
            // assigns a fresh instance.
            NewCity = null;
            Deliveryfee = 0;
        }

        public async Task AddProRef()
        {
            var country = countryService.CountriesList
            .Where(v => v.TwoLetterCode == SelectedCountry).FirstOrDefault();

            // Id 0 marks a new record. Code joins the country code and city name with "##", so
            // "AE" and "Dubai" give "AE##Dubai".
            NewCity = new EComLocationsView
            {
                Id = 0,
                IsDisabled = false,
                EComCountryId = ECommerceCountryId,
                Code = SelectedCountry + "##" + SelectedCity,
                Name = SelectedCity,
                DeliveryFee = Deliveryfee,
            };

            // The returned location is passed on to both callbacks unchanged.
            var response = await ECommerceService.AddnewLocation(NewCity);
            newCitiesList = new List<EComLocationsView> { response };

            // Hiding the dialog goes through the setter, which already resets NewCity and raises
            // IsVisibleChanged before the explicit reset on the next line.
            IsVisible = false;
            NewCity = new EComLocationsView();
            ToastService.ShowSuccess(OPDictionary.GetValueOrDefault("City was added successfully."));
            await EComLocationsParameter.InvokeAsync(newCitiesList);
            OnLocationAdded.InvokeAsync(response);
            // Marshalled through InvokeAsync so the re-render runs on the renderer's context after
            // the awaited callback.
            await InvokeAsync(StateHasChanged);
        }

        /// <summary>
        /// Builds the UI by hand. Sequence numbers are literal constants so that Blazor's diff can
        /// match frames between renders; keep each one fixed when editing.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (Render)
            {
                builder.OpenComponent<SfDialog>(0);
                builder.AddAttribute(1, "ID", "AddNewLocation");
                builder.AddAttribute(2, "Width", "500");
                builder.AddAttribute(3, "IsModal", true);
                // Together with VisibleChanged on the next line, this forms a two-way binding of
                // the dialog's visibility to IsVisible.
                builder.AddAttribute(4, "Visible", IsVisible);
                builder.AddAttribute(5, "VisibleChanged", EventCallback.Factory.Create<bool>(this, VisibleChanged));
                builder.AddAttribute(6, "ChildContent", (RenderFragment)(dialog =>
                {
                    dialog.OpenComponent<DialogTemplates>(7);
                    dialog.AddAttribute(8, "Header", (RenderFragment)(header =>
                    {
                        header.OpenElement(9, "h2");
                        // In right-to-left layouts the AddBoxText class is left out, so only
                        // heading-text applies.
                        header.AddAttribute(10, "class", (lang.IsRTL ? "" : "AddBoxText") + " heading-text");
                        header.AddContent(11, OPDictionary.GetValueOrDefault("Add New Location"));
                        header.CloseElement();
                    }));
                    dialog.AddAttribute(12, "Content", (RenderFragment)(content =>
                    {
                        content.OpenElement(13, "div");
                        content.AddAttribute(14, "class", "content-grid");

                        content.OpenComponent<SfDropDownList<string, Countries>>(15);
                        content.AddAttribute(16, "ID", "CountryListBox");
                        // Read-only, so the dropdown only displays the country the parent passed
                        // in.
                        content.AddAttribute(17, "Readonly", true);
                        content.AddAttribute(18, "AllowFiltering", true);
                        content.AddAttribute(19, "FilterType", Syncfusion.Blazor.DropDowns.FilterType.Contains);
                        content.AddAttribute(20, "Placeholder", OPDictionary.GetValueOrDefault("Select Country"));
                        content.AddAttribute(21, "DataSource", countryService.CountriesList);
                        content.AddAttribute(22, "Value", SelectedCountry);
                        content.AddAttribute(23, "ValueChanged", EventCallback.Factory.Create<string>(this, value => SelectedCountry = value));
                        content.AddAttribute(24, "ValueExpression", (Expression<Func<string>>)(() => SelectedCountry));
                        content.AddAttribute(25, "ChildContent", (RenderFragment)(dropDown =>
                        {
                            dropDown.OpenComponent<DropDownListFieldSettings>(26);
                            // Value maps to TwoLetterCode and Text maps to Name, so the list shows
                            // names while SelectedCountry holds the code.
                            dropDown.AddAttribute(27, "Value", "TwoLetterCode");
                            dropDown.AddAttribute(28, "Text", "Name");
                            dropDown.CloseComponent();

                            dropDown.OpenComponent<DropDownListTemplates<Countries>>(30);
                            // Template for entries in the open list, with a 16 by 12 flag.
                            dropDown.AddAttribute(31, "ItemTemplate", (RenderFragment<Countries>)(item => itemBuilder =>
                            {
                                itemBuilder.OpenElement(32, "div");
                                itemBuilder.OpenElement(33, "img");
                                itemBuilder.AddAttribute(34, "src", item.CountryImage);
                                itemBuilder.AddAttribute(35, "width", "16");
                                itemBuilder.AddAttribute(36, "height", "12");
                                itemBuilder.AddAttribute(37, "alt", item.Name);
                                itemBuilder.CloseElement();
                                itemBuilder.OpenElement(39, "span");
                                itemBuilder.AddContent(40, item.Name);
                                itemBuilder.CloseElement();
                                itemBuilder.CloseElement();
                            }));
                            // Template for the selected value, with a slightly larger 18 by 14
                            // flag.
                            dropDown.AddAttribute(41, "ValueTemplate", (RenderFragment<Countries>)(item => valueBuilder =>
                            {
                                valueBuilder.OpenElement(42, "div");
                                valueBuilder.OpenElement(43, "img");
                                valueBuilder.AddAttribute(44, "src", item.CountryImage);
                                valueBuilder.AddAttribute(45, "width", "18");
                                valueBuilder.AddAttribute(46, "height", "14");
                                valueBuilder.AddAttribute(47, "alt", item.Name);
                                valueBuilder.CloseElement();
                                valueBuilder.OpenElement(49, "span");
                                valueBuilder.AddContent(50, item.Name);
                                valueBuilder.CloseElement();
                                valueBuilder.CloseElement();
                            }));
                            dropDown.CloseComponent();
                        }));
                        content.CloseComponent();

                        content.OpenComponent<SfDropDownList<string, string>>(52);
                        content.AddAttribute(53, "ID", "CityListBox");
                        content.AddAttribute(54, "AllowFiltering", true);
                        content.AddAttribute(55, "FilterType", Syncfusion.Blazor.DropDowns.FilterType.Contains);
                        content.AddAttribute(56, "Placeholder", OPDictionary.GetValueOrDefault("Select City"));
                        content.AddAttribute(57, "DataSource", (IEnumerable<string>)Cities);
                        content.AddAttribute(58, "Value", SelectedCity);
                        // Writes through the SelectedCity setter, which is what makes the Save
                        // button appear.
                        content.AddAttribute(59, "ValueChanged", EventCallback.Factory.Create<string>(this, value => SelectedCity = value));
                        content.AddAttribute(60, "ValueExpression", (Expression<Func<string>>)(() => SelectedCity));
                        content.CloseComponent();

                        int decimalPlaces = Currency.DecimalPlaces;
                        // Builds a pattern with one zero per decimal place, so 2 gives "#0.00",
                        // and 0 or a negative value gives "#0".
                        string numberFormat = decimalPlaces > 0 ? "#0." + new string('0', decimalPlaces) : "#0";

                        content.OpenComponent<SfNumericTextBox<double>>(61);
                        content.AddAttribute(62, "CssClass", "e-outline");
                        content.AddAttribute(63, "ValidateDecimalOnType", true);
                        content.AddAttribute(64, "Format", numberFormat);
                        // Together with ValidateDecimalOnType, this limits typed input to the
                        // currency's number of decimals.
                        content.AddAttribute(65, "Decimals", (int?)decimalPlaces);
                        content.AddAttribute(66, "Width", "100%");
                        content.AddAttribute(67, "Min", 0d);
                        content.AddAttribute(68, "Placeholder", OPDictionary.GetValueOrDefault("Delivery Fee"));
                        content.AddAttribute(69, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Auto);
                        content.AddAttribute(70, "Value", Deliveryfee);
                        content.AddAttribute(71, "ValueChanged", EventCallback.Factory.Create<double>(this, value => Deliveryfee = value));
                        content.AddAttribute(72, "ValueExpression", (Expression<Func<double>>)(() => Deliveryfee));
                        content.CloseComponent();

                        content.CloseElement();
                    }));
                    dialog.CloseComponent();

                    dialog.OpenComponent<DialogButtons>(74);
                    dialog.AddAttribute(75, "ChildContent", (RenderFragment)(buttons =>
                    {
                        // Save is rendered only after a city has been chosen.
                        if (ShowAddButtom)
                        {
                            buttons.OpenComponent<DialogButton>(76);
                            buttons.AddAttribute(77, "IconCss", "fa-solid fa-save");
                            buttons.AddAttribute(78, "IsPrimary", true);
                            buttons.AddAttribute(79, "CssClass", "Confirm-button");
                            buttons.AddAttribute(80, "Content", _languageHelper.IsRTL ? "حفظ" : "Save");
                            // Save does not store anything itself; it opens the green confirmation
                            // box, whose action is AddProRef.
                            buttons.AddAttribute(81, "OnClick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => ShowSaveDialogBox = true));
                            buttons.CloseComponent();
                        }

                        buttons.OpenComponent<DialogButton>(82);
                        buttons.AddAttribute(83, "IconCss", "fa-solid fa-times");
                        buttons.AddAttribute(84, "CssClass", "Cancel-button");
                        buttons.AddAttribute(85, "Content", _languageHelper.IsRTL ? "إلغاء" : "Cancel");
                        // Cancel only opens the discard confirmation; the inputs are reset when
                        // the user confirms there.
                        buttons.AddAttribute(86, "OnClick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => ShowDiscardDialogBox = true));
                        buttons.CloseComponent();
                    }));
                    dialog.CloseComponent();
                }));
                builder.CloseComponent();

                builder.OpenComponent<ECommerceDialogBox>(87);
                builder.AddAttribute(88, "IconClass", "fa-solid fa-times-circle");
                // Confirming the discard runs DiscardCityBox, which hides the dialog and clears
                // the city, the fee and the Save button.
                builder.AddAttribute(89, "OnClickAction", EventCallback.Factory.Create(this, DiscardCityBox));
                builder.AddAttribute(90, "IconColor", "#e3242b");
                builder.AddAttribute(91, "IsVisible", ShowDiscardDialogBox);
                builder.AddAttribute(92, "IsVisibleChanged", EventCallback.Factory.Create<bool>(this, value => ShowDiscardDialogBox = value));
                builder.CloseComponent();

                builder.OpenComponent<ECommerceDialogBox>(94);
                builder.AddAttribute(95, "IconClass", "fa-solid fa-check-circle");
                // Confirming the save runs AddProRef with the current country, city and fee.
                builder.AddAttribute(96, "OnClickAction", EventCallback.Factory.Create(this, AddProRef));
                builder.AddAttribute(97, "IconColor", "green");
                builder.AddAttribute(98, "IsVisible", ShowSaveDialogBox);
                builder.AddAttribute(99, "IsVisibleChanged", EventCallback.Factory.Create<bool>(this, value => ShowSaveDialogBox = value));
                builder.CloseComponent();
            }

            // Emitted on every render, including before Render is true. The selectors target the
            // dialog ID AddNewLocation and the Confirm-button and Cancel-button classes set above,
            // so renaming any of these requires matching changes here.
            builder.AddMarkupContent(100, "<style>\n    button.e-control.e-btn.e-lib.e-flat.Cancel-button {\n        background: #808080 !important;\n        color: white !important;\n        border-radius: 6px;\n        font-size: 1.5rem;\n        width: 80px;\n    }\n    \n    div#AddNewLocation_dialog-header {\n        background-image: linear-gradient(to bottom right, #1D2671, #f80759);\n    }\n\n    .e-ddl.e-input-group .e-input-value, .e-ddl.e-input-group .e-input-value:focus {\n        font-size: calc(1rem + 0.5vw);\n        font-weight: bold;\n    }\n\n    .e-input-value img {\n        width: 35px;\n        height: auto;\n        margin: 7px;\n    }\n\n    .cancel-Button {\n        background-color: grey;\n        color: #ef6262;\n        border: 2px solid #e77067;\n        font-size: 1.4rem;\n        padding: 0.4rem 0.8rem;\n        box-shadow: 0px 3px 6px #00000029;\n        border-radius: 0.6rem;\n        font-weight: bold;\n    }\n\n    .content-grid {\n        display: flex;\n        grid-gap: 19px;\n        width: 97%;\n        flex-direction: column;\n        align-items: center;\n        margin: 1rem;\n    }\n\n    .AddBoxText {\n        white-space: break-spaces !important;\n    }\n\n    div#AddNewLocation_dialog-content {\n        position: relative;\n    }\n\n    button.e-control.e-btn.e-lib.e-flat.Confirm-button.e-primary {\n        background: green !important;\n        color: white !important;\n        border-radius: 6px;\n        font-size: 1.5rem;\n        width: 80px;\n    }\n\n    button.e-control.e-btn.e-lib.e-flat.Cancel-button.e-primary {\n        background: #808080 !important;\n        color: white !important;\n        border-radius: 6px;\n        font-size: 1.5rem;\n        width: 80px;\n    }\n\n    .e-dialog .e-dlg-content {\n        padding: 5px;\n    }\n\n    .heading-text {\n        color: white;\n        font-size: 2rem;\n        margin: 0;\n    }\n</style>");
        }
    }
}
