/*
 * A routed, authorized Blazor page that shows an equity statement in a Syncfusion grid, with a
 * date-range side bar. On initialization it loads the translation dictionary for screen 164. It
 * then takes the period and date format from the active company and asks the injected CashFlowVm
 * to load statements. The grid binds to that view model's CashFlowStatements list, and the Run
 * button reloads the list with the current parameters. Header rows get the group-account
 * highlight, and the description column shows default or foreign text depending on a flag set
 * after loading.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using EldeLin.Blazor.Shared.AccountingPages;
using EldeLin.Blazor.Shared.Components;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using EldeLin.Blazor.Shared.ViewModels.Accounting.Reports;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.helper;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Grids;
using System.Threading.Tasks;
using Syncfusion.Blazor.Navigations;
using EldeLin.Blazor.Shared.AuthProvider;

namespace EldeLin.Blazor.Shared.AccountingPages.Reports
{
    [Authorize]
    [Layout(typeof(AccountsLayout))]
    [Route("/EquityStatement")]

    public class EquityStatementReport : ComponentBase
    {
        /// <summary>
        /// The injected view model holds both the loaded statement list and the
        /// CurrentLangISDefault flag, which OnInitializedAsync sets and the description template
        /// reads.
        /// </summary>
        [Inject]
        private CashFlowVm CashFlowSt { get; set; }
        [Inject]
        public IDictionaryService Dictionary { get; set; }
        [Inject]
        private LanguageHelper _languageHelper { get; set; }
        [Inject]
        private NavigationManager NavigationManager { get; set; }
        [Inject]
        private SharedAuthService SharedAuthService { get; set; }

        /// <summary>
        /// This single instance is passed to every report load, and the date-picker callbacks write
        /// into it directly, so Filter always sends the most recently picked range.
        /// </summary>
        public ReportParams ReportParameters { get; set; } = new ReportParams();
        /// <summary>
        /// Starts empty so that Text has a dictionary to read if the page renders before
        /// GetDictionary finishes.
        /// </summary>
        public Dictionary<string, string> Translate { get; set; } = new Dictionary<string, string>();

        public SfGrid<CashFlowStatement> DataGrid { get; set; }
        private string DateFormat { get; set; }

        /// <summary>
        /// Looks up the English label in Translate; the shown keys are the literal English texts.
        /// </summary>
        private string Text(string key)
        {
            return DictionaryExtension.GetValueOrDefault(Translate, key);
        }

        /// <summary>
        /// Sequence numbers are fixed literals so Blazor's diffing can match frames between
        /// renders; the grid keeps numbers 15 to 20 even when it is skipped.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // HasScreen gets a screen code and a redirect route; it is rendered before any report
            // content.
            builder.OpenComponent<HasScreen>(0);
            builder.AddAttribute(1, "RedirectRoute", "/ACC");
            builder.AddAttribute(2, "ReqScreenCode", "HEQXX");
            builder.CloseComponent();

            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "grid");
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "row");

            builder.OpenComponent<ScreenExplantionComp>(7);
            builder.AddAttribute(8, "Screenid", 164);
            builder.AddAttribute(9, "Customid", (int?)216);
            builder.AddAttribute(10, "CallerId", 1);
            builder.CloseComponent();

            builder.OpenElement(11, "h3");
            builder.AddContent(12, Text("Statement of Changes in Equity"));
            builder.CloseElement();

            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "class", "col-10");
            // The grid appears only once the view model has a non-null list, so the column is an
            // empty div until the first load succeeds.
            if (CashFlowSt.CashFlowStatements != null)
            {
                builder.OpenComponent<SfGrid<CashFlowStatement>>(15);
                builder.AddAttribute(16, "DataSource", CashFlowSt.CashFlowStatements);
                builder.AddAttribute(17, "Width", "100%");
                builder.AddAttribute(18, "EnableRtl", _languageHelper.IsRTL);
                builder.AddAttribute(19, "ChildContent", (RenderFragment)BuildGridContent);
                builder.AddComponentReferenceCapture(20, grid => DataGrid = (SfGrid<CashFlowStatement>)grid);
                builder.CloseComponent();
            }
            builder.CloseElement();

            builder.OpenElement(21, "div");
            builder.AddAttribute(22, "class", "col-2 side-bar");
            builder.OpenElement(23, "h4");
            builder.AddContent(24, Text("Period:"));
            builder.CloseElement();

            // These expressions identify the bound DateFrom and DateTo properties for the picker,
            // alongside the values and change callbacks passed below.
            Expression<Func<DateTime>> dateFromExpression = () => ReportParameters.DateFrom;
            Expression<Func<DateTime>> dateToExpression = () => ReportParameters.DateTo;
            builder.OpenComponent<SfDateRangePicker<DateTime>>(25);
            builder.AddAttribute(26, "EnablePersistence", true);
            builder.AddAttribute(27, "Format", DateFormat);
            builder.AddAttribute(28, "StartDate", ReportParameters.DateFrom);
            // Each callback writes the picked date back into ReportParameters; creating it with
            // this as receiver lets the page re-render after the change.
            builder.AddAttribute(29, "StartDateChanged", EventCallback.Factory.Create<DateTime>(this, value => ReportParameters.DateFrom = value));
            builder.AddAttribute(30, "StartDateExpression", dateFromExpression);
            builder.AddAttribute(31, "EndDate", ReportParameters.DateTo);
            builder.AddAttribute(32, "EndDateChanged", EventCallback.Factory.Create<DateTime>(this, value => ReportParameters.DateTo = value));
            builder.AddAttribute(33, "EndDateExpression", dateToExpression);
            builder.CloseComponent();

            builder.OpenComponent<SfButton>(34);
            // The Run button re-queries using whatever ReportParameters holds at click time.
            builder.AddAttribute(35, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Filter));
            builder.AddAttribute(36, "IsPrimary", true);
            builder.AddAttribute(37, "class", "w-100 mt-3");
            builder.AddAttribute(38, "ChildContent", (RenderFragment)(content => content.AddContent(0, Text("Run"))));
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // Defines the group-account class that OnRowDataBound adds to header rows; !important
            // lets it override the grid's own row background.
            builder.AddMarkupContent(39, "<style>\n    .group-account {\n        background-color: #dbf0ff !important;\n        font-weight: bold;\n    }\n</style>");
        }

        /// <summary>
        /// The grid's child content is a toolbar with a Template button, a RowDataBound hook and
        /// two columns. Each nested fragment gets its own builder, so its sequence numbers start
        /// again at 0.
        /// </summary>
        private void BuildGridContent(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfToolbar>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(toolbar =>
            {
                toolbar.OpenComponent<ToolbarItems>(0);
                toolbar.AddAttribute(1, "ChildContent", (RenderFragment)(items =>
                {
                    items.OpenComponent<ToolbarItem>(0);
                    items.AddAttribute(1, "Type", ItemType.Input);
                    items.AddAttribute(2, "Align", ItemAlign.Right);
                    items.AddAttribute(3, "Template", (RenderFragment)(template =>
                    {
                        template.OpenComponent<SfButton>(0);
                        template.AddAttribute(1, "IsPrimary", true);
                        template.AddAttribute(2, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ShowTemplate));
                        template.AddAttribute(3, "ChildContent", (RenderFragment)(content => content.AddContent(0, Text("Template"))));
                        template.CloseComponent();
                    }));
                    items.CloseComponent();
                }));
                toolbar.CloseComponent();
            }));
            builder.CloseComponent();

            // Wires each bound row through OnRowDataBound so header rows can be styled.
            builder.OpenComponent<GridEvents<CashFlowStatement>>(2);
            builder.AddAttribute(3, "RowDataBound", EventCallback.Factory.Create<RowDataBoundEventArgs<CashFlowStatement>>(this, OnRowDataBound));
            builder.CloseComponent();

            builder.OpenComponent<GridColumns>(4);
            builder.AddAttribute(5, "ChildContent", (RenderFragment)(columns =>
            {
                columns.OpenComponent<GridColumn>(0);
                columns.AddAttribute(1, "Field", "CashFlowDescription");
                columns.AddAttribute(2, "HeaderText", Text("Description"));
                columns.AddAttribute(3, "Width", "150");
                // The row context is cast to CashFlowStatement; any other or null context falls
                // back to an empty statement, so an empty span is rendered rather than an
                // exception thrown.
                columns.AddAttribute(4, "Template", (RenderFragment<object>)(context => cell =>
                {
                    var statement = context as CashFlowStatement ?? new CashFlowStatement();
                    // Shows CashFlowDescription when the company language matches the UI language,
                    // and CashFlowDescriptionForeign otherwise; the two branches use distinct
                    // sequence numbers so the diff keeps them apart.
                    if (CashFlowSt.CurrentLangISDefault)
                    {
                        cell.OpenElement(0, "span");
                        cell.AddContent(1, statement.CashFlowDescription);
                        cell.CloseElement();
                        return;
                    }
                    cell.OpenElement(2, "span");
                    cell.AddContent(3, statement.CashFlowDescriptionForeign);
                    cell.CloseElement();
                }));
                columns.CloseComponent();

                columns.OpenComponent<GridColumn>(5);
                columns.AddAttribute(6, "Field", "Amount");
                columns.AddAttribute(7, "HeaderText", Text("Amount"));
                // The column widths are given as 150 and 30, which makes the description column
                // much wider than the amount column.
                columns.AddAttribute(8, "Width", "30");
                columns.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Navigates to the relative EquityTemplate route without a full page load and without
        /// replacing the history entry.
        /// </summary>
        public void ShowTemplate()
        {
            NavigationManager.NavigateTo("EquityTemplate", false, false);
        }
        /// <summary>
        /// The steps run in a fixed order: translations, period and format, report load, then the
        /// language flag. An exception at any step skips the remaining steps and only writes its
        /// message to the console, so a failed load leaves CurrentLangISDefault unchanged.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            try
            {

                Translate = await Dictionary.GetDictionary(164);
                ReportParameters.DateFrom = SharedAuthService.ActiveCompany.StartDate;
                ReportParameters.DateTo = SharedAuthService.ActiveCompany.EndDate;
                DateFormat = SharedAuthService.ActiveCompany.DateFormat;
                ReportParameters.ReportTemplateId = 41;
                await CashFlowSt.GetCashFlowStatementReport(ReportParameters);
                // The company code is lower-cased but LangCode is used as is, so the flag is true
                // only when LangCode equals the lower-cased company code exactly.
                CashFlowSt.CurrentLangISDefault = SharedAuthService.ActiveCompany.LanguageCode.ToLower() == _languageHelper.LangCode;
            }
            catch (Exception ex)
            {

                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// PreventRender is set to true on every row event; only rows whose IsHeader is true get
        /// the group-account class.
        /// </summary>
        internal void OnRowDataBound(RowDataBoundEventArgs<CashFlowStatement> args)
        {
            args.PreventRender = true;
            if (args.Data.IsHeader)
            {
                args.Row.AddClass(new string[] { "group-account" });
            }
        }

        /// <summary>
        /// Reloads the report with the current ReportParameters. The language flag is not
        /// recomputed here, so it keeps the value set during initialization.
        /// </summary>
        private async Task Filter()
        {
            await CashFlowSt.GetCashFlowStatementReport(ReportParameters);
        }
    }
}
