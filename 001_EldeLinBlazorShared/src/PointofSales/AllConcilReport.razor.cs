/*
 * Renders a routed page, built by hand through RenderTreeBuilder, that lists point-of-sale shifts
 * in two Syncfusion grids. One grid is bound to a fixed active-shift Web API URL; the other uses a
 * closed-shift URL plus a query string built from ReportParameters. OnInitializedAsync seeds those
 * parameters from the active company, loads the screen's text dictionary and currency format,
 * builds the query string and only then sets IsRender, which gates the page body. The filter panel
 * edits ReportParameters in place. Filter and ClearFilter rebuild Parameter, re-render so the
 * history grid's data manager receives the new URL, and then refresh that grid through its
 * captured reference.
 */
using Blazored.LocalStorage;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Components.Layouts;
using EldeLin.Blazor.Shared.Components.ReportComponents.FilterComponents;
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.POSServices;
using EldeLin.Blazor.Shared.ViewModels.POS;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using System.Globalization;
using System.Linq.Expressions;
using System.Reflection;

namespace EldeLin.Blazor.Shared.PointofSales;

[Authorize]
[Layout(typeof(PointofSalesLayout))]
[Route("/AllConcilReport")]
public class AllConcilReport : ComponentBase
{
    /// <summary>
    /// Replaced by the grid instance that AddComponentReferenceCapture hands back when the history
    /// grid renders. Filter and ClearFilter call Refresh on this property, so they act on the live
    /// grid only after the body has rendered at least once.
    /// </summary>
    public SfGrid<ShiftFundsView> ShiftHistoryGrid { get; set; } = new();

    [Inject]
    public NavigationManager NavigationManager { get; set; }
    [Inject]
    public ConcilReportService concilReportService { get; set; }
    [Inject]
    public IDictionaryService dictionaryService { get; set; }
    [Inject]
    public LanguageHelper _languageHelper { get; set; }
    /// <summary>
    /// Replaced in OnInitializedAsync. Its DecimalPlacesString serves as the numeric format string
    /// for every balance cell in both grids.
    /// </summary>
    public CompanyCurrencyView CurrencyFormat { get; set; } = new CompanyCurrencyView();
    /// <summary>
    /// Filled once in OnInitializedAsync with the texts for screen 244. Lookups through the indexer
    /// throw KeyNotFoundException when a key is absent; the other lookups go through
    /// DictionaryExtension.GetValueOrDefault instead.
    /// </summary>
    public Dictionary<string, string> langDictionary { get; set; } = new();
    public SfGrid<ShiftFundsView> ActiveShiftGrid { get; set; } = new();
    /// <summary>
    /// Stays false until OnInitializedAsync finishes. Until then a render shows only the
    /// explanation component, the permission wrapper and the style block, and not the grids that
    /// need langDictionary and Parameter.
    /// </summary>
    public bool IsRender { get; set; } = false;
    public string DateFormat { get; set; }
    /// <summary>
    /// The history grid's data manager URL is this path with Parameter appended. The active grid
    /// uses ActiveShiftURL unchanged, so the filter panel never affects that grid.
    /// </summary>
    public string ShiftHistoryURL { get; } = "api/PosReports/GetClosedShifts";
    public string ActiveShiftURL { get; } = "api/PosReports/GetActiveShift";

    /// <summary>
    /// Edited in place by the filter panel's two-way bindings. Every public property of this object
    /// ends up in the history grid's query string through getParameters.
    /// </summary>
    public PosReportParametersView ReportParameters { get; set; } = new PosReportParametersView();
    /// <summary>
    /// Holds a query string that begins with "?". It is rebuilt only on init, in Filter and in
    /// ClearFilter, so edits in the panel reach the grid only after one of those runs.
    /// </summary>
    public string Parameter { get; set; } = string.Empty;
    /// <summary>
    /// Source of the company date format and report period. OnInitializedAsync and ClearFilter both
    /// dereference ActiveCompany directly, so it must be set before this page initialises.
    /// </summary>
    [Inject]
    private AuthProvider.SharedAuthService SharedAuthService { get; set; }

    /// <summary>
    /// Emitted after the permission wrapper on every render, whether or not IsRender is set. It
    /// styles the titles, the description rows, the grid header cells and the buttons that the
    /// builder methods produce.
    /// </summary>
    private const string PageStyle = @"<style>
    .description-row {
        display: flex;
        justify-content: flex-end;
        gap: 0.5rem;
        padding: 5px;
    }
    
    .description {
        font-size: 1.4rem;
        color: #606060;
        text-align: right;
    }


    .header{
        border-bottom: 1px solid #f96b0152 !important;
        background-color: #f5f6fa !important;
    }

    .e-headercelldiv {
    font-weight: bold !important;
    color: black;
    }

    .blue-button {
        background-color: #2699FB;
        color: white;
        border: none;
        font-size: 1.2rem;
        padding: 0.8rem 0.8rem;
        box-shadow: 0px 3px 6px #00000029;
        border-radius: 0.6rem;
        font-weight: bold;
        text-decoration: none;
    }

        .blue-button:hover {
            background-color: #0062b5;
            color: white !important
        }

    .HeadingTitle {
        font-weight: bold;
        color: #606060;
    }

    .title {
        font-size: 1.6rem;
        font-weight: bold;
        color: #606060;
    }

    .database {
        font-size: 1.6rem;
        color: green;
    }

</style>";

    /// <summary>
    /// Order matters here. DateFrom and DateTo are set before getParameters so the first query
    /// string already carries the company period. IsRender is set last, so the body never renders
    /// against the empty dictionary created by the initializer.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        DateFormat = SharedAuthService.ActiveCompany.DateFormat;
        ReportParameters.DateFrom = SharedAuthService.ActiveCompany.StartDate;
        ReportParameters.DateTo = SharedAuthService.ActiveCompany.EndDate;
        // The same screen id, 244, is passed to ScreenExplantionComp in BuildRenderTree.
        langDictionary = await dictionaryService.GetDictionary(244);
        CurrencyFormat = await concilReportService.GetCompanyCurrrency();
        Parameter = getParameters(ReportParameters);
        IsRender = true;
    }

    /// <summary>
    /// Shared by both grids. The path has no leading slash, so NavigationManager resolves it
    /// against the base URI; a row with Id 42 leads to ConcilReport/42.
    /// </summary>
    public void GoToConcilReport(RecordDoubleClickEventArgs<ShiftFundsView> recordClickEventArgs)
    {
        NavigationManager.NavigateTo("ConcilReport/" + recordClickEventArgs.RowData.Id);
    }

    /// <summary>
    /// Rebuilds the query string from the panel's current values and requests a render. The yield
    /// returns control so the queued render can hand the new Url to the history grid's
    /// SfDataManager before Refresh asks it to reload.
    /// </summary>
    public async Task Filter()
    {
        Parameter = getParameters(ReportParameters);
        StateHasChanged();
        await Task.Yield();
        // Only the history grid is refreshed. The active-shift grid has no parameters and keeps
        // its data.
        await ShiftHistoryGrid.Refresh();

    }

    /// <summary>
    /// Turns every public property of the object into name=value pairs. The first pair gets "?" and
    /// the rest get "&amp;". For an object with A = 1 and B = null this gives "?A=1&amp;B=",
    /// because a null value interpolates as empty text. An object with no public properties gives
    /// an empty string. Values are formatted with the invariant culture and URL-encoded.
    /// </summary>
    private string getParameters(object ObjectParameter)
    {
        string par = string.Empty;
        // GetProperties does not guarantee property order, so the order of the pairs in the string
        // should not be relied on.
        foreach (PropertyInfo prop in ObjectParameter.GetType().GetProperties())
        {
            if (par == string.Empty)
                par += "?";
            else
                par += "&";
            // Each value is escaped on its own, so a Shift of "A B" becomes Shift=A%20B and
            // FilterBy 2 becomes FilterBy=2. The ?? keeps null out of EscapeDataString, which
            // throws ArgumentNullException on null.
            par += $"{prop.Name}={Uri.EscapeDataString(Convert.ToString(prop.GetValue(ObjectParameter, null), CultureInfo.InvariantCulture) ?? string.Empty)}";
        }
        return par;
    }

    /// <summary>
    /// Resets the dates to the company period and the filter mode to 1, then reloads the grid the
    /// same way Filter does. Shift is not cleared. Because getParameters emits every property, its
    /// last value still goes into the query string, while the panel switches back to the date
    /// picker.
    /// </summary>
    public async Task ClearFilter()
    {
        ReportParameters.DateFrom = SharedAuthService.ActiveCompany.StartDate;
        ReportParameters.DateTo = SharedAuthService.ActiveCompany.EndDate;
        ReportParameters.FilterBy = 1;
        Parameter = getParameters(ReportParameters);
        StateHasChanged();
        await Task.Yield();
        await ShiftHistoryGrid.Refresh();
    }

    /// <summary>
    /// Sequence numbers are fixed literals that the renderer uses to match frames between renders.
    /// They must stay constant at each call site and increase within one builder; nested fragment
    /// builders number independently, so gaps between builders are harmless.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<ScreenExplantionComp>(0);
        builder.AddAttribute(1, "Screenid", 244);
        builder.AddAttribute(2, "Customid", (int?)331);
        builder.AddAttribute(3, "CallerId", 5);
        builder.CloseComponent();

        // Perm receives the screen code and redirect settings and passes a permissions dictionary
        // to ChildContent. Only the presence of a key is checked in that dictionary.
        builder.OpenComponent<Perm>(5);
        builder.AddAttribute(6, "Redirect", true);
        builder.AddAttribute(7, "RedirectRoute", "/");
        builder.AddAttribute(8, "ScreenCode", "IVVHU");
        builder.AddAttribute(9, "ChildContent", (RenderFragment<Dictionary<string, string>>)(perms => content =>
        {
            // Evaluated on every render of the fragment and passed into BuildBody, which adds the
            // Total sales column to the history grid only when this is true.
            bool viewSalesInsights = perms.ContainsKey("VIEW SALES INSIGHTS");
            // Until initialization completes, nothing is drawn inside Perm.
            if (IsRender)
            {
                content.OpenComponent<PageTemplate>(10);
                content.AddAttribute(11, "BodyPadding", "1rem");
                content.AddAttribute(12, "TopLeft", (RenderFragment)BuildHeader);
                // The header, subtitle and body are separate methods with their own builders; here
                // they are wrapped as RenderFragments for PageTemplate's slots.
                content.AddAttribute(33, "BottomLeft", (RenderFragment)BuildSubtitle);
                content.AddAttribute(38, "ChildContent", (RenderFragment)(body => BuildBody(body, viewSalesInsights)));
                content.CloseComponent();
            }
        }));
        builder.CloseComponent();

        // Added outside Perm, so the style block renders even when the permission fragment draws
        // nothing.
        builder.AddMarkupContent(293, PageStyle);
    }

    /// <summary>
    /// Draws a breadcrumb, with Home and then this page, above the localized page title, all inside
    /// a vertical flex column. The Home text is a fixed Arabic label when _languageHelper.IsRTL is
    /// true and English otherwise; the second crumb and the title come from langDictionary.
    /// </summary>
    private void BuildHeader(RenderTreeBuilder builder)
    {
        builder.OpenElement(13, "div");
        builder.AddAttribute(14, "class", "d-flex flex-column gap-1");

        builder.OpenComponent<SfBreadcrumb>(15);
        builder.AddAttribute(16, "ChildContent", (RenderFragment)(items =>
        {
            items.OpenComponent<BreadcrumbItems>(17);
            items.AddAttribute(18, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<BreadcrumbItem>(19);
                item.AddAttribute(20, "Text", _languageHelper.IsRTL ? "الصفحة الرئسية" : "Home");
                item.AddAttribute(21, "IconCss", "e-icons e-home");
                item.AddAttribute(22, "Url", "/");
                item.CloseComponent();

                item.OpenComponent<BreadcrumbItem>(24);
                item.AddAttribute(25, "Text", DictionaryExtension.GetValueOrDefault(langDictionary, "Cash Handover"));
                item.AddAttribute(26, "Url", "./AllConcilReport");
                item.CloseComponent();
            }));
            items.CloseComponent();
        }));
        builder.CloseComponent();

        builder.OpenComponent<EldeLin.Blazor.Shared.Components.Layouts.Title>(28);
        builder.AddAttribute(29, "ChildContent", (RenderFragment)(title =>
        {
            title.OpenElement(30, "h1");
            title.AddAttribute(31, "class", "fw-bold");
            title.AddContent(32, DictionaryExtension.GetValueOrDefault(langDictionary, "Cash Handover Dashboard"));
            title.CloseElement();
        }));
        builder.CloseComponent();

        builder.CloseElement();
    }

    private void BuildSubtitle(RenderTreeBuilder builder)
    {
        builder.OpenElement(34, "h3");
        builder.AddAttribute(35, "class", "title");
        builder.AddAttribute(36, "style", " font-weight: normal;");
        // Uses the indexer, so this whole sentence must exist as a key in the screen-244
        // dictionary, or rendering throws.
        builder.AddContent(37, langDictionary["Peruse and initiate the process of cash handover for both active and closed shifts, through the medium of this page."]);
        builder.CloseElement();
    }

    /// <summary>
    /// Lays out a section with two blocks. The first holds the active-shift grid and its hint row;
    /// the second holds the history title and a Bootstrap row that contains the history grid column
    /// and the SidePanel with the filter controls. Each Open call is paired with a Close further
    /// down, and the three at the end close the row, the row-2 block and the section.
    /// </summary>
    private void BuildBody(RenderTreeBuilder builder, bool viewSalesInsights)
    {
        builder.OpenElement(39, "section");
        builder.AddAttribute(40, "class", "d-flex flex-column gap-3");

        // Active shifts
        builder.OpenElement(41, "div");
        builder.AddAttribute(42, "class", "row-1");
        builder.AddAttribute(43, "style", "margin-top: 2rem;");

        builder.OpenElement(44, "div");
        builder.AddAttribute(45, "class", " d-flex justify-content-start");
        builder.AddMarkupContent(46, "<i class=\"fa-solid fa-desktop\" aria-hidden=\"true\" style=\"font-size: 2rem; padding-right: 9px; padding-bottom: 10px;\"></i>\n");
        builder.OpenElement(47, "h3");
        builder.AddAttribute(48, "class", "title");
        builder.AddContent(49, langDictionary["Active Shifts:"]);
        builder.CloseElement();
        builder.CloseElement();

        // Bound directly to ActiveShiftURL with no query string. It pages 15 rows at a time,
        // allows filtering and resizing, and has editing and deleting switched off. Sorting and
        // grouping are not enabled on this grid.
        builder.OpenComponent<SfGrid<ShiftFundsView>>(51);
        builder.AddAttribute(52, "Height", "100%");
        builder.AddAttribute(53, "AllowPaging", true);
        builder.AddAttribute(54, "AllowFiltering", true);
        builder.AddAttribute(55, "AllowResizing", true);
        builder.AddAttribute(56, "EnableAdaptiveUI", true);
        builder.AddAttribute(57, "AdaptiveUIMode", AdaptiveMode.Desktop);
        builder.AddAttribute(58, "RowRenderingMode", RowDirection.Vertical);
        builder.AddAttribute(59, "ChildContent", (RenderFragment)(grid =>
        {
            grid.OpenComponent<GridEditSettings>(60);
            grid.AddAttribute(61, "AllowEditing", false);
            grid.AddAttribute(62, "AllowDeleting", false);
            grid.AddAttribute(63, "ChildContent", (RenderFragment)(edit =>
            {
                // The filter bar applies the Contains operator in Immediate mode, with a 100 ms
                // delay set through ImmediateModeDelay.
                edit.OpenComponent<GridFilterSettings>(64);
                edit.AddAttribute(65, "Operators", Operator.Contains);
                edit.AddAttribute(66, "Mode", FilterBarMode.Immediate);
                edit.AddAttribute(67, "ImmediateModeDelay", 100);
                edit.CloseComponent();
            }));
            grid.CloseComponent();

            grid.OpenComponent<SfDataManager>(69);
            // WebApiAdaptor sends paging and filtering as query options to the URL and expects a
            // response carrying Items and Count.
            grid.AddAttribute(70, "Adaptor", Adaptors.WebApiAdaptor);
            grid.AddAttribute(71, "Url", ActiveShiftURL);
            grid.CloseComponent();

            grid.OpenComponent<GridPageSettings>(73);
            grid.AddAttribute(74, "PageSize", 15);
            grid.CloseComponent();

            grid.OpenComponent<GridEvents<ShiftFundsView>>(76);
            grid.AddAttribute(77, "OnRecordDoubleClick", EventCallback.Factory.Create<RecordDoubleClickEventArgs<ShiftFundsView>>(this, GoToConcilReport));
            grid.CloseComponent();

            grid.OpenComponent<GridColumns>(79);
            grid.AddAttribute(80, "ChildContent", (RenderFragment)(columns =>
            {
                // The column is keyed and filtered on Id but shows SequenceName through its
                // template. A value typed into this filter is therefore matched against Id, not
                // against the name on screen.
                columns.OpenComponent<GridColumn>(81);
                columns.AddAttribute(82, "Field", "Id");
                columns.AddAttribute(83, "HeaderText", langDictionary["Shift"]);
                columns.AddAttribute(84, "TextAlign", TextAlign.Center);
                columns.AddAttribute(85, "FilterSettings", new FilterSettings { Operator = Operator.Contains });
                columns.AddAttribute(86, "Template", (RenderFragment<object>)(context => cell =>
                {
                    // The as cast gives null for any other type, so every template depends on the
                    // grid being typed to ShiftFundsView.
                    var shift = context as ShiftFundsView;
                    cell.OpenElement(87, "span");
                    cell.AddContent(88, shift.SequenceName);
                    cell.CloseElement();
                }));
                columns.CloseComponent();

                columns.OpenComponent<GridColumn>(90);
                columns.AddAttribute(91, "Field", "StartingDate");
                columns.AddAttribute(92, "HeaderText", langDictionary["Date"]);
                columns.AddAttribute(93, "TextAlign", TextAlign.Center);
                columns.AddAttribute(94, "FilterSettings", new FilterSettings { Operator = Operator.Contains });
                columns.AddAttribute(95, "Template", (RenderFragment<object>)(context => cell =>
                {
                    var shift = context as ShiftFundsView;
                    cell.OpenElement(96, "span");
                    // ToShortDateString follows the current culture, not DateFormat, so this
                    // column can show a different format from the date picker.
                    cell.AddContent(97, shift.StartingDate.ToShortDateString());
                    cell.CloseElement();
                }));
                columns.CloseComponent();

                columns.OpenComponent<GridColumn>(99);
                columns.AddAttribute(100, "Field", "CurrUsers");
                columns.AddAttribute(101, "HeaderText", langDictionary["Current Active Users"]);
                columns.AddAttribute(102, "TextAlign", TextAlign.Center);
                columns.CloseComponent();

                columns.OpenComponent<GridColumn>(104);
                columns.AddAttribute(105, "Field", "OpeningBalance");
                columns.AddAttribute(106, "HeaderText", langDictionary["Total Opening Balance"]);
                columns.AddAttribute(107, "TextAlign", TextAlign.Center);
                columns.AddAttribute(108, "FilterSettings", new FilterSettings { Operator = Operator.Contains });
                columns.AddAttribute(109, "Template", (RenderFragment<object>)(context => cell =>
                {
                    var shift = context as ShiftFundsView;
                    cell.OpenElement(110, "h5");
                    cell.AddAttribute(111, "style", "font-weight: normal;");
                    // DecimalPlacesString acts as a .NET numeric format string. If it held "N2",
                    // an opening balance of 1234.5 would show as 1,234.50 under an English
                    // culture.
                    cell.AddContent(112, shift.OpeningBalance.ToString(CurrencyFormat.DecimalPlacesString));
                    cell.CloseElement();
                }));
                columns.CloseComponent();

                columns.OpenComponent<GridColumn>(114);
                columns.AddAttribute(115, "Field", "IsClosed");
                columns.AddAttribute(116, "HeaderText", langDictionary["Shift Closed?"]);
                columns.AddAttribute(117, "TextAlign", TextAlign.Center);
                columns.AddAttribute(118, "FilterSettings", new FilterSettings { Operator = Operator.Contains });
                columns.AddAttribute(119, "Template", (RenderFragment<object>)(context => cell =>
                {
                    // Both YES and NO are read through the indexer, so both must be keys in the
                    // dictionary.
                    if ((context as ShiftFundsView).IsClosed)
                    {
                        cell.OpenElement(120, "span");
                        cell.AddContent(121, langDictionary["YES"]);
                        cell.CloseElement();
                    }
                    else
                    {
                        cell.OpenElement(122, "span");
                        cell.AddContent(123, langDictionary["NO"]);
                        cell.CloseElement();
                    }
                }));
                columns.CloseComponent();
            }));
            grid.CloseComponent();
        }));
        builder.AddComponentReferenceCapture(124, value => ActiveShiftGrid = (SfGrid<ShiftFundsView>)value);
        builder.CloseComponent();

        // Right-aligned hint row under the grid, pointing users to double-click for details.
        builder.OpenElement(126, "div");
        builder.AddAttribute(127, "class", "description-row ");
        builder.AddMarkupContent(128, "<i class=\"fa-solid fa-mouse-pointer\" style=\"font-size: 1.5rem;\"></i> ");
        builder.OpenElement(129, "h4");
        builder.AddAttribute(130, "class", "description");
        builder.AddContent(131, DictionaryExtension.GetValueOrDefault(langDictionary, "Double Click Entry To View More."));
        builder.CloseElement();
        builder.CloseElement();

        builder.CloseElement();

        // Shifts history
        builder.OpenElement(133, "div");
        builder.AddAttribute(134, "class", "row-2");
        builder.AddAttribute(135, "style", "margin-top: 2rem;");

        builder.OpenElement(136, "div");
        builder.AddAttribute(137, "class", " d-flex justify-content-start");
        builder.AddMarkupContent(138, "<i class=\"fa-solid fa-clock\" aria-hidden=\"true\" style=\"font-size: 2rem; padding-right: 9px; padding-bottom: 10px;\"></i>\n");
        builder.OpenElement(139, "h3");
        builder.AddAttribute(140, "class", "title");
        builder.AddContent(141, langDictionary["Shifts History:"]);
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(143, "div");
        builder.AddAttribute(144, "class", "row");

        builder.OpenElement(145, "div");
        builder.AddAttribute(146, "class", "col-12 col-md-10 order-2 order-md-1");

        // It pages and sorts 15 rows at a time. Unlike the active grid it also groups, sorts and
        // uses the filtered URL; filter values typed in its columns use Equal, except the closed
        // flag, which uses Contains.
        builder.OpenComponent<SfGrid<ShiftFundsView>>(147);
        builder.AddAttribute(148, "Height", "100%");
        builder.AddAttribute(149, "AllowResizing", true);
        builder.AddAttribute(150, "EnableAdaptiveUI", true);
        builder.AddAttribute(151, "AllowGrouping", true);
        builder.AddAttribute(152, "AdaptiveUIMode", AdaptiveMode.Desktop);
        builder.AddAttribute(153, "RowRenderingMode", RowDirection.Vertical);
        builder.AddAttribute(154, "AllowPaging", true);
        builder.AddAttribute(155, "AllowSorting", true);
        builder.AddAttribute(156, "ChildContent", (RenderFragment)(grid =>
        {
            // Rows are grouped by StartingDateGrouping from the start. With the drop area hidden,
            // users cannot drag columns in to change the grouping.
            grid.OpenComponent<GridGroupSettings>(157);
            grid.AddAttribute(158, "ShowDropArea", false);
            grid.AddAttribute(159, "Columns", new string[] { "StartingDateGrouping" });
            grid.CloseComponent();

            grid.OpenComponent<GridEditSettings>(161);
            grid.AddAttribute(162, "AllowEditing", false);
            grid.AddAttribute(163, "AllowDeleting", false);
            grid.AddAttribute(164, "ChildContent", (RenderFragment)(edit =>
            {
                edit.OpenComponent<GridFilterSettings>(165);
                edit.AddAttribute(166, "Operators", Operator.Contains);
                edit.AddAttribute(167, "Mode", FilterBarMode.Immediate);
                edit.AddAttribute(168, "ImmediateModeDelay", 100);
                edit.CloseComponent();
            }));
            grid.CloseComponent();

            // The initial sort is descending on the grouping field, so groups with the highest
            // StartingDateGrouping value come first.
            grid.OpenComponent<GridSortSettings>(170);
            grid.AddAttribute(171, "ChildContent", (RenderFragment)(sort =>
            {
                sort.OpenComponent<GridSortColumns>(172);
                sort.AddAttribute(173, "ChildContent", (RenderFragment)(sortColumns =>
                {
                    sortColumns.OpenComponent<GridSortColumn>(174);
                    sortColumns.AddAttribute(175, "Field", "StartingDateGrouping");
                    sortColumns.AddAttribute(176, "Direction", SortDirection.Descending);
                    sortColumns.CloseComponent();
                }));
                sort.CloseComponent();
            }));
            grid.CloseComponent();

            grid.OpenComponent<SfDataManager>(178);
            grid.AddAttribute(179, "Adaptor", Adaptors.WebApiAdaptor);
            // Evaluated on every render, which is why Filter and ClearFilter re-render before
            // refreshing. On the first render Parameter already holds the company period from
            // OnInitializedAsync.
            grid.AddAttribute(180, "Url", ShiftHistoryURL + Parameter);
            grid.CloseComponent();

            grid.OpenComponent<GridPageSettings>(182);
            grid.AddAttribute(183, "PageSize", 15);
            grid.CloseComponent();

            grid.OpenComponent<GridEvents<ShiftFundsView>>(185);
            grid.AddAttribute(186, "OnRecordDoubleClick", EventCallback.Factory.Create<RecordDoubleClickEventArgs<ShiftFundsView>>(this, GoToConcilReport));
            grid.CloseComponent();

            grid.OpenComponent<GridColumns>(188);
            grid.AddAttribute(189, "ChildContent", (RenderFragment)(columns =>
            {
                columns.OpenComponent<GridColumn>(190);
                columns.AddAttribute(191, "Field", "SequenceName");
                columns.AddAttribute(192, "HeaderText", langDictionary["Shift"]);
                columns.AddAttribute(193, "TextAlign", TextAlign.Center);
                columns.AddAttribute(194, "FilterSettings", new FilterSettings { Operator = Operator.Equal });
                columns.AddAttribute(195, "Template", (RenderFragment<object>)(context => cell =>
                {
                    var shift = context as ShiftFundsView;
                    cell.OpenElement(196, "span");
                    cell.AddContent(197, shift.SequenceName);
                    cell.CloseElement();
                }));
                columns.CloseComponent();

                columns.OpenComponent<GridColumn>(199);
                columns.AddAttribute(200, "Field", "StartingDateGrouping");
                columns.AddAttribute(201, "HeaderText", langDictionary["Date"]);
                columns.AddAttribute(202, "TextAlign", TextAlign.Center);
                columns.AddAttribute(203, "FilterSettings", new FilterSettings { Operator = Operator.Equal });
                columns.CloseComponent();

                columns.OpenComponent<GridColumn>(205);
                columns.AddAttribute(206, "Field", "CurrUsers");
                columns.AddAttribute(207, "HeaderText", langDictionary["Total Users"]);
                columns.AddAttribute(208, "TextAlign", TextAlign.Center);
                columns.AddAttribute(209, "FilterSettings", new FilterSettings { Operator = Operator.Equal });
                columns.CloseComponent();

                // Users without the VIEW SALES INSIGHTS permission get no Total sales column. When
                // present, it shows OpeningBalance with the company decimal format, like the
                // active grid does.
                if (viewSalesInsights)
                {
                    columns.OpenComponent<GridColumn>(210);
                    columns.AddAttribute(211, "Field", "OpeningBalance");
                    columns.AddAttribute(212, "HeaderText", langDictionary["Total sales"]);
                    columns.AddAttribute(213, "TextAlign", TextAlign.Center);
                    columns.AddAttribute(214, "FilterSettings", new FilterSettings { Operator = Operator.Equal });
                    columns.AddAttribute(215, "Template", (RenderFragment<object>)(context => cell =>
                    {
                        var shift = context as ShiftFundsView;
                        cell.OpenElement(216, "h5");
                        cell.AddAttribute(217, "style", "font-weight: normal;");
                        cell.AddContent(218, shift.OpeningBalance.ToString(CurrencyFormat.DecimalPlacesString));
                        cell.CloseElement();
                    }));
                    columns.CloseComponent();
                }

                // Sequence 219 follows the optional column's numbers, so frames still line up
                // whether or not that column was added.
                columns.OpenComponent<GridColumn>(219);
                columns.AddAttribute(220, "Field", "IsClosed");
                columns.AddAttribute(221, "HeaderText", langDictionary["Shift Closed?"]);
                columns.AddAttribute(222, "TextAlign", TextAlign.Center);
                columns.AddAttribute(223, "FilterSettings", new FilterSettings { Operator = Operator.Contains });
                columns.AddAttribute(224, "Template", (RenderFragment<object>)(context => cell =>
                {
                    if ((context as ShiftFundsView).IsClosed)
                    {
                        cell.OpenElement(225, "span");
                        cell.AddContent(226, langDictionary["YES"]);
                        cell.CloseElement();
                    }
                    else
                    {
                        cell.OpenElement(227, "span");
                        cell.AddContent(228, langDictionary["NO"]);
                        cell.CloseElement();
                    }
                }));
                columns.CloseComponent();
            }));
            grid.CloseComponent();
        }));
        // Filter and ClearFilter refresh the grid through this reference.
        builder.AddComponentReferenceCapture(229, value => ShiftHistoryGrid = (SfGrid<ShiftFundsView>)value);
        builder.CloseComponent();

        builder.OpenElement(231, "div");
        builder.AddAttribute(232, "class", "description-row ");
        builder.AddMarkupContent(233, "<i class=\"fa-solid fa-mouse-pointer\" style=\"font-size: 1.5rem;\"></i> ");
        builder.OpenElement(234, "h4");
        builder.AddAttribute(235, "class", "description");
        builder.AddContent(236, DictionaryExtension.GetValueOrDefault(langDictionary, "Double Click Entry To View More."));
        builder.CloseElement();
        builder.CloseElement();

        builder.CloseElement();

        // SidePanel sits in the same Bootstrap row as the grid column. The order-2 and order-md-1
        // classes on that column change its position relative to the panel between narrow screens
        // and screens at the md breakpoint or wider.
        builder.OpenComponent<SidePanel>(238);
        builder.AddAttribute(239, "ChildContent", (RenderFragment)BuildFilterPanel);
        builder.CloseComponent();

        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Builds the filter controls: two radio buttons that set FilterBy, then either a date range
    /// picker or a Shift ID text box, then the Filter and Clear buttons. Bindings write straight
    /// into ReportParameters, and their callbacks target this component, so each change re-renders
    /// and swaps the input when FilterBy changes. The grid reloads only when a button is pressed.
    /// </summary>
    private void BuildFilterPanel(RenderTreeBuilder builder)
    {
        builder.OpenComponent<InputField>(240);
        builder.AddAttribute(241, "Title", DictionaryExtension.GetValueOrDefault(langDictionary, "Filter By"));
        builder.AddAttribute(242, "ChildContent", (RenderFragment)(field =>
        {
            field.OpenElement(243, "div");
            field.AddAttribute(244, "class", "d-flex gap-4");

            // Both radios share the group name options and the same FilterBy binding. Each carries
            // its own Value, 1 or 2, and selecting one writes that value into FilterBy through
            // CheckedChanged.
            field.OpenComponent<SfRadioButton<byte>>(245);
            field.AddAttribute(246, "Label", DictionaryExtension.GetValueOrDefault(langDictionary, "Date"));
            field.AddAttribute(247, "Name", "options");
            field.AddAttribute(248, "Value", "1");
            field.AddAttribute(249, "Checked", ReportParameters.FilterBy);
            field.AddAttribute(250, "CheckedChanged", EventCallback.Factory.Create<byte>(this, value => ReportParameters.FilterBy = value));
            field.AddAttribute(251, "CheckedExpression", (Expression<Func<byte>>)(() => ReportParameters.FilterBy));
            field.CloseComponent();

            field.OpenComponent<SfRadioButton<byte>>(253);
            field.AddAttribute(254, "Label", DictionaryExtension.GetValueOrDefault(langDictionary, "Shift ID"));
            field.AddAttribute(255, "Name", "options");
            field.AddAttribute(256, "Value", "2");
            field.AddAttribute(257, "Checked", ReportParameters.FilterBy);
            field.AddAttribute(258, "CheckedChanged", EventCallback.Factory.Create<byte>(this, value => ReportParameters.FilterBy = value));
            field.AddAttribute(259, "CheckedExpression", (Expression<Func<byte>>)(() => ReportParameters.FilterBy));
            field.CloseComponent();

            field.CloseElement();
        }));
        builder.CloseComponent();

        // Only exactly 1 shows the date range; 2, or any other byte, shows the Shift ID box. The
        // hidden inputs keep their values, and those values still go into the query string.
        if (ReportParameters.FilterBy == 1)
        {
            builder.OpenComponent<InputField>(260);
            builder.AddAttribute(261, "Title", DictionaryExtension.GetValueOrDefault(langDictionary, "Date"));
            builder.AddAttribute(262, "ChildContent", (RenderFragment)(field =>
            {
                // Start and end dates bind separately to DateFrom and DateTo and use the company
                // DateFormat for display.
                field.OpenComponent<SfDateRangePicker<DateTime>>(263);
                field.AddAttribute(264, "Format", DateFormat);
                field.AddAttribute(265, "StartDate", ReportParameters.DateFrom);
                field.AddAttribute(266, "StartDateChanged", EventCallback.Factory.Create<DateTime>(this, value => ReportParameters.DateFrom = value));
                field.AddAttribute(267, "StartDateExpression", (Expression<Func<DateTime>>)(() => ReportParameters.DateFrom));
                field.AddAttribute(268, "EndDate", ReportParameters.DateTo);
                field.AddAttribute(269, "EndDateChanged", EventCallback.Factory.Create<DateTime>(this, value => ReportParameters.DateTo = value));
                field.AddAttribute(270, "EndDateExpression", (Expression<Func<DateTime>>)(() => ReportParameters.DateTo));
                field.CloseComponent();
            }));
            builder.CloseComponent();
        }
        else
        {
            builder.OpenComponent<InputField>(271);
            builder.AddAttribute(272, "Title", DictionaryExtension.GetValueOrDefault(langDictionary, "Shift ID"));
            builder.AddAttribute(273, "ChildContent", (RenderFragment)(field =>
            {
                field.OpenComponent<SfTextBox>(274);
                // The browser caps the text at 14 characters. The value is stored as typed and
                // escaped later by getParameters.
                field.AddAttribute(275, "maxlength", "14");
                field.AddAttribute(276, "Value", ReportParameters.Shift);
                field.AddAttribute(277, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ReportParameters.Shift = value));
                field.AddAttribute(278, "ValueExpression", (Expression<Func<string>>)(() => ReportParameters.Shift));
                field.CloseComponent();
            }));
            builder.CloseComponent();
        }

        // Applies the current panel values to the history grid through Filter.
        builder.OpenComponent<SfButton>(279);
        builder.AddAttribute(280, "IsPrimary", true);
        builder.AddAttribute(281, "class", "w-100 mt-3");
        builder.AddAttribute(282, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Filter));
        builder.AddAttribute(283, "ChildContent", (RenderFragment)(button =>
        {
            button.AddContent(284, DictionaryExtension.GetValueOrDefault(langDictionary, "Filter"));
        }));
        builder.CloseComponent();

        // Restores the company period and date mode through ClearFilter and reloads the history
        // grid.
        builder.OpenComponent<SfButton>(286);
        builder.AddAttribute(287, "IsPrimary", true);
        builder.AddAttribute(288, "class", "w-100 mt-3");
        builder.AddAttribute(289, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ClearFilter));
        builder.AddAttribute(290, "ChildContent", (RenderFragment)(button =>
        {
            button.AddContent(291, DictionaryExtension.GetValueOrDefault(langDictionary, "Clear"));
        }));
        builder.CloseComponent();
    }
}
