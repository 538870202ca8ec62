/*
 * Renders an authorized page at /Countries that lists stored country records in a Syncfusion grid
 * and lets users add a country, or edit its currency rate and label translations, through a
 * dialog. On initialization it loads a translation dictionary, the stored countries and the master
 * currencies. The render tree wraps everything in a Perm component, and the permission dictionary
 * it supplies decides whether editing is allowed, whether the Add toolbar appears and which dialog
 * fields are enabled. The grid's OnActionBegin event runs ActionBeginHandler, which records add or
 * edit mode for the dialog template, validates a save, calls the country service to add or update,
 * then reloads the list and refreshes the grid. Errormessage and isEdit are state shared between
 * that handler and the edit template, so the template shows whatever the handler last set.
 */
using Blazored.Toast.Services;
using EldeLin.Blazor.Shared.Components.Modals;
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.AccountingServices.Contracts;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.POSServices;
using EldeLin.Blazor.Shared.Shared;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.ViewModels.POS;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http;
using System.Threading.Tasks;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.DropDowns;
using Action = Syncfusion.Blazor.Grids.Action;
using PosCountry = EldeLin.Blazor.Shared.ViewModels.POS.Countries;

namespace EldeLin.Blazor.Shared.Administration
{
    /// <summary>
    /// Routable page that needs an authenticated user and renders inside UserMLayout. The markup is
    /// produced by the hand-written BuildRenderTree below rather than by a .razor template.
    /// </summary>
    [Authorize]
    [Layout(typeof(UserMLayout))]
    [Route("/Countries")]
    public class Countries : ComponentBase
    {
        [Inject]
        private HttpClient Http { get; set; }
        /// <summary>
        /// Catalogue of countries, read through CountriesList, that supplies names, flag images and
        /// currency codes. It feeds the add dropdown and the currency-code lookup on save. It is
        /// separate from CountryService below, whose name differs only in case.
        /// </summary>
        [Inject]
        public PosCountryService countryService { get; set; }
  
        [Inject]
        public EldeLin.Blazor.Shared.Services.Contracts.IAuthService authService { get; set; }
        [Inject]
        public ScreenExplanationView _ScreenExplanationView { get; set; }
        [Inject]
        public Blazored.Toast.Services.IToastService toastService { get; set; }
        [Inject]
        public LanguageHelper _languageHelper { get; set; }
        [Inject]
        public IDictionaryService DictionaryService { get; set; }
        /// <summary>
        /// Reads and writes the stored CountryView rows shown in the grid; every add or update goes
        /// through this service and is followed by a fresh GetCountries call.
        /// </summary>
        [Inject]
        public ICountryService CountryService { get; set; }
        [Inject]
        public ICurrencyService CurrencyService { get; set; }
        /// <summary>
        /// Receives exceptions from initialization and from the grid handler, together with the
        /// current right-to-left flag. The default instance is used only when no value is cascaded
        /// in.
        /// </summary>
        [CascadingParameter]
        public Error Error { get; set; } = new Error();
        /// <summary>
        /// Null until OnInitializedAsync assigns it. It is then replaced with a fresh list after
        /// every add, update or failed currency lookup, and is read both as the grid's DataSource
        /// and by the dropdown's exclusion filter.
        /// </summary>
        public IEnumerable<CountryView> countryViews { get; set; }
        /// <summary>
        /// Master currency list, loaded once during initialization.
        /// </summary>
        public IEnumerable<CurrencyMasterView> currenciesMasterView { get; set; }
        /// <summary>
        /// The instance created here is replaced by the component reference captured when the grid
        /// renders. Refresh and UpdateRowAsync in the handler therefore act on the grid that is
        /// actually on screen.
        /// </summary>
        public SfGrid<CountryView> CountryGrid { get; set; } = new SfGrid<CountryView>();
        public Dictionary<string, string> CDictionary { get; set; } = new Dictionary<string, string>();
        /// <summary>
        /// Looks up display text by its English key. A missing key yields null, because
        /// GetValueOrDefault returns the default for string, so that text renders as nothing.
        /// </summary>
        public string TranslateTxt(string Txt)
        {
            return CDictionary.GetValueOrDefault(Txt);
        }
        /// <summary>
        /// Stays null, so no toolbar is shown, unless the permission dictionary contains "ADD".
        /// Once set, it is not cleared on later renders.
        /// </summary>
        public List<string> ToolbarAdd { get; set; }
        /// <summary>
        /// Becomes true only after all three loads in OnInitializedAsync succeed.
        /// </summary>
        public bool value { get; set; }
        /// <summary>
        /// Chooses the dialog layout: true shows the country as a disabled text box, false shows
        /// the selectable country dropdown.
        /// </summary>
        public bool isEdit { get; set; }
        public DeleteConfirmModal DeleteConfirmation { get; set; }
        public CountryView DataToDelete { get; set; }
        public double Rate { get; set; }
        public string LabelSubUnit { get; set; } = string.Empty;
        public string Label { get; set; } = string.Empty;
        /// <summary>
        /// Validation text shown in red at the top of the edit dialog. ActionBeginHandler sets it
        /// and clears it when the dialog is cancelled.
        /// </summary>
        public string Errormessage { get; set; } = string.Empty;
        /// <summary>
        /// The three loads run one after another. If any of them throws, the remaining ones are
        /// skipped, value stays false and the exception goes to Error.ProcessError.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            try
            {


                // Replaces the empty dictionary. Until this completes, TranslateTxt returns null
                // for every key.
                this.CDictionary = await DictionaryService.GetDictionary(1374);

                // ToList materializes the service result, so the grid and the dropdown filter both
                // enumerate one in-memory list.
                countryViews = (await CountryService.GetCountries()).ToList();

           
                currenciesMasterView = (await CurrencyService.GetAllMasterCurrencies()).ToList();

                value = true;
            }
            catch (Exception ex)
            {
                await Error.ProcessError(ex, _languageHelper.IsRTL);
            }


        }
        /// <summary>
        /// Handles grid actions: sets the add/edit mode before the dialog opens, validates and
        /// persists on save, and clears the error text on cancel. Exceptions are written to the
        /// console and passed to the cascading Error handler.
        /// </summary>
        public async void ActionBeginHandler(ActionEventArgs<CountryView> Args)
        {
            try
            {
                // A row whose Id is 0 has never been saved, so the dialog offers the country
                // dropdown. Any other Id is an existing record whose country name is shown locked.
                if (Args.RequestType.Equals(Action.BeginEdit) || Args.RequestType.Equals(Action.Add))
                {
                    if(Args.Data.Id == 0)
                    {
                        this.isEdit = false;
                    }
                    else
                    {
                        this.isEdit = true;
                    }
                    
                }
                if (Args.RequestType == Action.Save)
                {
                    // Cancelling first keeps the grid from committing the row unless every check
                    // below passes. The final else branch turns it back off.
                    Args.Cancel = true;
                    // A null or empty label or subunit fails this validation.
                    if(string.IsNullOrEmpty(Args.Data.Label))
                    {
                        // The checks run in a fixed order: label, then label subunit, then
                        // country. Only the first failure's message is shown.
                        Errormessage = TranslateTxt("The Currency label is required!.");
                        Args.Cancel = true;
                        // Both calls re-render so the dialog template picks up the new
                        // Errormessage while the dialog stays open.
                        this.StateHasChanged();
                        await InvokeAsync(StateHasChanged);
                    }
                    else
                    if (string.IsNullOrEmpty(Args.Data.LabelSubUnit))
                    {
                        Errormessage = TranslateTxt("The Currency label unit is required!.");
                        Args.Cancel = true;
                        this.StateHasChanged();
                        await InvokeAsync(StateHasChanged);
                    }
                    else
                    if(Args.Data.CountryName == string.Empty)
                    {
                        Errormessage = TranslateTxt("The Country is required!.");
                        Args.Cancel = true;
                        this.StateHasChanged();
                        await InvokeAsync(StateHasChanged);
                    }
                    else
                    {
                        Args.Cancel = false;
        


                        // An "Add" action on a row with Id 0 inserts a new record. Anything else
                        // is treated as an update; for example, editing the row with Id 7 calls
                        // Update(7, data).
                        if (Args.Action == "Add" && Args.Data.Id == 0)
                        {
                         
                            // Matches the catalogue by exact, case-sensitive name. CountryName
                            // holds the catalogue Name because the dropdown maps both Value and
                            // Text to "Name".
                            var CountryCurrency = countryService.CountriesList.Where(a=>a.Name==Args.Data.CountryName).FirstOrDefault();
                            // Without a catalogue entry or a non-empty currency code, nothing is
                            // saved. The list is reloaded, the grid is refreshed and the save is
                            // cancelled before returning.
                            if (CountryCurrency == null || CountryCurrency.CurrencyCode == null || CountryCurrency.CurrencyCode==string.Empty)
                            {
                                toastService.ShowWarning(TranslateTxt("Currency code doesn't Exist"));
                                countryViews = (await CountryService.GetCountries()).ToList();
                                Args.Cancel = true;
                                await CountryGrid.Refresh();
                        
                                this.StateHasChanged();
                                await InvokeAsync(StateHasChanged);
                                return;
                            }
                            // The currency code is taken from the catalogue, not from user input.
                            Args.Data.CurrencyCode = CountryCurrency.CurrencyCode;
                            // A null result skips the reload and the success toast, but the grid
                            // is still refreshed below.
                            var result = await CountryService.Add(Args.Data);
                            if (result != null)
                            {
                                countryViews = (await CountryService.GetCountries()).ToList();
                                await CountryGrid.Refresh();
                                // Copies the new database Id into the grid's row data, so later
                                // edits of that row take the update path.
                                Args.Data.Id = result.Id;

                                toastService.ShowSuccess(TranslateTxt("Record was added successfully"));
                            }
                            await CountryGrid.Refresh();
                        }
                        else
                        {
                            // The result of Update is not checked; the list is reloaded and the
                            // success toast is shown regardless.
                            await CountryService.Update(Args.Data.Id,Args.Data);
                            countryViews = (await CountryService.GetCountries()).ToList();
                            await CountryGrid.Refresh();
                            // Writes the edited data into the grid at the row index reported by
                            // the event.
                            await CountryGrid.UpdateRowAsync(Args.RowIndex, Args.Data);
                            
                            toastService.ShowSuccess(TranslateTxt("Record was Updated successfully"));
                        }
                    }

                }
                if (Args.RequestType == Action.Cancel)
                {
                    // Clearing on cancel means the next dialog does not open with stale validation
                    // text.
                    Errormessage = string.Empty;
                }


            }
            catch (Exception ex)
            {
                // Writes the message to the console before handing the exception to the cascading
                // Error handler.
                Console.WriteLine("Error:" + ex.Message);
                await Error.ProcessError(ex, _languageHelper.IsRTL);
            }
        }

        /// <summary>
        /// Hand-built render tree. Each sequence number is a constant tied to one call site, so
        /// numbers such as 148 and 149 may follow 5 without gaps mattering for diffing. The Perm
        /// component, given screen code "CONT", passes its permission dictionary to
        /// BuildPermContent. The trailing style block sets the margin of the .col rows used in the
        /// dialog.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "h2");
            builder.AddContent(1, TranslateTxt("Countries"));
            builder.CloseElement();
            builder.AddMarkupContent(2, "\n");
            builder.OpenComponent<Perm>(3);
            builder.AddAttribute(4, "ScreenCode", "CONT");
            builder.AddAttribute(5, "ChildContent", (RenderFragment<Dictionary<string, string>>)(Perms => permBuilder => BuildPermContent(permBuilder, Perms)));
            builder.CloseComponent();
            builder.AddMarkupContent(148, "\n");
            builder.AddMarkupContent(149, "<style>\n    .col {\n        margin: 1.2rem 0 !important;\n    }\n</style>");
        }

        /// <summary>
        /// canEdit is true when either edit permission is present. For example, a user holding only
        /// EditCurrencyLabels sees the hint and the edit column and can open the dialog, but the
        /// rate box is disabled.
        /// </summary>
        private void BuildPermContent(RenderTreeBuilder builder, Dictionary<string, string> Perms)
        {
            bool canEdit = Perms.ContainsKey("EditCurrencyRate") || Perms.ContainsKey("EditCurrencyLabels");
            if (canEdit)
            {
                builder.OpenElement(6, "h4");
                builder.AddContent(7, TranslateTxt("Double click to edit the currency rate, label and label subunit in Arabic."));
                builder.CloseElement();
            }
            if (Perms.ContainsKey("ADD"))
            {
                ToolbarAdd = new List<string>() { "Add" };
            }
            builder.OpenComponent<SfGrid<CountryView>>(8);
            builder.AddAttribute(9, "AllowResizing", true);
            builder.AddAttribute(10, "DataSource", countryViews);
            builder.AddAttribute(11, "AllowPaging", true);
            builder.AddAttribute(12, "Toolbar", ToolbarAdd);
            builder.AddAttribute(13, "ChildContent", (RenderFragment)(gridBuilder => BuildGridContent(gridBuilder, Perms, canEdit)));
            // After the grid renders, this capture stores the live grid instance in CountryGrid.
            builder.AddComponentReferenceCapture(147, grid => CountryGrid = (SfGrid<CountryView>)grid);
            builder.CloseComponent();
        }

        /// <summary>
        /// Configures dialog editing, paging, events and columns. Adding is always allowed at grid
        /// level; only the Add toolbar button depends on the ADD permission. Editing follows
        /// canEdit. Paging shows 10 rows, with 5 page links and a choice of 5, 10, 20, 50 or all
        /// rows per page.
        /// </summary>
        private void BuildGridContent(RenderTreeBuilder builder, Dictionary<string, string> Perms, bool canEdit)
        {
            builder.OpenComponent<GridEditSettings>(14);
            builder.AddAttribute(15, "Mode", EditMode.Dialog);
            builder.AddAttribute(16, "AllowAdding", true);
            builder.AddAttribute(17, "AllowEditing", canEdit);
            // The template context is cast to CountryView; every dialog input binds to that
            // instance.
            builder.AddAttribute(18, "Template", (RenderFragment<object>)(context => templateBuilder => BuildEditTemplate(templateBuilder, context as CountryView, Perms)));
            builder.CloseComponent();
            builder.AddMarkupContent(118, "\n        ");
            builder.OpenComponent<GridPageSettings>(119);
            builder.AddAttribute(120, "PageCount", 5);
            builder.AddAttribute(121, "PageSize", 10);
            builder.AddAttribute(122, "PageSizes", new string[] { "5", "10", "20", "50", "All" });
            builder.CloseComponent();
            builder.AddMarkupContent(123, "\n        ");
            builder.OpenComponent<GridEvents<CountryView>>(124);
            // Every grid action (begin edit, add, save, cancel) is routed through
            // ActionBeginHandler before the grid applies it.
            builder.AddAttribute(125, "OnActionBegin", EventCallback.Factory.Create<ActionEventArgs<CountryView>>(this, ActionBeginHandler));
            builder.CloseComponent();
            builder.AddMarkupContent(126, "\n        ");
            builder.OpenComponent<GridColumns>(127);
            builder.AddAttribute(128, "ChildContent", (RenderFragment)(columnsBuilder => BuildColumns(columnsBuilder, canEdit)));
            builder.CloseComponent();
        }

        /// <summary>
        /// Builds the dialog body in order: the error line if any, then the country (locked text or
        /// dropdown, depending on isEdit), then rate, label and label subunit. Each ValueChanged
        /// lambda writes straight into the country object passed in.
        /// </summary>
        private void BuildEditTemplate(RenderTreeBuilder builder, CountryView country, Dictionary<string, string> Perms)
        {
            if (!string.IsNullOrEmpty(Errormessage))
            {
                builder.OpenElement(19, "div");
                builder.AddAttribute(20, "class", "row ");
                builder.OpenElement(21, "label");
                builder.AddAttribute(22, "style", "color:red;");
                builder.OpenElement(23, "b");
                builder.AddContent(24, Errormessage);
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }
            if (isEdit)
            {
                builder.OpenElement(25, "div");
                builder.AddAttribute(26, "class", "row ");
                builder.OpenElement(27, "div");
                builder.AddAttribute(28, "class", "col");
                builder.OpenElement(29, "label");
                builder.AddContent(30, TranslateTxt("Country"));
                builder.CloseElement();
                builder.AddMarkupContent(31, "\n                                ");
                builder.OpenComponent<SfTextBox>(32);
                builder.AddAttribute(33, "ID", "Country");
                builder.AddAttribute(34, "Enabled", false);
                builder.AddAttribute(35, "Value", country.CountryName);
                builder.AddAttribute(36, "ValueChanged", EventCallback.Factory.Create<string>(this, (string newValue) => { country.CountryName = newValue; }));
                builder.AddAttribute(37, "ValueExpression", (Expression<Func<string>>)(() => country.CountryName));
                builder.CloseComponent();
                builder.CloseElement();
                builder.CloseElement();
            }
            else
            {
                builder.OpenElement(38, "div");
                builder.AddAttribute(39, "class", "row ");
                builder.OpenElement(40, "div");
                builder.AddAttribute(41, "class", "col");
                builder.OpenComponent<SfDropDownList<string, PosCountry>>(42);
                builder.AddAttribute(43, "ID", "CountryListBox");
                builder.AddAttribute(44, "AllowFiltering", true);
                builder.AddAttribute(45, "FilterType", Syncfusion.Blazor.DropDowns.FilterType.Contains);
                builder.AddAttribute(46, "Placeholder", TranslateTxt("Select Country"));
                // Rebuilt on each render. It offers only catalogue countries that have no stored
                // row, comparing names in upper case; for example, a stored "France" hides the
                // catalogue entry "FRANCE".
                builder.AddAttribute(47, "DataSource", countryService.CountriesList.Where(a => !countryViews.Any(b => b.CountryName.ToUpper() == a.Name.ToUpper())).ToList());
                builder.AddAttribute(48, "Value", country.CountryName);
                builder.AddAttribute(49, "ValueChanged", EventCallback.Factory.Create<string>(this, (string newValue) => { country.CountryName = newValue; }));
                builder.AddAttribute(50, "ValueExpression", (Expression<Func<string>>)(() => country.CountryName));
                builder.AddAttribute(51, "ChildContent", (RenderFragment)(dropDownBuilder =>
                {
                    dropDownBuilder.OpenComponent<DropDownListFieldSettings>(52);
                    // Value and Text both map to Name, so choosing an item stores the catalogue
                    // Name in CountryName.
                    dropDownBuilder.AddAttribute(53, "Value", "Name");
                    dropDownBuilder.AddAttribute(54, "Text", "Name");
                    dropDownBuilder.CloseComponent();
                    dropDownBuilder.AddMarkupContent(55, "\n                                    ");
                    dropDownBuilder.OpenComponent<DropDownListTemplates<PosCountry>>(56);
                    // Dropdown items show a 16×12 flag image before the country name.
                    dropDownBuilder.AddAttribute(57, "ItemTemplate", (RenderFragment<PosCountry>)(CountriesContext => itemBuilder =>
                    {
                        itemBuilder.OpenElement(58, "div");
                        itemBuilder.OpenElement(59, "img");
                        itemBuilder.AddAttribute(60, "src", CountriesContext.CountryImage);
                        itemBuilder.AddAttribute(61, "width", "16");
                        itemBuilder.AddAttribute(62, "height", "12");
                        itemBuilder.AddAttribute(63, "alt", CountriesContext.Name);
                        itemBuilder.CloseElement();
                        itemBuilder.AddMarkupContent(64, "\n                                                ");
                        itemBuilder.OpenElement(65, "span");
                        itemBuilder.AddContent(66, CountriesContext.Name);
                        itemBuilder.CloseElement();
                        itemBuilder.CloseElement();
                    }));
                    // The selected value shows a slightly larger 18×14 flag beside the name.
                    dropDownBuilder.AddAttribute(67, "ValueTemplate", (RenderFragment<PosCountry>)(CountriesContext => valueBuilder =>
                    {
                        valueBuilder.OpenElement(68, "div");
                        valueBuilder.OpenElement(69, "img");
                        valueBuilder.AddAttribute(70, "src", CountriesContext.CountryImage);
                        valueBuilder.AddAttribute(71, "width", "18");
                        valueBuilder.AddAttribute(72, "height", "14");
                        valueBuilder.AddAttribute(73, "alt", CountriesContext.Name);
                        valueBuilder.CloseElement();
                        valueBuilder.AddMarkupContent(74, "\n                                                ");
                        valueBuilder.OpenElement(75, "span");
                        valueBuilder.AddContent(76, CountriesContext.Name);
                        valueBuilder.CloseElement();
                        valueBuilder.CloseElement();
                    }));
                    dropDownBuilder.CloseComponent();
                }));
                builder.CloseComponent();
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.OpenElement(77, "div");
            builder.AddAttribute(78, "class", "row");
            builder.OpenElement(79, "div");
            builder.AddAttribute(80, "class", "col");
            builder.OpenElement(81, "label");
            builder.AddContent(82, TranslateTxt("Enter the Rate with respect to the base unit currency (Bahrain)."));
            builder.CloseElement();
            builder.AddMarkupContent(83, "\n                            ");
            // Nullable decimal rate with a minimum of 0, editable only with the EditCurrencyRate
            // permission.
            builder.OpenComponent<SfNumericTextBox<decimal?>>(84);
            builder.AddAttribute(85, "ID", "rate");
            builder.AddAttribute(86, "Enabled", Perms.ContainsKey("EditCurrencyRate"));
            builder.AddAttribute(87, "Min", (decimal?)0m);
            builder.AddAttribute(88, "Value", country.Rate);
            builder.AddAttribute(89, "ValueChanged", EventCallback.Factory.Create<decimal?>(this, (decimal? newValue) => { country.Rate = newValue; }));
            builder.AddAttribute(90, "ValueExpression", (Expression<Func<decimal?>>)(() => country.Rate));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.OpenElement(91, "div");
            builder.AddAttribute(92, "class", "row ");
            builder.OpenElement(93, "div");
            builder.AddAttribute(94, "class", "col");
            builder.OpenElement(95, "label");
            builder.AddContent(96, TranslateTxt("Enter the arabic translation for Label."));
            builder.CloseElement();
            builder.AddMarkupContent(97, "\n                            ");
            builder.OpenComponent<SfTextBox>(98);
            builder.AddAttribute(99, "ID", "Labelname");
            // Label and label subunit inputs are enabled only with the EditCurrencyLabels
            // permission.
            builder.AddAttribute(100, "Enabled", Perms.ContainsKey("EditCurrencyLabels"));
            builder.AddAttribute(101, "Value", country.Label);
            builder.AddAttribute(102, "ValueChanged", EventCallback.Factory.Create<string>(this, (string newValue) => { country.Label = newValue; }));
            builder.AddAttribute(103, "ValueExpression", (Expression<Func<string>>)(() => country.Label));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(104, "\n                    ");
            builder.OpenElement(105, "div");
            builder.AddAttribute(106, "class", "row ");
            builder.OpenElement(107, "div");
            builder.AddAttribute(108, "class", "col");
            builder.OpenElement(109, "label");
            builder.AddContent(110, TranslateTxt("Enter the arabic translation for Label Sub Unit."));
            builder.CloseElement();
            builder.AddMarkupContent(111, "\n                            ");
            builder.OpenComponent<SfTextBox>(112);
            builder.AddAttribute(113, "ID", "LabelSubUnit");
            builder.AddAttribute(114, "Enabled", Perms.ContainsKey("EditCurrencyLabels"));
            builder.AddAttribute(115, "Value", country.LabelSubUnit);
            builder.AddAttribute(116, "ValueChanged", EventCallback.Factory.Create<string>(this, (string newValue) => { country.LabelSubUnit = newValue; }));
            builder.AddAttribute(117, "ValueExpression", (Expression<Func<string>>)(() => country.LabelSubUnit));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Defines a hidden, non-editable Id column and a required CountryName column. The
        /// Operations column holds a single Edit command button and is added only when canEdit is
        /// true.
        /// </summary>
        private void BuildColumns(RenderTreeBuilder builder, bool canEdit)
        {
            builder.OpenComponent<GridColumn>(129);
            builder.AddAttribute(130, "Field", "Id");
            builder.AddAttribute(131, "HeaderText", "Id");
            builder.AddAttribute(132, "Visible", false);
            builder.AddAttribute(133, "AllowEditing", false);
            builder.CloseComponent();
            builder.AddMarkupContent(134, "\n            ");
            builder.OpenComponent<GridColumn>(135);
            builder.AddAttribute(136, "Field", "CountryName");
            builder.AddAttribute(137, "HeaderText", TranslateTxt("Country Name"));
            builder.AddAttribute(138, "ValidationRules", new ValidationRules { Required = true });
            builder.CloseComponent();
            if (canEdit)
            {
                builder.OpenComponent<GridColumn>(139);
                builder.AddAttribute(140, "HeaderText", TranslateTxt("Operations"));
                builder.AddAttribute(141, "ChildContent", (RenderFragment)(commandsBuilder =>
                {
                    commandsBuilder.OpenComponent<GridCommandColumns>(142);
                    commandsBuilder.AddAttribute(143, "ChildContent", (RenderFragment)(commandBuilder =>
                    {
                        commandBuilder.OpenComponent<GridCommandColumn>(144);
                        commandBuilder.AddAttribute(145, "Type", CommandButtonType.Edit);
                        commandBuilder.AddAttribute(146, "ButtonOption", new CommandButtonOptions() { IconCss = "e-icons e-edit", CssClass = "e-flat" });
                        commandBuilder.CloseComponent();
                    }));
                    commandsBuilder.CloseComponent();
                }));
                builder.CloseComponent();
            }
        }
    }
}
