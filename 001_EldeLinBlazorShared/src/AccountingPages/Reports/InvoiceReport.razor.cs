/*
 * Renders an authorized sales-invoice report: a Syncfusion grid of vouchers whose rows come from a
 * Web API endpoint, plus export and print buttons and a side panel of filters. Initialization
 * loads translated labels and the company's date and number settings, seeds the report period,
 * then builds the query string, and only after that allows rendering. Filter controls write
 * straight into ReportParameters, but the grid sees new values only when Filter rebuilds
 * Parameter, because the grid's data URL is ReportUrl followed by that query string. The grid
 * reference captured at render time is what Filter, the export and the print components use.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Authorization;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Data;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Setup;
using EldeLin.Blazor.Shared.Services.InventoryServices.Reports;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports;
using EldeLin.Blazor.Shared.Services.InventoryServices;
using System.Linq;
using EldeLin.Blazor.Shared.Services.AccountingServices;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.Components.ReportComponents.FilterComponents;

using Operator = EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports.Operator;

namespace EldeLin.Blazor.Shared.AccountingPages.Reports
{
    [Authorize]
    public class InvoiceReport : ComponentBase
    {
        /// <summary>
        /// Base endpoint for the grid's data manager and for the export and print components, so
        /// all three hit the same report.
        /// </summary>
        private const string ReportUrl = "api/invoice/InvoiceReport";

        /// <summary>
        /// Set by the component reference capture in BuildGrid when the grid renders, and stays
        /// null until the first render with Render true.
        /// </summary>
        public SfGrid<Voucher> grid { get; set; }
        [Inject]
        public IDictionaryService? Dictionary { get; set; }
        [Inject]
        public SharedAuthService? SharedAuthService { get; set; }
        public Query GridQuery { get; set; }
        public byte ReportId { get; set; }
        /// <summary>
        /// Gate read by BuildRenderTree; it stays false until initialization has finished, so no
        /// markup is built from an empty Lang or unset report parameters.
        /// </summary>
        public bool Render { get; set; }
        [Inject]
        public AccDashboardService? AccDashboardService { get; set; }
        /// <summary>
        /// Blazor can render after the first await in this method; Render is still false then, so
        /// that pass outputs nothing.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            ReportId = 55;

            // Every label and header below is looked up in this dictionary with GetValueOrDefault,
            // so a missing key yields null text instead of an exception.
            Lang = await Dictionary.GetDictionary(1362);

            //get financial start date and end date
            FormatCurrencey = $"N{SharedAuthService.ActiveCompany.DecimalPlaces}";
            // The company's date format drives the period picker, and the decimal-place format
            // string above drives the aggregate columns, e.g. DecimalPlaces 2 gives "N2".
            DateFormat = SharedAuthService.ActiveCompany.DateFormat;
            // The default period is the active company's start and end dates, which go into the
            // first query string built by Filter below.
            ReportParameters.DateFrom = SharedAuthService.ActiveCompany.StartDate;
            ReportParameters.DateTo = SharedAuthService.ActiveCompany.EndDate;

            // Options for the document type dropdown; the Id is the byte stored in
            // ReportParameters.DocumentType and the Type text is the translated label shown.
            DocumentType = new System.Collections.Generic.List<Operator>
            {
                new Operator(){Id=1,Type=Lang.GetValueOrDefault("All Invoices")},
                new Operator(){Id=2,Type=Lang.GetValueOrDefault("POS Invoices")},
            };

            // Nothing has rendered yet during first initialization, so grid is normally null here
            // and this refresh does not run.
            if (grid != null)
            {
                await grid.Refresh();
            }
            // Builds the initial query string so the grid's first data request already carries the
            // default period and filters.
            await Filter();

            // Set last so the first real render happens only after labels, formats and Parameter
            // are all ready.
            Render=true;
        }

        /// <summary>
        /// Handler of the Filter button and the last step of initialization; it turns the current
        /// ReportParameters into a query string and asks the grid to reload.
        /// </summary>
        public async Task Filter()
        {
            // The panel's bound controls only change ReportParameters; this is the point where
            // those values reach the grid URL used by BuildGrid.
            Parameter = getParameters(ReportParameters);

            // Skipped while no grid exists; after a click the event callback re-renders the
            // component, so the grid also gets the new URL.
            if (grid != null)
            {
                await grid.Refresh();
                await grid.Refresh();
            }
        }

        public Dictionary<string, string> Lang { get; set; } = new Dictionary<string, string>();
        /// <summary>
        /// Shared mutable state: the filter panel writes into it, getParameters reads it, and the
        /// export and print components receive this same instance.
        /// </summary>
        public InventoryReportParameters ReportParameters { get; set; } = new InventoryReportParameters();
        public string DateFormat { get; set; } = string.Empty;
        /// <summary>
        /// Query string appended to ReportUrl, such as "?DateFrom=...&amp;DocumentType=1"; empty
        /// until Filter first runs.
        /// </summary>
        public string Parameter { get; set; } = string.Empty;
        public string FormatCurrencey { get; set; } = string.Empty;
        public List<Operator> DocumentType { get; set; }=new List<Operator>();


        /// <summary>
        /// Turns every public property of the object into query-string pairs through reflection, in
        /// the order reflection returns the properties.
        /// </summary>
        private string getParameters(Object ObjectParameter)
        {
            string parameter = string.Empty;
            foreach (var prop in ObjectParameter.GetType().GetProperties())
            {
                var value = prop.GetValue(ObjectParameter, null);
                // Collections other than strings expand into one pair per element, e.g. a list [3,
                // 7] in SuppliersId gives "SuppliersId=3&SuppliersId=7"; an empty list adds no
                // pair, and a null value gives the key with an empty value.
                var values = value is System.Collections.IEnumerable list && value is not string
                    ? list.Cast<object>() : new[] { value };
                foreach (var item in values)
                {
                    // The first pair starts with "?" and each later one with "&", so the result
                    // can be appended to the URL directly.
                    if (parameter == string.Empty)
                        parameter += "?";
                    else
                        parameter += "&";
                    // Both name and value are escaped so spaces, slashes or ampersands in values
                    // cannot split the query; values come from ToString, so DateTime text follows
                    // the current culture.
                    parameter += $"{Uri.EscapeDataString(prop.Name)}={Uri.EscapeDataString(item?.ToString() ?? string.Empty)}";
                }
            }

            return parameter;

        }

        /// <summary>
        /// Builds the page by hand instead of from markup: the report header with export and print
        /// first, then a row holding the grid column and the filter side panel.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Outputs nothing until OnInitializedAsync has finished.
            if (!Render)
                return;

            builder.OpenComponent<ReportHeader>(0);
            builder.AddAttribute(1, "Title", Lang.GetValueOrDefault("Sales Report"));
            // The header's content holds the export and print components, and both get the URL,
            // the grid accessor and the same ReportParameters instance.
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(header =>
            {
                header.OpenComponent<ExcelExport<Voucher>>(0);
                header.AddAttribute(1, "URL", ReportUrl);
                // Passes a function rather than the grid itself so the child reads the field when
                // it needs it; a value taken now could still be the null from before the grid's
                // first render.
                header.AddAttribute(2, "GetGrid", new Func<SfGrid<Voucher>>(() => grid));
                header.AddAttribute(3, "FileName", "Sales Report");
                header.AddAttribute(4, "MultiPage", true);
                header.AddAttribute(5, "ObjectPatameter", ReportParameters);
                header.CloseComponent();

                header.OpenComponent<PrintReportSfFilter<Voucher>>(6);
                header.AddAttribute(7, "URL", ReportUrl);
                header.AddAttribute(8, "GetGrid", new Func<SfGrid<Voucher>>(() => grid));
                header.AddAttribute(9, "ObjectPatameter", ReportParameters);
                header.AddAttribute(10, "ReportId", ReportId);
                header.CloseComponent();
            }));
            builder.CloseComponent();

            // Bootstrap row: the grid column spans 10 of 12 from medium width and is ordered after
            // the side panel on small screens.
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "row");

            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "col-12 col-md-10 order-2 order-md-1");
            BuildGrid(builder);
            builder.CloseElement();

            // Side panel whose content is produced by BuildFilterPanel.
            builder.OpenComponent<SidePanel>(7);
            builder.AddAttribute(8, "ChildContent", (RenderFragment)BuildFilterPanel);
            builder.CloseComponent();

            builder.CloseElement();
        }

        /// <summary>
        /// Declares the grid with paging, sorting, menu filtering, a column chooser and a vertical
        /// mobile layout, then fills it with the data source, footer sums, columns and page size.
        /// </summary>
        private void BuildGrid(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfGrid<Voucher>>(0);
            builder.AddAttribute(1, "Width", "auto");
            builder.AddAttribute(2, "EnableAltRow", true);
            builder.AddAttribute(3, "AllowResizing", true);
            builder.AddAttribute(4, "AllowPaging", true);
            builder.AddAttribute(5, "ShowColumnChooser", true);
            builder.AddAttribute(6, "AllowSorting", true);
            builder.AddAttribute(7, "AllowFiltering", true);
            builder.AddAttribute(8, "Toolbar", new string[] { "ColumnChooser" });
            builder.AddAttribute(9, "Query", GridQuery);
            builder.AddAttribute(10, "EnableAdaptiveUI", true);
            builder.AddAttribute(11, "AdaptiveUIMode", Syncfusion.Blazor.Grids.AdaptiveMode.Mobile);
            builder.AddAttribute(12, "RowRenderingMode", Syncfusion.Blazor.Grids.RowDirection.Vertical);
            builder.AddAttribute(13, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<GridFilterSettings>(0);
                content.AddAttribute(1, "Type", Syncfusion.Blazor.Grids.FilterType.Menu);
                content.CloseComponent();

                content.OpenComponent<SfDataManager>(2);
                content.AddAttribute(3, "Adaptor", Syncfusion.Blazor.Adaptors.WebApiAdaptor);
                // The URL is rebuilt on each render from ReportUrl and the current Parameter,
                // which is how a new Filter result reaches the Web API adaptor.
                content.AddAttribute(4, "Url", ReportUrl + Parameter);
                content.CloseComponent();

                // Footer sums: the first uses the plain footer, the other eight the wrapped one,
                // and the field names match the grid columns below.
                content.OpenComponent<GridAggregates>(5);
                content.AddAttribute(6, "ChildContent", (RenderFragment)(aggregates =>
                {
                    aggregates.OpenComponent<GridAggregate>(0);
                    aggregates.AddAttribute(1, "ChildContent", (RenderFragment)(aggregate =>
                    {
                        aggregate.OpenComponent<GridAggregateColumns>(0);
                        aggregate.AddAttribute(1, "ChildContent", (RenderFragment)(columns =>
                        {
                            AddSumAggregate(columns, 0, "TotalBeforeDiscountAndTax", PlainSumFooter);
                            AddSumAggregate(columns, 1, "TotalDiscount", WrappedSumFooter);
                            AddSumAggregate(columns, 2, "TotalBeforeTax", WrappedSumFooter);
                            AddSumAggregate(columns, 3, "Tax", WrappedSumFooter);
                            AddSumAggregate(columns, 4, "Total", WrappedSumFooter);
                            AddSumAggregate(columns, 5, "Cost", WrappedSumFooter);
                            AddSumAggregate(columns, 6, "Profit", WrappedSumFooter);
                            AddSumAggregate(columns, 7, "AmountPaid", WrappedSumFooter);
                            AddSumAggregate(columns, 8, "Remaining", WrappedSumFooter);
                        }));
                        aggregate.CloseComponent();
                    }));
                    aggregates.CloseComponent();
                }));
                content.CloseComponent();

                content.OpenComponent<GridColumns>(7);
                content.AddAttribute(8, "ChildContent", (RenderFragment)BuildColumns);
                content.CloseComponent();

                content.OpenComponent<GridPageSettings>(9);
                content.AddAttribute(10, "PageSize", 20);
                content.CloseComponent();
            }));
            // Keeps grid pointing at the live SfGrid instance, which Filter and the header
            // accessors rely on.
            builder.AddComponentReferenceCapture(14, reference => grid = (SfGrid<Voucher>)reference);
            builder.CloseComponent();
        }

        /// <summary>
        /// Columns in display order; amount columns format each row with that voucher's own
        /// DecimalPlaces, while the footer aggregates take the company-wide FormatCurrencey.
        /// </summary>
        private void BuildColumns(RenderTreeBuilder columns)
        {
            AddColumn(columns, 0, "VoucherCode", "Code");

            columns.OpenComponent<GridColumn>(1);
            columns.AddAttribute(2, "Field", "VoucherDate");
            columns.AddAttribute(3, "HeaderText", Lang.GetValueOrDefault("Date"));
            columns.AddAttribute(4, "Format", "d");
            columns.CloseComponent();

            AddColumn(columns, 5, "VoucherReference", "Reference");
            AddColumn(columns, 6, "PartnerName", "Client");
            // Example: TotalBeforeDiscountAndTax 1234.5 with DecimalPlaces 2 formats with "N2" as
            // 1,234.50 under an English culture.
            AddColumn(columns, 7, "TotalBeforeDiscountAndTax", "Total Before Discount and Tax",
                AmountTemplate(voucher => voucher.TotalBeforeDiscountAndTax.ToString($"N{voucher.DecimalPlaces}")));
            AddColumn(columns, 8, "TotalDiscount", "Discount",
                AmountTemplate(voucher => voucher.TotalDiscount.ToString($"N{voucher.DecimalPlaces}")));
            AddColumn(columns, 9, "TotalBeforeTax", "Total Before Tax",
                AmountTemplate(voucher => voucher.TotalBeforeTax.ToString($"N{voucher.DecimalPlaces}")));
            AddColumn(columns, 10, "Tax", "Tax",
                AmountTemplate(voucher => voucher.Tax.ToString($"N{voucher.DecimalPlaces}")));
            AddColumn(columns, 11, "Total", "Total",
                AmountTemplate(voucher => voucher.Total.ToString($"N{voucher.DecimalPlaces}")));
            AddColumn(columns, 12, "Cost", "Cost",
                AmountTemplate(voucher => voucher.Cost.ToString($"N{voucher.DecimalPlaces}")));
            AddColumn(columns, 13, "Profit", "Profit",
                AmountTemplate(voucher => voucher.Profit.ToString($"N{voucher.DecimalPlaces}")));
            AddColumn(columns, 14, "ProfitRatio", "Profit Ratio",
                AmountTemplate(voucher => voucher.ProfitRatio.ToString($"N{voucher.DecimalPlaces}")));

            columns.OpenComponent<GridColumn>(15);
            columns.AddAttribute(16, "Field", "StatusName");
            columns.AddAttribute(17, "HeaderText", Lang.GetValueOrDefault("Status"));
            columns.AddAttribute(18, "AllowFiltering", false);
            // Status cell shows the shared Status component instead of plain text, with filtering
            // turned off for this column.
            columns.AddAttribute(19, "Template", (RenderFragment<object>)(context => status =>
            {
                var voucher = context as Voucher;
                status.OpenComponent<EldeLin.Blazor.Shared.Components.Utilities.Status>(0);
                status.AddAttribute(1, "StatusName", Lang.GetValueOrDefault(voucher?.StatusName ?? string.Empty));
                // A missing row context gives an empty, translated status name and status id 0
                // rather than an exception.
                status.AddAttribute(2, "StatusId", voucher != null ? voucher.StatusId : (byte)0);
                status.AddAttribute(3, "ModuleCode", "ACC");
                status.CloseComponent();
            }));
            columns.CloseComponent();

            AddColumn(columns, 20, "CostCentreName", "Cost Centre");
            AddColumn(columns, 21, "AmountPaid", "Amount Paid");
            AddColumn(columns, 22, "Remaining", "Remaining");
        }

        /// <summary>
        /// Adds one grid column with a translated header; the template is set only when one is
        /// given, and otherwise the grid shows the raw field value.
        /// </summary>
        private void AddColumn(RenderTreeBuilder columns, int sequence, string field, string headerKey, RenderFragment<object>? template = null)
        {
            columns.OpenComponent<GridColumn>(sequence);
            columns.AddAttribute(0, "Field", field);
            columns.AddAttribute(1, "HeaderText", Lang.GetValueOrDefault(headerKey));
            if (template != null)
                columns.AddAttribute(2, "Template", template);
            columns.CloseComponent();
        }

        /// <summary>
        /// Wraps a voucher-to-text function as a cell template; the grid hands the row as object,
        /// so it is cast back first.
        /// </summary>
        private static RenderFragment<object> AmountTemplate(Func<Voucher, string> format) =>
            context => cell =>
            {
                var voucher = context as Voucher;
                // A context that is not a Voucher renders no text.
                cell.AddContent(0, voucher != null ? format(voucher) : null);
            };

        /// <summary>
        /// Adds a Sum aggregate for one field with the company currency format and the given footer
        /// template.
        /// </summary>
        private void AddSumAggregate(RenderTreeBuilder columns, int sequence, string field, RenderFragment<object> footer)
        {
            columns.OpenComponent<GridAggregateColumn>(sequence);
            columns.AddAttribute(0, "Field", field);
            columns.AddAttribute(1, "Type", Syncfusion.Blazor.Grids.AggregateType.Sum);
            // FormatCurrencey is read while the grid renders, so it already holds the "N" plus
            // decimal places value set in initialization.
            columns.AddAttribute(2, "Format", FormatCurrencey);
            columns.AddAttribute(3, "FooterTemplate", footer);
            columns.CloseComponent();
        }

        /// <summary>
        /// Footer that writes the sum directly, used only for the first amount column.
        /// </summary>
        private static readonly RenderFragment<object> PlainSumFooter = context => footer =>
        {
            var aggregate = context as AggregateTemplateContext;
            footer.AddContent(0, aggregate.Sum);
        };

        /// <summary>
        /// Same sum as PlainSumFooter, but placed inside a div and paragraph.
        /// </summary>
        private static readonly RenderFragment<object> WrappedSumFooter = context => footer =>
        {
            var aggregate = context as AggregateTemplateContext;
            footer.OpenElement(0, "div");
            footer.OpenElement(1, "p");
            footer.AddContent(2, aggregate.Sum);
            footer.CloseElement();
            footer.CloseElement();
        };

        /// <summary>
        /// Filter side panel: period, client, status and document type sections followed by the
        /// Filter button; each control writes straight into ReportParameters.
        /// </summary>
        private void BuildFilterPanel(RenderTreeBuilder panel)
        {
            panel.OpenComponent<ItemSidePanel>(0);
            panel.AddAttribute(1, "Title", Lang.GetValueOrDefault("Period"));
            panel.AddAttribute(2, "ChildContent", (RenderFragment)(period =>
            {
                period.OpenComponent<Syncfusion.Blazor.Calendars.SfDateRangePicker<DateTime>>(0);
                period.AddAttribute(1, "Format", DateFormat);
                period.AddAttribute(2, "StartDate", ReportParameters.DateFrom);
                // Value, changed callback and expression together give the same two-way binding
                // that @bind-Value would generate for each date of the range.
                period.AddAttribute(3, "StartDateChanged", EventCallback.Factory.Create<DateTime>(this, value => ReportParameters.DateFrom = value));
                period.AddAttribute(4, "StartDateExpression", (Expression<Func<DateTime>>)(() => ReportParameters.DateFrom));
                period.AddAttribute(5, "EndDate", ReportParameters.DateTo);
                period.AddAttribute(6, "EndDateChanged", EventCallback.Factory.Create<DateTime>(this, value => ReportParameters.DateTo = value));
                period.AddAttribute(7, "EndDateExpression", (Expression<Func<DateTime>>)(() => ReportParameters.DateTo));
                period.CloseComponent();
            }));
            panel.CloseComponent();

            panel.OpenComponent<ItemSidePanel>(3);
            panel.AddAttribute(4, "Title", Lang.GetValueOrDefault("Client"));
            panel.AddAttribute(5, "ChildContent", (RenderFragment)(client =>
            {
                client.OpenComponent<CustomerMultiSelection>(0);
                // The customer selection is bound to ReportParameters.SuppliersId, which
                // getParameters then sends under that property name.
                client.AddAttribute(1, "Customers", ReportParameters.SuppliersId);
                client.AddAttribute(2, "CustomersChanged", EventCallback.Factory.Create<List<int>>(this, value => ReportParameters.SuppliersId = value));
                client.CloseComponent();
            }));
            panel.CloseComponent();

            panel.OpenComponent<ItemSidePanel>(6);
            panel.AddAttribute(7, "Title", Lang.GetValueOrDefault("Status"));
            panel.AddAttribute(8, "ChildContent", (RenderFragment)(status =>
            {
                status.OpenComponent<StatusMultiSelection>(0);
                status.AddAttribute(1, "Status", ReportParameters.StatusId);
                status.AddAttribute(2, "StatusChanged", EventCallback.Factory.Create<List<byte>>(this, value => ReportParameters.StatusId = value));
                status.CloseComponent();
            }));
            panel.CloseComponent();

            panel.OpenComponent<ItemSidePanel>(9);
            panel.AddAttribute(10, "Title", Lang.GetValueOrDefault("Document Type"));
            panel.AddAttribute(11, "ChildContent", (RenderFragment)(document =>
            {
                // Dropdown keyed by byte, so the selected Id of the DocumentType list is stored
                // directly in ReportParameters.DocumentType.
                document.OpenComponent<Syncfusion.Blazor.DropDowns.SfDropDownList<byte, Operator>>(0);
                document.AddAttribute(1, "DataSource", DocumentType);
                document.AddAttribute(2, "Value", ReportParameters.DocumentType);
                document.AddAttribute(3, "ValueChanged", EventCallback.Factory.Create<byte>(this, value => ReportParameters.DocumentType = value));
                document.AddAttribute(4, "ValueExpression", (Expression<Func<byte>>)(() => ReportParameters.DocumentType));
                document.AddAttribute(5, "ChildContent", (RenderFragment)(fields =>
                {
                    fields.OpenComponent<Syncfusion.Blazor.DropDowns.DropDownListFieldSettings>(0);
                    // Maps the dropdown to the Operator properties: Id as the stored value and
                    // Type as the visible text.
                    fields.AddAttribute(1, "Value", "Id");
                    fields.AddAttribute(2, "Text", "Type");
                    fields.CloseComponent();
                }));
                document.CloseComponent();
            }));
            panel.CloseComponent();

            panel.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(12);
            panel.AddAttribute(13, "IsPrimary", true);
            panel.AddAttribute(14, "class", "w-100 mt-3");
            // The only place the edited filters reach the grid; changing a control without
            // clicking leaves the current query string in use.
            panel.AddAttribute(15, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Filter));
            panel.AddAttribute(16, "ChildContent", (RenderFragment)(button =>
            {
                button.AddContent(0, Lang.GetValueOrDefault("Filter"));
            }));
            panel.CloseComponent();
        }
    }
}
