/*
 * Renders a page that lists currencies in a paged grid with their denominations, and lets users
 * who hold the EDIT permission change those denominations in a modal dialog. OnInitializedAsync
 * loads the currencies and the text dictionary, then sets IsRender, which gates all rendering of
 * the page body. Editing works on copies: EditCurrency builds a working copy (SelectedCurrency)
 * that the dialog binds to, and a snapshot (TempSelectedCurrency) that a confirmed Discard
 * restores from. Every edit calls Changehappend, and its ChangeOccured flag switches the dialog
 * footer between a single Close button and Discard/Save. SaveDenomination sends the working copy
 * to the service and writes the returned denominations into the matching grid row.
 */
using static EldeLin.Blazor.Shared.Components.inputs.MdButton;
using EldeLin.Blazor.Shared.Components.Layouts;
using EldeLin.Blazor.Shared.Components.Tables;
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels.POS;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Newtonsoft.Json.Linq;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Navigations;
using Blazored.Toast.Services;
using System.Security.Claims;
using EldeLin.Blazor.Shared.Services.POSServices;
using Syncfusion.Blazor.DropDowns;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace EldeLin.Blazor.Shared.PointofSales.Components
{
    [Authorize]
    public class CurrencyDenominations : ComponentBase
    {
        /// <summary>
        /// Chooses the breadcrumb URL and the page title in BuildTopLeft. It defaults to "POS" when
        /// the parent passes nothing.
        /// </summary>
        [Parameter]
        public string Module { get; set; }= "POS";
        [Inject]
        public NavigationManager NavigationManager { get; set; }
        [Inject]
        public IDictionaryService dictionaryService { get; set; }
        [Inject]
        public CurrencyDenominationService currencyDenominationService { get; set; }
        [Inject]
        public IToastService toastService { get; set; }
        [Inject]
        public helper.LanguageHelper _languageHelper { get; set; }
        public CompanyCurrencyView CurrencyFormat { get; set; } = new CompanyCurrencyView();
        public Dictionary<string, string> langDictionary { get; set; } = new Dictionary<string, string>();
        /// <summary>
        /// The instance created here is replaced by the reference capture in BuildCurrencyGrid once
        /// the grid renders, so Refresh calls in SaveDenomination and Cancel act on the rendered
        /// grid.
        /// </summary>
        public SfGrid<CurrencyView> CurrencyGrid { get; set; } = new SfGrid<CurrencyView>();
        public List<CurrencyView> PosCurrencies { get; set; } = new List<CurrencyView>();
        /// <summary>
        /// Bound to the dialog's Visible attribute, and written back through VisibleChanged, so
        /// setting it to true opens the edit dialog on the next render.
        /// </summary>
        bool ShowCurrencyDialogBox { get; set; }
        /// <summary>
        /// Working copy that the dialog inputs write into; grid rows are only changed from it after
        /// a successful save.
        /// </summary>
        public CurrencyView SelectedCurrency { get; set; } = new CurrencyView();
        /// <summary>
        /// Snapshot taken when the dialog opens; ConfirmClearDenomination rebuilds SelectedCurrency
        /// from it.
        /// </summary>
        public CurrencyView TempSelectedCurrency { get; set; } = new CurrencyView();
        /// <summary>
        /// Set by every edit path and cleared after a save or a discard; BuildDialogFooter reads it
        /// to pick which buttons to show.
        /// </summary>
        public bool ChangeOccured { get; set; }
        public bool ShowDiscardDialogBox { get; set; }
        /// <summary>
        /// The text is used as a dictionary key in BuildDiscardDialog, so the dictionary must
        /// contain this exact string or the indexer throws.
        /// </summary>
        public string ConfirmationMessage { get; set; } = "Are You Sure? You Want To Discard The Changes.";
        /// <summary>
        /// Stays false until OnInitializedAsync has loaded the data; BuildPermittedContent renders
        /// nothing while it is false.
        /// </summary>
        public bool IsRender { get; set; } = false;
        /// <summary>
        /// Options for each row's unit dropdown: the currency's main label and its sub-unit label.
        /// The list is rebuilt on each EditCurrency call.
        /// </summary>
        List<CurrencyLabel> CurrencyLabelData = new List<CurrencyLabel>();

        /// <summary>
        /// Emitted as raw markup after the permission wrapper in BuildRenderTree, so the classes
        /// below apply to the grid, the dialog and the buttons.
        /// </summary>
        private const string PageStyles = @"<style>

    .header {
        border-bottom: 1px solid #f96b0152 !important;
        background-color: #f5f6fa !important;
    }

    .not-available i {
        color: red;
        padding: 0 8px;
        font-size: 1.7rem;
    }

    .not-available h4 {
        font-weight: normal;
        margin: 0;
        color: red;
        font-weight: 500;
    }

    .white-button {
        background-color: white;
        color: #2699FB;
        font-size: 1.4rem;
        box-shadow: 0px 3px 6px #00000029;
        border: 1px solid #BCE0FD;
        border-radius: 5px;
        padding: 0.4rem 1rem;
        font-weight: bold;
    }

        .white-button:hover {
            background-color: #eaf6ff;
        }

    .blue-button {
        background-color: #2699FB;
        color: white;
        border: none;
        font-size: 1.4rem;
        padding: 0.4rem 1.4rem;
        box-shadow: 0px 3px 6px #00000029;
        border-radius: 0.6rem;
        font-weight: bold;
    }

        .blue-button:hover {
            background-color: #0062b5;
            color: white !important
        }

    .property {
        flex: 0 0 auto;
        width: 35%;
        font-size: 1.2rem;
        text-align: left;
    }

    .delete {
        font-size: 2.5rem;
    }

    .HeadingTitle {
        font-weight: bold;
        color: #606060;
        padding: 1rem 0.5rem;
        margin: 0;
    }

    .title {
        font-weight: bold;
        color: #606060;
        margin: 0;
        padding: 0;
    }

    .transparent {
        background-color: transparent;
        color: black;
        font-size: 2rem;
        margin-right: 10px;
    }

        .transparent:hover {
            color: white;
        }

</style>";

        /// <summary>
        /// Loads all data the page needs before the first full render. The gate flag is set last,
        /// so the body never renders with a half-loaded dictionary.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            CurrencyFormat = await this.currencyDenominationService.GetCompanyCurrrency();
            var posCurrencies = await this.currencyDenominationService.GetPosCurrencies();
            PosCurrencies = posCurrencies.ToList();
            foreach (var c in PosCurrencies)
            {
                // Sorts each currency's denominations ascending by value, so the grid shows them
                // in order, e.g. 10, 1, 5 becomes 1, 5, 10. The null-conditional leaves a null
                // list as null.
                c.PosCurrencyDenominations = c.PosCurrencyDenominations?.OrderBy(v => v.DenominationValue).ToList();
            }
            // Every label on the page is looked up in this dictionary by its English text.
            this.langDictionary = await dictionaryService.GetDictionary(307);
            IsRender = true;

        }
        /// <summary>
        /// Opens the edit dialog for one grid row. Both copies get their own lists built from Clone
        /// of each denomination, so dialog edits go into those lists and not into the grid row's
        /// list.
        /// </summary>
        public void EditCurrency(CurrencyView recordClickEventArgs)
        {
            SelectedCurrency = new CurrencyView();
            TempSelectedCurrency = new CurrencyView();
            CurrencyLabelData = new List<CurrencyLabel>();
            this.SelectedCurrency = recordClickEventArgs.Clone();
            // A null denominations list becomes an empty list here. This lets the dialog read
            // Count and loop over the list without null checks.
            this.SelectedCurrency.PosCurrencyDenominations = recordClickEventArgs.PosCurrencyDenominations?.Select(v => v.Clone()).ToList() ?? new List<PosCurrencyDenominationView>();


            this.TempSelectedCurrency = SelectedCurrency.Clone();
            // The snapshot is cloned item by item from the working copy, so later edits to working
            // items do not reach the snapshot.
            this.TempSelectedCurrency.PosCurrencyDenominations = this.SelectedCurrency.PosCurrencyDenominations == null ? new List<PosCurrencyDenominationView>() : this.SelectedCurrency.PosCurrencyDenominations.Select(v=>v.Clone()).ToList() ;
            

            // Empty labels are skipped, so the dropdown holds zero, one or two options, e.g. only
            // the main label when no sub-unit label is set.
            if (!string.IsNullOrEmpty( this.SelectedCurrency.Label ))
            {
                CurrencyLabelData.Add(new CurrencyLabel()
                {
                    label = this.SelectedCurrency.Label
                });
            }
            if(!string.IsNullOrEmpty(this.SelectedCurrency.LabelSubUnit))
            {
                CurrencyLabelData.Add(new CurrencyLabel()
                {
                    label = this.SelectedCurrency.LabelSubUnit
                });
            }
            this.ShowCurrencyDialogBox = true;
        }
        /// <summary>
        /// Called by the add and remove actions, by the numeric input's OnInput and by the unit
        /// dropdown's ValueChange, so any edit turns on the Discard/Save footer.
        /// </summary>
        public void Changehappend()
        {
            this.ChangeOccured = true;
        }
        /// <summary>
        /// Appends a blank row with Id 0, value 0 and the currency's main label as its unit. The
        /// row is dropped at save if its value is still 0, because SaveDenomination keeps only
        /// values above zero.
        /// </summary>
        public void AddNewDenomination()
        {
            Changehappend();
            if (SelectedCurrency.PosCurrencyDenominations == null)
            {
                SelectedCurrency.PosCurrencyDenominations = new List<PosCurrencyDenominationView>();
            }
            this.SelectedCurrency.PosCurrencyDenominations.Add(new PosCurrencyDenominationView()
            {
                Id = 0,
                PosCurrenciesId = SelectedCurrency.Id,
                DenominationValue = 0,
                DenominationUnit = SelectedCurrency.Label
            });
        }
        /// <summary>
        /// Removes the row by reference from the working list only. The grid row keeps the
        /// denomination until a save succeeds.
        /// </summary>
        public void RemoveDenomination(PosCurrencyDenominationView line)
        {
            Changehappend();
            this.SelectedCurrency.PosCurrencyDenominations?.Remove(line);
        }
        /// <summary>
        /// Saves the working copy, then updates only the matching grid row from the server result.
        /// On a null result the grid row keeps its previous denominations, the dialog stays open
        /// with its edits and an error toast shows.
        /// </summary>
        public async void SaveDenomination()
        {
            // Drops rows whose value is not above zero before sending, e.g. values 0, 5 and 10
            // send only 5 and 10. The filtered list also replaces the working list the dialog
            // shows.
            SelectedCurrency.PosCurrencyDenominations = SelectedCurrency.PosCurrencyDenominations?.Where(v => v.DenominationValue > 0).ToList();
            // The currency Id is passed along with the working copy; a null result is treated as
            // failure.
            var res = await currencyDenominationService.AddorUpdateDenominations(SelectedCurrency, SelectedCurrency.Id);
            if (res == null)
            {
                this.StateHasChanged();
                toastService.ShowError(langDictionary.GetValueOrDefault("Changes Could Not Be Saved") ?? "Changes Could Not Be Saved");
                return;
            }
            if (res != null)
            {
                // Only the row with the same Id gets the server's list. That list is taken as
                // returned, with no ascending sort like the one in OnInitializedAsync.
                PosCurrencies.FirstOrDefault(v => v.Id == SelectedCurrency.Id).PosCurrencyDenominations = res.PosCurrencyDenominations?.ToList() ;
            }
            // Refreshes the captured grid so the row's denominations cell re-renders with the new
            // list before the dialog closes.
            await CurrencyGrid.Refresh();
            this.ChangeOccured = false;
            this.ShowCurrencyDialogBox = false;
            this.StateHasChanged();
            toastService.ShowSuccess(langDictionary.GetValueOrDefault("Changes Have Been Saved Successfully"));

        }
        /// <summary>
        /// Only opens the confirmation box. Nothing is restored until the user confirms through
        /// ConfirmClearDenomination.
        /// </summary>
        public void ClearDenomination()
        {
            this.ConfirmationMessage = "Are You Sure? You Want To Discard The Changes.";
            this.ShowDiscardDialogBox = true;
        }
        public void ConfirmClearDenomination()
        {
            // Restores the working copy from the snapshot with newly cloned items, so the snapshot
            // stays unchanged and Discard can be used again in the same session.
            this.SelectedCurrency = TempSelectedCurrency.Clone();
            this.SelectedCurrency.PosCurrencyDenominations = TempSelectedCurrency.PosCurrencyDenominations == null ? new List<PosCurrencyDenominationView>() : this.TempSelectedCurrency.PosCurrencyDenominations.Select(v=>v.Clone()).ToList()  ;
            this.StateHasChanged();
            // Clearing the flag switches the footer back to the single Close button.
            this.ChangeOccured = false;
        }
        /// <summary>
        /// Formats each value with the standard "N" format and the currency's decimal places, then
        /// joins them in brackets. For example, values 0.5 and 1000 with 2 places give "[0.50,
        /// 1,000.00]" under a culture that uses commas for thousands. An empty list gives "[]".
        /// </summary>
        public string FormatCurrencyDenominations(List<PosCurrencyDenominationView> currencyDenominations,int DecimalPlaces)
        {
            var format = $"N{DecimalPlaces}";

            // List to store formatted denominations
            var formattedDenominations = new List<string>();

            // Format each value and add it to the list
            foreach (var denomination in currencyDenominations)
            {
                string formattedValue = denomination.DenominationValue.ToString(format);
                formattedDenominations.Add(formattedValue);
            }

            // Join the formatted values into a comma-separated string
            var result = string.Join(", ", formattedDenominations);

            // Surround with square brackets
            result = "[" + result + "]";
            return result;
        }

        /// <summary>
        /// Closes the dialog without touching SelectedCurrency. The grid rows were never edited
        /// directly, and the next EditCurrency rebuilds both copies. This handler is only reachable
        /// while ChangeOccured is false.
        /// </summary>
        public async void Cancel()
        {
            await CurrencyGrid.Refresh();
            this.ShowCurrencyDialogBox = false;
            this.StateHasChanged();
        }

        /// <summary>
        /// Wraps the page in the Perm component, which receives a screen code and redirects to "/"
        /// when access is refused. The component passes a permissions dictionary to the child
        /// content. Sequence numbers in this and the other builders are fixed constants that the
        /// renderer uses to match elements between renders, so each must stay unique and unchanged.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Perm>(0);
            builder.AddAttribute(1, "Redirect", true);
            builder.AddAttribute(2, "RedirectRoute", "/");
            builder.AddAttribute(3, "ScreenCode", "YPGER");
            // The permissions dictionary passed in by Perm goes to BuildPermittedContent, which
            // decides whether the Actions column appears.
            builder.AddAttribute(4, "ChildContent", (RenderFragment<Dictionary<string, string>>)(perms => content => BuildPermittedContent(content, perms)));
            builder.CloseComponent();
            builder.AddMarkupContent(190, "\n\n");
            builder.AddMarkupContent(191, PageStyles);
        }

        /// <summary>
        /// Builds the page layout, the grid and both dialogs. The dialogs are added after the
        /// layout so they render as siblings of it.
        /// </summary>
        private void BuildPermittedContent(RenderTreeBuilder builder, Dictionary<string, string> perms)
        {
            // Only the presence of the key matters, not its value: with an "EDIT" entry the grid
            // gets its Edit button column.
            bool canEdit = perms.ContainsKey("EDIT");
            // Returns early until initialization finishes, so no dictionary lookup runs on an
            // empty dictionary.
            if (!IsRender || langDictionary == null)
            {
                return;
            }
            builder.OpenComponent<PageTemplate>(5);
            builder.AddAttribute(6, "BodyPadding", "1rem");
            builder.AddAttribute(7, "TopLeft", (RenderFragment)BuildTopLeft);
            builder.AddAttribute(28, "BottomLeft", (RenderFragment)BuildBottomLeft);
            builder.AddAttribute(42, "ChildContent", (RenderFragment)(content => BuildCurrencyGrid(content, canEdit)));
            builder.CloseComponent();
            BuildCurrencyDialog(builder);
            BuildDiscardDialog(builder);
        }

        private void BuildTopLeft(RenderTreeBuilder builder)
        {
            // Maps Module to a route: "POS" gives "./Pos/CurrencyDenominations", "ECOM" gives
            // "./ECom/CurrencyDenominations", and any other value, including null, gives
            // "./Acc/CurrencyDenominations". The title string on the next line follows the same
            // three cases.
            string url = Module == "POS" ? "./Pos/CurrencyDenominations" : Module == "ECOM" ? "./ECom/CurrencyDenominations" : "./Acc/CurrencyDenominations";
            string urlName = Module == "POS" ? "Point-of-Sales Currency Denominations" : Module == "ECOM" ? "ECommerce Currency Denominations" : "ECommerce & Point-of-Sales Currency Denominations";
            string shortUrlName = "Currency Denominations";

            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "d-flex flex-column gap-1");
            builder.OpenComponent<SfBreadcrumb>(10);
            builder.AddAttribute(11, "ChildContent", (RenderFragment)(items =>
            {
                items.OpenComponent<BreadcrumbItems>(12);
                items.AddAttribute(13, "ChildContent", (RenderFragment)(item =>
                {
                    item.OpenComponent<BreadcrumbItem>(14);
                    // A right-to-left layout shows a fixed right-to-left text in place of "Home";
                    // it does not come from the dictionary.
                    item.AddAttribute(15, "Text", _languageHelper.IsRTL ? "الصفحة الرئسية" : "Home");
                    item.AddAttribute(16, "IconCss", "e-icons e-home");
                    item.AddAttribute(17, "Url", "/");
                    item.CloseComponent();
                    item.AddMarkupContent(18, "\n");
                    item.OpenComponent<BreadcrumbItem>(19);
                    // GetValueOrDefault gives null for a missing key, so the crumb shows no text
                    // instead of throwing.
                    item.AddAttribute(20, "Text", langDictionary.GetValueOrDefault(shortUrlName));
                    item.AddAttribute(21, "Url", url);
                    item.CloseComponent();
                }));
                items.CloseComponent();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(22, "\n\n\n");
            builder.OpenComponent<EldeLin.Blazor.Shared.Components.Layouts.Title>(23);
            builder.AddAttribute(24, "ChildContent", (RenderFragment)(title =>
            {
                title.OpenElement(25, "h1");
                title.AddAttribute(26, "class", "fw-bold");
                title.AddContent(27, langDictionary.GetValueOrDefault(urlName));
                title.CloseElement();
            }));
            builder.CloseComponent();
            builder.CloseElement();
        }

        /// <summary>
        /// Shows two fixed info lines under the title. Both use the dictionary indexer, so those
        /// exact keys must exist.
        /// </summary>
        private void BuildBottomLeft(RenderTreeBuilder builder)
        {
            builder.OpenElement(29, "div");
            builder.AddAttribute(30, "class", "d-flex flex-column gap-4");
            builder.OpenElement(31, "h2");
            builder.AddAttribute(32, "class", "title");
            builder.AddAttribute(33, "style", "font-weight: normal;");
            builder.AddMarkupContent(34, "<i class=\"fa-solid fa-money-bill\" aria-hidden=\"true\"></i> ");
            builder.AddContent(35, langDictionary["View and Update Your Currency Denominations for Unmatched Efficiency!"]);
            builder.CloseElement();
            builder.AddMarkupContent(36, "\n\n");
            builder.OpenElement(37, "h2");
            builder.AddAttribute(38, "class", "title");
            builder.AddAttribute(39, "style", "font-weight: normal;");
            builder.AddMarkupContent(40, "<i style=\"color: #ffb818\" class=\"fa-solid fa-warning\" aria-hidden=\"true\"></i> ");
            builder.AddContent(41, langDictionary["For any update in the currency listing, please refer to POS Downloads"]);
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Binds the grid directly to PosCurrencies. SaveDenomination changes a row inside that
        /// list and then calls Refresh to redraw it.
        /// </summary>
        private void BuildCurrencyGrid(RenderTreeBuilder builder, bool canEdit)
        {
            builder.OpenElement(43, "div");
            builder.AddAttribute(44, "class", " d-flex justify-content-between");
            builder.OpenComponent<SfGrid<CurrencyView>>(45);
            builder.AddAttribute(46, "DataSource", PosCurrencies);
            builder.AddAttribute(47, "Height", "100%");
            builder.AddAttribute(48, "AllowPaging", true);
            builder.AddAttribute(49, "ChildContent", (RenderFragment)(grid =>
            {
                grid.OpenComponent<GridPageSettings>(50);
                grid.CloseComponent();
                grid.AddMarkupContent(51, "\n");
                grid.OpenComponent<GridColumns>(52);
                grid.AddAttribute(53, "ChildContent", (RenderFragment)(columns => BuildGridColumns(columns, canEdit)));
                grid.CloseComponent();
            }));
            // Stores the rendered grid instance in CurrencyGrid on each render, replacing the
            // placeholder created with the field.
            builder.AddComponentReferenceCapture(91, value => CurrencyGrid = (SfGrid<CurrencyView>)value);
            builder.CloseComponent();
            builder.CloseElement();
        }

        /// <summary>
        /// Builds the columns: a hidden Id key column, then name, denominations and, with EDIT
        /// permission, an actions column.
        /// </summary>
        private void BuildGridColumns(RenderTreeBuilder builder, bool canEdit)
        {
            // The hidden Id column is marked as the primary key, which the grid uses to identify
            // rows.
            builder.OpenComponent<GridColumn>(54);
            builder.AddAttribute(55, "Field", "Id");
            builder.AddAttribute(56, "IsPrimaryKey", true);
            builder.AddAttribute(57, "Visible", false);
            builder.CloseComponent();
            builder.AddMarkupContent(58, "\n");

            builder.OpenComponent<GridColumn>(59);
            builder.AddAttribute(60, "HeaderText", langDictionary["Currency Name"]);
            // The template context is the row object; it is cast to CurrencyView to read the full
            // name and the short name.
            builder.AddAttribute(61, "Template", (RenderFragment<object>)(context => cell =>
            {
                var currency = context as CurrencyView;
                cell.OpenElement(62, "h4");
                cell.AddAttribute(63, "style", "font-weight: normal;");
                cell.AddContent(64, currency.CurrencyFullName);
                cell.AddContent(65, " - ");
                cell.AddContent(66, currency.CurrencyName);
                cell.CloseElement();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(67, "\n");

            builder.OpenComponent<GridColumn>(68);
            builder.AddAttribute(69, "HeaderText", langDictionary["Denominations"]);
            // The denominations cell is built by BuildDenominationsCell from the row's current
            // list, so a refreshed grid shows saved changes.
            builder.AddAttribute(70, "Template", (RenderFragment<object>)(context => cell => BuildDenominationsCell(cell, context as CurrencyView)));
            builder.CloseComponent();

            // Without the EDIT permission the Actions column is not rendered, so EditCurrency
            // cannot be reached from the grid.
            if (canEdit)
            {
                builder.OpenComponent<GridColumn>(78);
                builder.AddAttribute(79, "HeaderText", langDictionary["Actions"]);
                builder.AddAttribute(80, "Width", "150");
                builder.AddAttribute(81, "TextAlign", Syncfusion.Blazor.Grids.TextAlign.Center);
                builder.AddAttribute(82, "Template", (RenderFragment<object>)(context => cell =>
                {
                    var currency = context as CurrencyView;
                    cell.OpenElement(83, "div");
                    cell.AddAttribute(84, "style", "display: flex; justify-content: center;");
                    cell.OpenComponent<MdButton>(85);
                    // The lambda captures this row's CurrencyView, so the click passes the row
                    // object itself to EditCurrency.
                    cell.AddAttribute(86, "OnClick", EventCallback.Factory.Create(this, () => EditCurrency(currency)));
                    cell.AddAttribute(87, "Color", Colors.White);
                    cell.AddAttribute(88, "IconClass", "fa-solid fa-pencil");
                    cell.AddAttribute(89, "ChildContent", (RenderFragment)(label => label.AddContent(90, langDictionary["Edit"])));
                    cell.CloseComponent();
                    cell.CloseElement();
                }));
                builder.CloseComponent();
            }
        }

        /// <summary>
        /// Three outcomes: an empty list shows a red "Not Available" note, a list with items shows
        /// the formatted values, and a null row or null list renders nothing because both lifted
        /// comparisons are false.
        /// </summary>
        private void BuildDenominationsCell(RenderTreeBuilder builder, CurrencyView currency)
        {
            if (currency?.PosCurrencyDenominations?.Count == 0)
            {
                builder.OpenElement(71, "div");
                builder.AddAttribute(72, "class", "d-flex align-items-center not-available");
                builder.AddMarkupContent(73, "<i class=\"fa-solid fa-database\"></i>\n");
                builder.OpenElement(74, "h4");
                builder.AddAttribute(75, "class", "ml-2");
                builder.AddContent(76, langDictionary["Not Available"]);
                builder.CloseElement();
                builder.CloseElement();
                return;
            }
            // The row's DecimalPlaces sets the number of decimals, e.g. 0 places shows 500 as
            // "500".
            if (currency?.PosCurrencyDenominations?.Count >= 1)
            {
                builder.AddContent(77, FormatCurrencyDenominations(currency.PosCurrencyDenominations, currency.DecimalPlaces));
            }
        }

        /// <summary>
        /// The modal uses ShowCloseIcon false, so the footer buttons are the only way to close it.
        /// VisibleChanged keeps ShowCurrencyDialogBox in sync when the component changes visibility
        /// itself.
        /// </summary>
        private void BuildCurrencyDialog(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Syncfusion.Blazor.Popups.SfDialog>(92);
            builder.AddAttribute(93, "IsModal", true);
            builder.AddAttribute(94, "Width", "30%");
            builder.AddAttribute(95, "ShowCloseIcon", false);
            builder.AddAttribute(96, "AllowDragging", true);
            builder.AddAttribute(97, "Visible", ShowCurrencyDialogBox);
            builder.AddAttribute(98, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => ShowCurrencyDialogBox = value));
            builder.AddAttribute(99, "ChildContent", (RenderFragment)(templates =>
            {
                templates.OpenComponent<Syncfusion.Blazor.Popups.DialogTemplates>(100);
                templates.AddAttribute(101, "Header", (RenderFragment)BuildDialogHeader);
                templates.AddAttribute(107, "Content", (RenderFragment)BuildDialogContent);
                templates.AddAttribute(158, "FooterTemplate", (RenderFragment)BuildDialogFooter);
                templates.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// The header names the currency being edited, taken from the working copy.
        /// </summary>
        private void BuildDialogHeader(RenderTreeBuilder builder)
        {
            builder.AddContent(102, langDictionary["Currency Denomination: "]);
            builder.AddContent(103, " ");
            builder.AddContent(104, SelectedCurrency.CurrencyFullName);
            builder.AddContent(105, " - ");
            builder.AddContent(106, SelectedCurrency.CurrencyName);
        }

        /// <summary>
        /// Renders the heading, the Add button and one row per working denomination. It relies on
        /// EditCurrency and ConfirmClearDenomination having set a non-null list.
        /// </summary>
        private void BuildDialogContent(RenderTreeBuilder builder)
        {
            builder.OpenElement(108, "div");
            builder.AddAttribute(109, "class", "d-flex gap-3 align-items-start");
            builder.AddAttribute(110, "style", "margin-bottom: 1rem;");
            // The heading switches to an invitation to add rows when the working list is empty,
            // e.g. after every row is removed.
            if (SelectedCurrency.PosCurrencyDenominations.Count >= 1)
            {
                builder.OpenElement(111, "h3");
                builder.AddContent(112, langDictionary["Provided below are the denominations for your review:"]);
                builder.CloseElement();
            }
            else
            {
                builder.OpenElement(113, "h3");
                builder.AddContent(114, langDictionary["There are currently no denominations available for your review. Would you like to add some?"]);
                builder.CloseElement();
            }
            builder.OpenElement(115, "button");
            // Adding a row calls AddNewDenomination, which marks a change, so the footer switches
            // to Discard/Save.
            builder.AddAttribute(116, "onclick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, AddNewDenomination));
            builder.AddAttribute(117, "class", "blue-button");
            builder.AddContent(118, langDictionary["Add"]);
            builder.CloseElement();
            builder.CloseElement();

            // Each row's inputs bind to that denomination object in the working list, so typing
            // changes SelectedCurrency directly.
            foreach (var currency in SelectedCurrency.PosCurrencyDenominations)
            {
                builder.OpenElement(119, "div");
                builder.AddAttribute(120, "class", "row align-items-center");
                builder.OpenElement(121, "h5");
                builder.AddAttribute(122, "class", "col-3");
                builder.AddContent(123, langDictionary.GetValueOrDefault("Monetary"));
                builder.CloseElement();
                builder.AddMarkupContent(124, "\n");

                builder.OpenElement(125, "div");
                builder.AddAttribute(126, "class", "col-3");
                int decimalPlaces = SelectedCurrency.DecimalPlaces;
                // Builds the display format from the decimal places: 2 gives "#0.00" and 0 gives
                // "#0". Decimals and ValidateDecimalOnType use the same count, so typed input is
                // held to it.
                string format = decimalPlaces > 0 ? "#0." + new string('0', decimalPlaces) : "#0";
                builder.OpenComponent<Syncfusion.Blazor.Inputs.SfNumericTextBox<double>>(127);
                // OnInput marks a change on every keystroke, before ValueChanged has written the
                // final value.
                builder.AddAttribute(128, "OnInput", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, Changehappend));
                builder.AddAttribute(129, "Placeholder", langDictionary.GetValueOrDefault("Value"));
                builder.AddAttribute(130, "ShowSpinButton", false);
                builder.AddAttribute(131, "ValidateDecimalOnType", true);
                builder.AddAttribute(132, "Format", format);
                builder.AddAttribute(133, "Decimals", (int?)decimalPlaces);
                // Min 0 blocks negative input; a value of exactly 0 can still be entered and is
                // then dropped at save.
                builder.AddAttribute(134, "Min", 0d);
                builder.AddAttribute(135, "Value", currency.DenominationValue);
                // ValueChanged writes the new value into the captured denomination, and
                // ValueExpression names that same property for the component's binding.
                builder.AddAttribute(136, "ValueChanged", EventCallback.Factory.Create<double>(this, value => currency.DenominationValue = value));
                builder.AddAttribute(137, "ValueExpression", (Expression<Func<double>>)(() => currency.DenominationValue));
                builder.CloseComponent();
                builder.CloseElement();
                builder.AddMarkupContent(138, "\n");

                builder.OpenElement(139, "div");
                builder.AddAttribute(140, "class", "col-5");
                builder.OpenComponent<SfDropDownList<string, CurrencyLabel>>(141);
                // All rows share the same label options taken from the currency's main and
                // sub-unit labels.
                builder.AddAttribute(142, "DataSource", CurrencyLabelData);
                builder.AddAttribute(143, "Value", currency.DenominationUnit);
                builder.AddAttribute(144, "ValueChanged", EventCallback.Factory.Create<string>(this, value => currency.DenominationUnit = value));
                builder.AddAttribute(145, "ValueExpression", (Expression<Func<string>>)(() => currency.DenominationUnit));
                builder.AddAttribute(146, "ChildContent", (RenderFragment)(settings =>
                {
                    settings.OpenComponent<DropDownListEvents<string, CurrencyLabel>>(147);
                    // Picking a unit marks a change, just as typing a value does.
                    settings.AddAttribute(148, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.ChangeEventArgs<string, CurrencyLabel>>(this, Changehappend));
                    settings.CloseComponent();
                    settings.AddMarkupContent(149, "\n");
                    settings.OpenComponent<DropDownListFieldSettings>(150);
                    // Both text and value map to the CurrencyLabel property "label", so the string
                    // stored in DenominationUnit is the label itself; this name must match the
                    // property.
                    settings.AddAttribute(151, "Text", "label");
                    settings.AddAttribute(152, "Value", "label");
                    settings.CloseComponent();
                }));
                builder.CloseComponent();
                builder.CloseElement();

                if (SelectedCurrency.PosCurrencyDenominations.Count >= 1)
                {
                    builder.OpenElement(153, "div");
                    builder.AddAttribute(154, "class", "col-1");
                    builder.OpenElement(155, "span");
                    // The click handler captures the row's object, so RemoveDenomination removes
                    // that exact instance from the working list.
                    builder.AddAttribute(156, "onclick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => RemoveDenomination(currency)));
                    builder.OpenComponent<EldeLin.Blazor.Shared.Components.DeleteIcon>(157);
                    builder.CloseComponent();
                    builder.CloseElement();
                    builder.CloseElement();
                }
                builder.CloseElement();
            }
        }

        /// <summary>
        /// Shows Discard and Save while ChangeOccured is true, and only Close otherwise, so the
        /// dialog cannot be closed with unsaved edits without choosing one of the two.
        /// </summary>
        private void BuildDialogFooter(RenderTreeBuilder builder)
        {
            builder.OpenElement(159, "div");
            if (ChangeOccured)
            {
                builder.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(160);
                builder.AddAttribute(161, "IsPrimary", true);
                // Discard opens the confirmation box rather than restoring at once.
                builder.AddAttribute(162, "OnClick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, ClearDenomination));
                builder.AddAttribute(163, "style", "margin: 0 8px; background: red; width: 300px;");
                builder.AddAttribute(164, "ChildContent", (RenderFragment)(label =>
                {
                    label.AddMarkupContent(165, "<i class=\"fa-solid fa-undo\" aria-hidden=\"true\" style=\"padding: 1px 4px 0 4px;\"></i> ");
                    label.AddContent(166, langDictionary["Discard"]);
                }));
                builder.CloseComponent();
                builder.AddMarkupContent(167, "\n");
                builder.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(168);
                builder.AddAttribute(169, "IsPrimary", true);
                builder.AddAttribute(170, "OnClick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, SaveDenomination));
                builder.AddAttribute(171, "style", "margin: 0 8px; width: 300px;");
                builder.AddAttribute(172, "ChildContent", (RenderFragment)(label =>
                {
                    label.AddMarkupContent(173, "<i class=\"fa-solid fa-save \" aria-hidden=\"true\" style=\"padding: 1px 4px 0 4px;\"></i> ");
                    label.AddContent(174, langDictionary["Save"]);
                }));
                builder.CloseComponent();
            }
            else
            {
                // Close is offered only when there are no tracked changes and calls Cancel, which
                // refreshes the grid and hides the dialog.
                builder.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(175);
                builder.AddAttribute(176, "IsPrimary", true);
                builder.AddAttribute(177, "OnClick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, Cancel));
                builder.AddAttribute(178, "style", "background: grey; margin: 0 8px; width: 150px;");
                builder.AddAttribute(179, "ChildContent", (RenderFragment)(label =>
                {
                    label.AddMarkupContent(180, "<i class=\"fa-solid fa-times\" aria-hidden=\"true\" style=\"padding: 1px 4px 0 4px;\"></i>");
                    label.AddContent(181, langDictionary["Close"]);
                }));
                builder.CloseComponent();
            }
            builder.CloseElement();
        }

        /// <summary>
        /// The confirmation box is shown while ShowDiscardDialogBox is true; confirming calls
        /// ConfirmClearDenomination, and IsVisibleChanged writes its visibility back.
        /// </summary>
        private void BuildDiscardDialog(RenderTreeBuilder builder)
        {
            builder.OpenComponent<PosDialogBox>(182);
            builder.AddAttribute(183, "HeaderText", langDictionary["Discard Confirmation"]);
            builder.AddAttribute(184, "IconClass", "fa-solid fa-warning");
            // The message is looked up with ConfirmationMessage as the key, so that text must be
            // present in the dictionary.
            builder.AddAttribute(185, "Message", langDictionary[ConfirmationMessage]);
            builder.AddAttribute(186, "OnClickAction", EventCallback.Factory.Create(this, ConfirmClearDenomination));
            builder.AddAttribute(187, "IconColor", "#ffb818");
            builder.AddAttribute(188, "IsVisible", ShowDiscardDialogBox);
            builder.AddAttribute(189, "IsVisibleChanged", EventCallback.Factory.Create<bool>(this, value => ShowDiscardDialogBox = value));
            builder.CloseComponent();
        }

        /// <summary>
        /// Item type for the unit dropdown; its single property serves as both display text and
        /// value through the field settings.
        /// </summary>
        public class CurrencyLabel
        {
            public string label { get; set; } = string.Empty;
        }
    }
}
