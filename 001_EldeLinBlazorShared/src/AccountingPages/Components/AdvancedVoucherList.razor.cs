/*
 * Renders a paged voucher grid by building a PagedListTemplate<Voucher> in code. It hands that
 * template the title, routes, screen code and a filter object, plus three render fragments for
 * export buttons, footer aggregates and columns. On initialization it fetches totals from
 * DataRoute + "/Totals" into data, which the footer templates read each time they render. The
 * component reference captured into PlGrid lets the export and print components reach the
 * underlying SfGrid when they ask for it. The date and status filter templates write straight into
 * the shared Filter object, which the template also receives as CustomFilters.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Grids;
using EldeLin.Blazor.Shared.Components.Layouts;
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.ViewModels.Accounting;



namespace EldeLin.Blazor.Shared.AccountingPages.Components
{
    public class AdvancedVoucherList : ComponentBase
    {
        [Inject] public HttpClientHelper httpClient { get; set; } = default!;
        [Inject] public NavigationManager navManager { get; set; } = default!;

        [Parameter] public string Title { get; set; } = string.Empty;
        [Parameter] public string Route { get; set; } = string.Empty;
        [Parameter] public string ScreenCode { get; set; } = string.Empty;
        [Parameter] public string DataRoute { get; set; } = string.Empty;
        /// <summary>
        /// Not marked [Parameter], so it stays 230 unless code in this class changes it; it is
        /// passed to the template as ScreenId.
        /// </summary>
        public int screenid { get; set; } = 230;

        /// <summary>
        /// The same instance goes to the template as CustomFilters and is mutated by DateFilter and
        /// StatusFilter, so filter edits are visible through that reference without passing it
        /// again.
        /// </summary>
        public CustomFilter Filter { get; set; } = new CustomFilter();
        public class CustomFilter
        {
            /// <summary>
            /// Stays 0 until the StatusSelector raises ValueChanged.
            /// </summary>
            public byte StatusId { get; set; }
            /// <summary>
            /// Starts at the local date and time when the component is constructed, time of day
            /// included.
            /// </summary>
            public DateTime VoucherDate { get; set; } = DateTime.Now;
        }
        [Parameter] public Func<PaginationParams, Task<PagedList<Voucher>>> GetVouchers { get; set; } = default!;
        /// <summary>
        /// Null until the reference capture in BuildRenderTree runs, so code must not read it
        /// during construction or initialization.
        /// </summary>
        public PagedListTemplate<Voucher> PlGrid { get; set; } = default!;

        public SumTotals data { get; set; } = new SumTotals();
        protected override async Task OnInitializedAsync()
        {
            // Until this await completes, data is the default SumTotals with every sum at 0, so a
            // render that happens earlier shows zeros in the footers.
            data = await httpClient.Get<SumTotals>(DataRoute + "/Totals", true); 

        }

        /// <summary>
        /// Sequence numbers are fixed literals so Blazor's diff can match each attribute to the
        /// same one across renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<PagedListTemplate<Voucher>>(0);
            builder.AddAttribute(1, "Title", Title);
            builder.AddAttribute(2, "ScreenCode", ScreenCode);
            builder.AddAttribute(3, "ScreenId", screenid);
            builder.AddAttribute(4, "Route", Route);
            builder.AddAttribute(5, "DataRoute", DataRoute);
            builder.AddAttribute(6, "CustomFilters", Filter);
            builder.AddAttribute(7, "AllowPagination", true);
            // The casts turn the method groups into RenderFragment<Dictionary<string, string>>,
            // and the template calls them with the dictionary used here for localized labels.
            builder.AddAttribute(8, "BottomRight", (RenderFragment<Dictionary<string, string>>)ExportButtons);
            builder.AddAttribute(9, "PlGridAggregates", (RenderFragment<Dictionary<string, string>>)Aggregates);
            builder.AddAttribute(10, "PlGridColumns", (RenderFragment<Dictionary<string, string>>)Columns);
            builder.AddComponentReferenceCapture(11, value => PlGrid = (PagedListTemplate<Voucher>)value);
            builder.CloseComponent();
        }

        private RenderFragment ExportButtons(Dictionary<string, string> langDictionary) => builder =>
        {
            builder.OpenComponent<ExcelExport<Voucher>>(0);
            builder.AddAttribute(1, "URL", DataRoute);
            // The Func reads PlGrid.Grid only when the export component invokes it, not when this
            // fragment is built.
            builder.AddAttribute(2, "GetGrid", new Func<SfGrid<Voucher>>(() => PlGrid.Grid));
            builder.AddAttribute(3, "FileName", Title);
            builder.AddAttribute(4, "MultiPage", true);
            builder.CloseComponent();

            // Numbering continues from 5 so the two sibling components in this fragment keep
            // distinct sequence numbers.
            builder.OpenComponent<PrintReportList<Voucher>>(5);
            builder.AddAttribute(6, "URL", DataRoute);
            builder.AddAttribute(7, "GetGrid", new Func<SfGrid<Voucher>>(() => PlGrid.Grid));
            builder.CloseComponent();
        };

        /// <summary>
        /// Builds two footer rows. The first shows Posted under the Total column and Unposted under
        /// LineNo, and the second shows the overall Total under LineNo. All three values come from
        /// data, not from the grid's own rows.
        /// </summary>
        private RenderFragment Aggregates(Dictionary<string, string> langDictionary) => builder =>
        {
            builder.OpenComponent<GridAggregate>(0);
            builder.AddAttribute(1, "ChildContent", AggregateColumns(columns =>
            {
                AddAggregateColumn(columns, "Total",
                    FooterTemplate(() => DictionaryExtension.GetValueOrDefault(langDictionary, "Posted"), () => data.sumPosted));
                AddAggregateColumn(columns, "LineNo",
                    FooterTemplate(() => DictionaryExtension.GetValueOrDefault(langDictionary, "Unposted"), () => data.sumUnPosted));
            }));
            builder.CloseComponent();

            builder.OpenComponent<GridAggregate>(2);
            builder.AddAttribute(3, "ChildContent", AggregateColumns(columns =>
            {
                AddAggregateColumn(columns, "LineNo",
                    FooterTemplate(() => DictionaryExtension.GetValueOrDefault(langDictionary, "Total"), () => data.sumTotal));
            }));
            builder.CloseComponent();
        };

        private static RenderFragment AggregateColumns(RenderFragment columns) => builder =>
        {
            builder.OpenComponent<GridAggregateColumns>(0);
            builder.AddAttribute(1, "ChildContent", columns);
            builder.CloseComponent();
        };

        /// <summary>
        /// Every column uses AggregateType.Custom with format "C2", and its visible text comes from
        /// the supplied footer template.
        /// </summary>
        private static void AddAggregateColumn(RenderTreeBuilder builder, string field, RenderFragment<object> footer)
        {
            builder.OpenComponent<GridAggregateColumn>(0);
            builder.AddAttribute(1, "Field", field);
            builder.AddAttribute(2, "Type", AggregateType.Custom);
            builder.AddAttribute(3, "Format", "C2");
            builder.AddAttribute(4, "FooterTemplate", footer);
            builder.CloseComponent();
        }

        /// <summary>
        /// Label and value are functions evaluated on every footer render, so once data is replaced
        /// by the fetched totals, a re-render shows the new figures; the context argument is
        /// ignored. For example, a "Posted" label with sumPosted 1500 gives a div reading "Posted:
        /// " followed by the decimal's default text.
        /// </summary>
        private static RenderFragment<object> FooterTemplate(Func<string> label, Func<decimal> value) => context => builder =>
        {
            builder.OpenElement(0, "div");
            builder.AddContent(1, label());
            builder.AddContent(2, ": ");
            builder.AddContent(3, value());
            builder.CloseElement();
        };

        /// <summary>
        /// Builds eight columns, and each header text is looked up in langDictionary through
        /// DictionaryExtension.GetValueOrDefault.
        /// </summary>
        private RenderFragment Columns(Dictionary<string, string> langDictionary) => builder =>
        {
            builder.OpenComponent<GridColumn>(0);
            builder.AddAttribute(1, "Field", "VoucherCode");
            builder.AddAttribute(2, "HeaderText", DictionaryExtension.GetValueOrDefault(langDictionary, "Code"));
            builder.CloseComponent();

            builder.OpenComponent<GridColumn>(3);
            builder.AddAttribute(4, "Field", "PartnerName");
            builder.AddAttribute(5, "HeaderText", DictionaryExtension.GetValueOrDefault(langDictionary, "Partner"));
            builder.CloseComponent();

            builder.OpenComponent<GridColumn>(6);
            builder.AddAttribute(7, "Field", "VoucherDate");
            builder.AddAttribute(8, "HeaderText", DictionaryExtension.GetValueOrDefault(langDictionary, "Date"));
            // Shows only the date part via ToShortDateString, so its format follows the current
            // culture.
            builder.AddAttribute(9, "Template", (RenderFragment<object>)(context => cell =>
            {
                // The grid passes each row as object, and the cast restores the Voucher to read
                // its fields.
                var voucher = context as Voucher;
                cell.OpenElement(0, "span");
                cell.AddContent(1, voucher.VoucherDate.ToShortDateString());
                cell.CloseElement();
            }));
            // Ignores the context and renders DateFilter, which edits Filter.VoucherDate rather
            // than the grid's own filter state.
            builder.AddAttribute(10, "FilterTemplate", (RenderFragment<object>)(context => DateFilter));
            builder.CloseComponent();

            builder.OpenComponent<GridColumn>(11);
            builder.AddAttribute(12, "Field", "VoucherReference");
            builder.AddAttribute(13, "HeaderText", DictionaryExtension.GetValueOrDefault(langDictionary, "Reference"));
            builder.CloseComponent();

            builder.OpenComponent<GridColumn>(14);
            builder.AddAttribute(15, "Field", "VoucherDescription");
            builder.AddAttribute(16, "HeaderText", DictionaryExtension.GetValueOrDefault(langDictionary, "Description"));
            builder.CloseComponent();

            builder.OpenComponent<GridColumn>(17);
            builder.AddAttribute(18, "Field", "Total");
            builder.AddAttribute(19, "HeaderText", DictionaryExtension.GetValueOrDefault(langDictionary, "Total"));
            builder.CloseComponent();

            builder.OpenComponent<GridColumn>(20);
            builder.AddAttribute(21, "Field", "LineNo");
            builder.AddAttribute(22, "HeaderText", DictionaryExtension.GetValueOrDefault(langDictionary, "Number Of Lines"));
            builder.CloseComponent();

            // Sorting and filtering are switched on explicitly for this column, and its cells
            // render a Status component instead of the raw id.
            builder.OpenComponent<GridColumn>(23);
            builder.AddAttribute(24, "Field", "StatusId");
            builder.AddAttribute(25, "HeaderText", DictionaryExtension.GetValueOrDefault(langDictionary, "Status"));
            builder.AddAttribute(26, "AllowSorting", true);
            builder.AddAttribute(27, "AllowFiltering", true);
            builder.AddAttribute(28, "Template", (RenderFragment<object>)(context => cell =>
            {
                var voucher = context as Voucher;
                cell.OpenComponent<Status>(0);
                // The status name is itself a key into langDictionary, giving a localized label;
                // the module code is fixed to "ACC".
                cell.AddAttribute(1, "StatusName", DictionaryExtension.GetValueOrDefault(langDictionary, voucher.StatusName));
                cell.AddAttribute(2, "StatusId", voucher.StatusId);
                cell.AddAttribute(3, "ModuleCode", "ACC");
                cell.CloseComponent();
            }));
            builder.AddAttribute(29, "FilterTemplate", (RenderFragment<object>)(context => StatusFilter));
            builder.CloseComponent();
        };

        /// <summary>
        /// Value, ValueChanged and ValueExpression together form the two-way binding set for
        /// SfDatePicker, and ValueExpression names the bound field.
        /// </summary>
        private void DateFilter(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfDatePicker<DateTime>>(0);
            builder.AddAttribute(1, "Value", Filter.VoucherDate);
            // Creating the callback with this as receiver makes the component re-render after the
            // date changes.
            builder.AddAttribute(2, "ValueChanged", EventCallback.Factory.Create<DateTime>(this, value => Filter.VoucherDate = value));
            builder.AddAttribute(3, "ValueExpression", (Expression<Func<DateTime>>)(() => Filter.VoucherDate));
            builder.CloseComponent();
        }

        private void StatusFilter(RenderTreeBuilder builder)
        {
            builder.OpenComponent<StatusSelector>(0);
            builder.AddAttribute(1, "Value", Filter.StatusId);
            // Only Value and ValueChanged are supplied here; the callback's receiver this makes
            // the component re-render after each status change.
            builder.AddAttribute(2, "ValueChanged", EventCallback.Factory.Create<byte>(this, value => Filter.StatusId = value));
            builder.CloseComponent();
        }
    }
}
