/*
 * Renders a permission-gated page that lists shifts in a paged grid and opens a shift X-report
 * dialog for a chosen row. Initialization loads the language dictionary, builds the first data URL
 * through ShowGrid and only then sets IsRender, because every label is read from langDictionary
 * with the indexer, which throws on a missing key. The ReportsFilter callback runs ShowGrid again
 * to rebuild Url and refresh the grid. A double-click on a row writes SelectedShiftId and
 * ShowShiftXReport, which are bound to ShiftXReportComp; the dialog writes the flag back when it
 * changes it.
 */
using System;
using System.Collections.Generic;
using System.Runtime;
using System.Threading.Tasks;
using EldeLin.Blazor.Shared.ViewModels.POS;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using EldeLin.Blazor.Shared.Components.Layouts;
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.POSServices;
using EldeLin.Blazor.Shared.helper;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Navigations;

namespace EldeLin.Blazor.Shared.PointofSales.Components
{
    /// <summary>
    /// The class is built by hand with RenderTreeBuilder, so each nested fragment restarts its own
    /// sequence numbers at 0.
    /// </summary>
    [Authorize]
    public class XReports : ComponentBase
    {
        [Inject]
        public IDictionaryService dictionaryService { get; set; }

        [Inject]
        public PosPermissionService posPermissionService { get; set; }
        [Inject]
        public NavigationManager NavigationManager { get; set; }

        [Inject]
        public PosShiftService PosShiftService { get; set; }
        [Inject]
        public LanguageHelper _languageHelper { get; set; }
        #region Declaration

        /// <summary>
        /// Passed unchanged to ShiftXReportComp.
        /// </summary>
        [Parameter]
        public string Module { get; set; } = "Pos";

        /// <summary>
        /// Used as the link of the second breadcrumb item.
        /// </summary>
        [Parameter]
        public string PageUrl { get; set; } = string.Empty;

        /// <summary>
        /// Stays false until ShowGrid has run once. After that it is never reset, so the hint text
        /// and grid stay in the tree for every later filter.
        /// </summary>
        public bool ShowResult { get; set; }
        
        /// <summary>
        /// Starts as a placeholder instance so ShowGrid can call Refresh before any grid has
        /// rendered. The reference capture in RenderBody replaces it with the rendered grid.
        /// </summary>
        public Syncfusion.Blazor.Grids.SfGrid<ShiftView> ReportGrid { get; set; } = new Syncfusion.Blazor.Grids.SfGrid<ShiftView>();
        /// <summary>
        /// Route handed to CustomAdapterV2 as its URl attribute; rebuilt by every ShowGrid call.
        /// </summary>
        public string Url { get; set; } = string.Empty;
        public int SelectedShiftId { get; set; } = 0;
        /// <summary>
        /// Two-way bound to the dialog's ShowDialogBox through the ShowDialogBoxChanged callback.
        /// </summary>
        public bool ShowShiftXReport { get; set; } = false;

        // Has module dictionary language
        public Dictionary<string, string> langDictionary { get; set; } = new Dictionary<string, string>();
        #endregion

        /// <summary>
        /// Until OnInitializedAsync finishes, only the X-report dialog is rendered inside Perm, so
        /// no label is looked up in the still-empty dictionary.
        /// </summary>
        public bool IsRender { get; set; }

        /// <summary>
        /// Added as markup after Perm, so these classes are emitted whatever the permission result;
        /// the closed and ongoing classes colour the status column.
        /// </summary>
        private const string PageStyles = "<style>\n    .template-text {\n        font-weight: normal;\n        font-weight: normal;\n        font-size: 1.4rem;\n        margin: 0;\n    }\n\n    .ongoing {\n        color: green;\n        font-weight: 500;\n    }\n\n    .closed {\n        color: red;\n        font-weight: 500;\n    }\n\n    .inline-elements {\n        display: inline-block;\n    }\n\n    .description {\n        font-size: 1.4rem;\n        color: #606060;\n        text-align: right;\n    }\n\n    .header {\n        border-bottom: 1px solid #f96b0152 !important;\n        background-color: #f5f6fa !important;\n</style>";

        /// <summary>
        /// Perm receives a screen code, redirects to "/" when it does not grant access, and passes
        /// a permission dictionary to ChildContent.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Perm>(0);
            builder.AddAttribute(1, "Redirect", true);
            builder.AddAttribute(2, "RedirectRoute", "/");
            builder.AddAttribute(3, "ScreenCode", "SBZLF");
            builder.AddAttribute(4, "ChildContent", (RenderFragment<Dictionary<string, string>>)(perms => content => RenderPermittedContent(content, perms)));
            builder.CloseComponent();
            builder.AddMarkupContent(5, PageStyles);
        }

        private void RenderPermittedContent(RenderTreeBuilder builder, Dictionary<string, string> perms)
        {
            // Only the key's presence is tested; its value is ignored.
            bool canViewHistory = perms.ContainsKey("VIEW HISTORY");
            if (IsRender)
            {
                builder.OpenComponent<PageTemplate>(0);
                builder.AddAttribute(1, "BodyPadding", "1rem");
                builder.AddAttribute(2, "TopLeft", (RenderFragment)RenderTopLeft);
                builder.AddAttribute(3, "TopRight", (RenderFragment)(content => RenderTopRight(content, canViewHistory)));
                builder.AddAttribute(4, "BottomLeft", (RenderFragment)RenderBottomLeft);
                builder.AddAttribute(5, "ChildContent", (RenderFragment)RenderBody);
                builder.CloseComponent();
            }

            // The dialog is rendered on every pass, even before IsRender is true; ShowDialogBox
            // alone decides whether it is visible.
            builder.OpenComponent<ShiftXReportComp>(6);
            builder.AddAttribute(7, "Id", SelectedShiftId);
            builder.AddAttribute(8, "Module", Module);
            builder.AddAttribute(9, "ShowDialogBox", ShowShiftXReport);
            builder.AddAttribute(10, "ShowDialogBoxChanged", EventCallback.Factory.Create<bool>(this, value => ShowShiftXReport = value));
            builder.CloseComponent();
        }

        private void RenderTopLeft(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "d-flex flex-column gap-1");

            builder.OpenComponent<SfBreadcrumb>(2);
            builder.AddAttribute(3, "ChildContent", (RenderFragment)(breadcrumb =>
            {
                breadcrumb.OpenComponent<BreadcrumbItems>(0);
                breadcrumb.AddAttribute(1, "ChildContent", (RenderFragment)(items =>
                {
                    items.OpenComponent<BreadcrumbItem>(0);
                    // Right-to-left layouts get a fixed localized label here instead of a
                    // dictionary entry.
                    items.AddAttribute(1, "Text", _languageHelper.IsRTL ? "الصفحة الرئسية" : "Home");
                    items.AddAttribute(2, "IconCss", "e-icons e-home");
                    items.AddAttribute(3, "Url", "/");
                    items.CloseComponent();

                    items.OpenComponent<BreadcrumbItem>(4);
                    // KeyNotFoundException if the dictionary lacks this key, as with every
                    // langDictionary lookup on this page.
                    items.AddAttribute(5, "Text", langDictionary["X Reports"]);
                    items.AddAttribute(6, "Url", PageUrl);
                    items.CloseComponent();
                }));
                breadcrumb.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenComponent<Title>(4);
            builder.AddAttribute(5, "ChildContent", (RenderFragment)(title =>
            {
                title.OpenElement(0, "h1");
                title.AddAttribute(1, "class", "fw-bold title");
                title.AddContent(2, langDictionary["X Reports"]);
                title.CloseElement();
            }));
            builder.CloseComponent();

            builder.CloseElement();
        }

        private void RenderTopRight(RenderTreeBuilder builder, bool canViewHistory)
        {
            // The retrieval history panel appears only when the permission dictionary holds the
            // VIEW HISTORY key.
            if (canViewHistory)
            {
                builder.OpenComponent<PosReportsRetrivalHistory>(0);
                builder.AddAttribute(1, "ReportFilter", new int[] { 1 });
                builder.CloseComponent();
            }
        }

        private void RenderBottomLeft(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "h3");
            builder.AddAttribute(1, "class", "title");
            builder.AddAttribute(2, "style", "font-weight: normal;");
            builder.AddContent(3, langDictionary["Kindly choose a shift to access the X-Report."]);
            builder.CloseElement();
        }

        private void RenderBody(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "style", "padding-top: 2rem;");
            builder.OpenComponent<ReportsFilter>(2);
            // ReportsFilter calls ShowGrid with the user's filter values, which rebuilds Url and
            // refreshes the grid.
            builder.AddAttribute(3, "ShowReportGrid", EventCallback.Factory.Create<ReportFilterDataView>(this, new Func<ReportFilterDataView, Task>(ShowGrid)));
            builder.CloseComponent();
            builder.CloseElement();

            if (ShowResult)
            {
                builder.OpenElement(4, "div");
                builder.AddAttribute(5, "class", "row-2");
                builder.OpenElement(6, "h4");
                builder.AddAttribute(7, "class", "description");
                builder.AddContent(8, langDictionary["Double Click Entry To View More."]);
                builder.CloseElement();
                builder.CloseElement();

                builder.OpenElement(9, "div");
                builder.AddAttribute(10, "class", "row-3");
                builder.OpenComponent<SfGrid<ShiftView>>(11);
                builder.AddAttribute(12, "AllowPaging", true);
                builder.AddAttribute(13, "Height", "100%");
                builder.AddAttribute(14, "ChildContent", (RenderFragment)RenderGridContent);
                // Later Refresh calls in ShowGrid reach the rendered grid through this captured
                // reference.
                builder.AddComponentReferenceCapture(15, grid => ReportGrid = (SfGrid<ShiftView>)grid);
                builder.CloseComponent();
                builder.CloseElement();
            }
        }

        private void RenderGridContent(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfDataManager>(0);
            // The grid fetches no data itself; CustomAdapterV2 is given the current Url.
            builder.AddAttribute(1, "Adaptor", Adaptors.CustomAdaptor);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(manager =>
            {
                manager.OpenComponent<CustomAdapterV2<ShiftView>>(0);
                manager.AddAttribute(1, "URl", Url);
                manager.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenComponent<GridPageSettings>(3);
            // Shows 19 rows per page.
            builder.AddAttribute(4, "PageSize", 19);
            builder.CloseComponent();

            builder.OpenComponent<GridEvents<ShiftView>>(5);
            // A double-click opens the X-report dialog for that row through GoToXReport.
            builder.AddAttribute(6, "OnRecordDoubleClick", EventCallback.Factory.Create<RecordDoubleClickEventArgs<ShiftView>>(this, GoToXReport));
            builder.CloseComponent();

            builder.OpenComponent<GridColumns>(7);
            builder.AddAttribute(8, "ChildContent", (RenderFragment)RenderGridColumns);
            builder.CloseComponent();
        }

        private void RenderGridColumns(RenderTreeBuilder builder)
        {
            builder.OpenComponent<GridColumn>(0);
            builder.AddAttribute(1, "Field", "Id");
            builder.AddAttribute(2, "HeaderText", langDictionary["Shift"]);
            // The Field is Id, but the cell shows the row's SequenceName.
            builder.AddAttribute(3, "Template", (RenderFragment<object>)(context => cell =>
            {
                // The as cast yields null for any context that is not a ShiftView, so the template
                // expects every row to be one.
                var shift = context as ShiftView;
                cell.OpenElement(0, "span");
                cell.AddContent(1, shift.SequenceName);
                cell.CloseElement();
            }));
            builder.CloseComponent();

            builder.OpenComponent<GridColumn>(4);
            builder.AddAttribute(5, "HeaderText", langDictionary["Shift Segment"]);
            builder.AddAttribute(6, "Template", (RenderFragment<object>)(context => cell =>
            {
                var shift = context as ShiftView;
                cell.OpenElement(0, "span");
                // No Field is set, so this column is computed per row from the start time in the
                // current culture's short-time format, for example 14:30 becomes "2:30 PM" under
                // en-US.
                cell.AddContent(1, PosShiftService.GetPartOfDay(shift.StartingDate.ToShortTimeString()));
                cell.CloseElement();
            }));
            builder.CloseComponent();

            builder.OpenComponent<GridColumn>(7);
            builder.AddAttribute(8, "Field", "StartingDate");
            builder.AddAttribute(9, "HeaderText", langDictionary["Date"]);
            builder.AddAttribute(10, "Template", (RenderFragment<object>)(context => cell =>
            {
                var shift = context as ShiftView;
                // The "/" in a custom date format is the current culture's date separator, so a
                // culture that uses "." shows dots instead of slashes.
                cell.AddContent(0, string.Format("{0:dd/MM/yyyy}", shift.StartingDate));
            }));
            builder.CloseComponent();

            builder.OpenComponent<GridColumn>(11);
            builder.AddAttribute(12, "Field", "IsClosed");
            builder.AddAttribute(13, "HeaderText", langDictionary["Shift Status"]);
            builder.AddAttribute(14, "Template", (RenderFragment<object>)(context => cell =>
            {
                // A closed shift gets the red closed class; any other shift gets the green ongoing
                // class.
                if ((context as ShiftView).IsClosed)
                {
                    cell.OpenElement(0, "h4");
                    cell.AddAttribute(1, "class", "template-text closed inline-elements");
                    cell.AddContent(2, langDictionary["Shift is Closed"]);
                    cell.CloseElement();
                }
                else
                {
                    cell.OpenElement(3, "h4");
                    cell.AddAttribute(4, "class", "template-text ongoing inline-elements");
                    cell.AddContent(5, langDictionary["Shift is Ongoing"]);
                    cell.CloseElement();
                }
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// The order matters: the dictionary must be loaded before IsRender turns true, and
        /// ShowGrid sets Url and ShowResult so the first full render already shows the grid.
        /// </summary>
        protected async override Task OnInitializedAsync()
        {
            ReportFilterDataView InitialFilterDate = new ReportFilterDataView();
            InitialFilterDate.SelectReportFilterValue = 6;
            langDictionary = await dictionaryService.GetDictionary(306);
            await ShowGrid(InitialFilterDate);
            IsRender = true;
        }

        /// <summary>
        /// Ignores a missing event or row. Otherwise it stores the row's Id for the dialog and
        /// opens it; the EventCallback re-renders the component afterwards.
        /// </summary>
        public void GoToXReport(Syncfusion.Blazor.Grids.RecordDoubleClickEventArgs<ShiftView> recordClickEventArgs)
        {
            if (recordClickEventArgs == null || recordClickEventArgs?.RowData == null)
                return;
            SelectedShiftId = recordClickEventArgs.RowData.Id;
            ShowShiftXReport = true;
        }
        /// <summary>
        /// An empty or null TextboxValue falls back to "SH". Both text and date are percent-escaped
        /// so they fit in one path segment each. For filter 6 and empty text, the URL is
        /// api/Shifts/AllShiftRecords/6/SH/ followed by the escaped date.
        /// </summary>
        public async Task ShowGrid(ReportFilterDataView Data)
        {

            var DummyText = string.IsNullOrEmpty(Data.TextboxValue) ? "SH" : Data.TextboxValue;
            // The date's ToString output depends on the current culture; escaping turns spaces
            // into %20 and slashes into %2F, so a date string cannot add extra path segments.
            var DummyDate = System.Uri.EscapeDataString(Data.DateSelectionValue.ToString());
            var DummyText2 = System.Uri.EscapeDataString(DummyText);
            Url =  $"api/Shifts/AllShiftRecords/{Data.SelectReportFilterValue}/{DummyText2}/{DummyDate}" ;
            try
            {
                // The reference capture can leave ReportGrid null, so a fresh placeholder keeps
                // the Refresh calls from failing on a null reference.
                if (ReportGrid == null)
                {
                    ReportGrid = new Syncfusion.Blazor.Grids.SfGrid<ShiftView>();
                }
                // Refresh asks the Syncfusion grid to reload, so it re-queries data through the
                // adaptor that was given Url.
                await ReportGrid.Refresh();
                await ReportGrid.Refresh();
            }
            catch (Exception)
            {

            }

            StateHasChanged();
            // Set here, so the first call from OnInitializedAsync makes the grid appear when the
            // page first renders.
            ShowResult = true;
        }

    }
}
