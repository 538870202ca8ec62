/*
 * A sign-in-protected routed page that lists sold products with per-row amounts, fed by a
 * Syncfusion grid that pages, sorts and filters through a Web API endpoint. The side panel binds a
 * date range and product, supplier and location lists into ReportParameters, which holds the
 * filter state. Filter serialises that object into the Parameter query string and refreshes the
 * grid. The grid's data-manager URL is built from Parameter when the tree renders. Initialisation
 * loads the translation dictionary, seeds the period from the active company and then runs Filter
 * once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.Components.ReportComponents.FilterComponents;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.Grids;

namespace EldeLin.Blazor.Shared.AccountingPages.Reports
{
    [Authorize]
    [Layout(typeof(AccountsLayout))]
    [Route("/InvoiceProductsReport")]
    public class InvoiceProductsReport : ComponentBase
    {
        /// <summary>
        /// Assigned by the reference capture on the grid component each time the tree is built. The
        /// header's export and print components read it through delegates, so they get whatever
        /// instance is current when they call.
        /// </summary>
        public SfGrid<ProductsReportView> grid { get; set; }
        [Inject] public IDictionaryService Dictionary { get; set; } = default!;
        [Inject] public SharedAuthService SharedAuthService { get; set; } = default!;

        /// <summary>
        /// Sequence numbers are fixed literals so Blazor's diffing can match the same frames across
        /// renders. Every visible label goes through Lang, and Dictionary.GetValueOrDefault returns
        /// null for a missing key. Before the dictionary loads, or for an untranslated key, titles
        /// therefore render empty.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<EldeLin.Blazor.Shared.Components.Utilities.ReportHeader>(0);
            builder.AddAttribute(1, "Title", Lang.GetValueOrDefault("Sale Products Report"));
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(header =>
            {
                header.OpenComponent<EldeLin.Blazor.Shared.Components.Utilities.ExcelExport<ProductsReportView>>(3);
                // Export and print get the bare endpoint; unlike the grid's data manager,
                // Parameter is not appended here.
                header.AddAttribute(4, "URL", "api/Invoice/InvoiceProductsReport");
                // Passed as a delegate rather than the grid itself, because the grid is captured
                // later in this same render and may still be unassigned when these attributes are
                // set.
                header.AddAttribute(5, "GetGrid", new Func<SfGrid<ProductsReportView>>(() => grid));
                header.AddAttribute(6, "FileName", "Sale Products Report");
                header.AddAttribute(7, "MultiPage", true);
                header.CloseComponent();
                header.OpenComponent<EldeLin.Blazor.Shared.Components.Utilities.PrintReportList<ProductsReportView>>(8);
                header.AddAttribute(9, "URL", "api/Invoice/InvoiceProductsReport");
                header.AddAttribute(10, "GetGrid", new Func<SfGrid<ProductsReportView>>(() => grid));
                header.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "row");
            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "class", "col-12 col-md-10 order-2 order-md-1");
            builder.OpenComponent<SfGrid<ProductsReportView>>(15);
            builder.AddAttribute(16, "Width", "auto");
            builder.AddAttribute(17, "EnableAltRow", true);
            builder.AddAttribute(18, "AllowResizing", true);
            builder.AddAttribute(19, "AllowPaging", true);
            builder.AddAttribute(20, "ShowColumnChooser", true);
            builder.AddAttribute(21, "AllowSorting", true);
            builder.AddAttribute(22, "AllowFiltering", true);
            builder.AddAttribute(23, "Toolbar", new string[] { "ColumnChooser" });
            builder.AddAttribute(24, "EnableAdaptiveUI", true);
            // With adaptive UI in mobile mode, rows are laid out vertically, one field per line,
            // on small screens.
            builder.AddAttribute(25, "AdaptiveUIMode", AdaptiveMode.Mobile);
            builder.AddAttribute(26, "RowRenderingMode", RowDirection.Vertical);
            builder.AddAttribute(27, "ChildContent", (RenderFragment)(gridContent =>
            {
                gridContent.OpenComponent<GridFilterSettings>(28);
                gridContent.AddAttribute(29, "Type", Syncfusion.Blazor.Grids.FilterType.Menu);
                gridContent.CloseComponent();
                gridContent.OpenComponent<SfDataManager>(30);
                // The Web API adaptor sends paging, sorting and filter requests to this URL and
                // expects the server's paged response shape.
                gridContent.AddAttribute(31, "Adaptor", Adaptors.WebApiAdaptor);
                // Parameter is either empty or starts with "?". For example, after Filter it might
                // be "?DateFrom=...&ProductsId=3&ProductsId=7", so the request carries both the
                // report filters and the grid's own query.
                gridContent.AddAttribute(32, "Url", $"api/Invoice/InvoiceProductsReport{Parameter}");
                gridContent.CloseComponent();
                gridContent.OpenComponent<GridColumns>(33);
                gridContent.AddAttribute(34, "ChildContent", (RenderFragment)(columns =>
                {
                    // Field names come from nameof, so renaming a ProductsReportView property
                    // keeps the binding compiling. Each column gets its own outer sequence number
                    // and a region, so the inner numbers 0 to 4 can repeat per column.
                    AddColumn(columns, 35, nameof(ProductsReportView.VoucherCode), "Code");
                    // "d" is the grid's short date format.
                    AddColumn(columns, 36, nameof(ProductsReportView.VoucherDate), "Date", "d");
                    AddColumn(columns, 37, nameof(ProductsReportView.VoucherReference), "Reference");
                    AddColumn(columns, 38, nameof(ProductsReportView.PartnerName), "Supplier");
                    AddColumn(columns, 39, nameof(ProductsReportView.ProductName), "Product");
                    AddColumn(columns, 40, nameof(ProductsReportView.Qty), "Qty");
                    AddColumn(columns, 41, nameof(ProductsReportView.UnitName), "Unit");
                    AddColumn(columns, 42, nameof(ProductsReportView.UnitCost), "Unit Cost");
                    // Each amount is formatted with the row's own DecimalPlaces. For example,
                    // 1234.5 with DecimalPlaces 2 gives "1,234.50" under a culture that uses comma
                    // grouping.
                    AddAmountColumn(columns, 43, nameof(ProductsReportView.TotalBeforeDiscountAndTax), "Total Before Discount and Tax", r => r.TotalBeforeDiscountAndTax.ToString($"N{r.DecimalPlaces}"));
                    AddAmountColumn(columns, 44, nameof(ProductsReportView.TotalDiscount), "Discount", r => r.TotalDiscount.ToString($"N{r.DecimalPlaces}"));
                    AddAmountColumn(columns, 45, nameof(ProductsReportView.TotalBeforeTax), "Total Before Tax", r => r.TotalBeforeTax.ToString($"N{r.DecimalPlaces}"));
                    AddAmountColumn(columns, 46, nameof(ProductsReportView.TotalTax), "Tax", r => r.TotalTax.ToString($"N{r.DecimalPlaces}"));
                    AddAmountColumn(columns, 47, nameof(ProductsReportView.Total), "Total", r => r.Total.ToString($"N{r.DecimalPlaces}"));
                    AddAmountColumn(columns, 48, nameof(ProductsReportView.Cost), "Cost", r => r.Cost.ToString($"N{r.DecimalPlaces}"));
                    AddAmountColumn(columns, 49, nameof(ProductsReportView.Profit), "Profit", r => r.Profit.ToString($"N{r.DecimalPlaces}"));
                    AddAmountColumn(columns, 50, nameof(ProductsReportView.ProfitRatio), "Profit Ratio", r => r.ProfitRatio.ToString($"N{r.DecimalPlaces}"));
                    // The template receives the row as object; if the cast fails, the status falls
                    // back to an empty name and id 0.
                    AddColumn(columns, 51, nameof(ProductsReportView.StatusName), "Status", template: context => status =>
                    {
                        var report = context as ProductsReportView;
                        status.OpenComponent<EldeLin.Blazor.Shared.Components.Utilities.Status>(0);
                        status.AddAttribute(1, "StatusName", Lang.GetValueOrDefault(report?.StatusName ?? string.Empty));
                        status.AddAttribute(2, "StatusId", report != null ? report.StatusId : (byte)0);
                        // The module code is passed as a fixed value.
                        status.AddAttribute(3, "ModuleCode", "ACC");
                        status.CloseComponent();
                    });
                    AddColumn(columns, 52, nameof(ProductsReportView.CostCentreName), "Cost Centre");
                    AddAmountColumn(columns, 53, nameof(ProductsReportView.AmountPaid), "Amount Paid", r => r.AmountPaid.ToString($"N{r.DecimalPlaces}"));
                    AddAmountColumn(columns, 54, nameof(ProductsReportView.Remaining), "Remaining", r => r.Remaining.ToString($"N{r.DecimalPlaces}"));
                }));
                gridContent.CloseComponent();
                gridContent.OpenComponent<GridPageSettings>(55);
                gridContent.AddAttribute(56, "PageSize", 20);
                gridContent.CloseComponent();
            }));
            // Stores the rendered grid instance for Filter, OnInitializedAsync and the header
            // delegates.
            builder.AddComponentReferenceCapture(57, value => grid = (SfGrid<ProductsReportView>)value);
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenComponent<SidePanel>(58);
            builder.AddAttribute(59, "ChildContent", (RenderFragment)(panel =>
            {
                panel.OpenComponent<ItemSidePanel>(60);
                panel.AddAttribute(61, "Title", Lang.GetValueOrDefault("Period"));
                panel.AddAttribute(62, "ChildContent", (RenderFragment)(item =>
                {
                    // Two-way binding is wired by hand: the picker shows ReportParameters' dates,
                    // and each Changed callback writes the new value back. The Expression
                    // attributes identify the bound member. Changing dates alone does not re-query
                    // the grid.
                    item.OpenComponent<SfDateRangePicker<DateTime>>(63);
                    item.AddAttribute(64, "Format", DateFormat);
                    item.AddAttribute(65, "StartDate", ReportParameters.DateFrom);
                    item.AddAttribute(66, "StartDateChanged", EventCallback.Factory.Create<DateTime>(this, value => ReportParameters.DateFrom = value));
                    item.AddAttribute(67, "StartDateExpression", (Expression<Func<DateTime>>)(() => ReportParameters.DateFrom));
                    item.AddAttribute(68, "EndDate", ReportParameters.DateTo);
                    item.AddAttribute(69, "EndDateChanged", EventCallback.Factory.Create<DateTime>(this, value => ReportParameters.DateTo = value));
                    item.AddAttribute(70, "EndDateExpression", (Expression<Func<DateTime>>)(() => ReportParameters.DateTo));
                    item.CloseComponent();
                }));
                panel.CloseComponent();

                panel.OpenComponent<ItemSidePanel>(71);
                panel.AddAttribute(72, "Title", Lang.GetValueOrDefault("Products"));
                panel.AddAttribute(73, "ChildContent", (RenderFragment)(item =>
                {
                    item.OpenComponent<ProductMultiSelection>(74);
                    // The callback replaces the whole list with the component's selection rather
                    // than mutating it.
                    item.AddAttribute(75, "Products", ReportParameters.ProductsId);
                    item.AddAttribute(76, "ProductsChanged", EventCallback.Factory.Create<List<int>>(this, value => ReportParameters.ProductsId = value));
                    item.CloseComponent();
                }));
                panel.CloseComponent();

                panel.OpenComponent<ItemSidePanel>(77);
                panel.AddAttribute(78, "Title", Lang.GetValueOrDefault("Supplier"));
                panel.AddAttribute(79, "ChildContent", (RenderFragment)(item =>
                {
                    item.OpenComponent<SupplierMultiSelection>(80);
                    item.AddAttribute(81, "Suppliers", ReportParameters.SuppliersId);
                    item.AddAttribute(82, "SuppliersChanged", EventCallback.Factory.Create<List<int>>(this, value => ReportParameters.SuppliersId = value));
                    item.CloseComponent();
                }));
                panel.CloseComponent();

                panel.OpenComponent<ItemSidePanel>(83);
                panel.AddAttribute(84, "Title", Lang.GetValueOrDefault("Cost Centre"));
                panel.AddAttribute(85, "ChildContent", (RenderFragment)(item =>
                {
                    // The Cost Centre filter is bound to location ids, which are typed as short
                    // rather than int.
                    item.OpenComponent<LocationMultiSelection>(86);
                    item.AddAttribute(87, "Locations", ReportParameters.LocationsId);
                    item.AddAttribute(88, "LocationsChanged", EventCallback.Factory.Create<List<short>>(this, value => ReportParameters.LocationsId = value));
                    item.CloseComponent();
                }));
                panel.CloseComponent();

                panel.OpenComponent<SfButton>(89);
                panel.AddAttribute(90, "IsPrimary", true);
                panel.AddAttribute(91, "class", "w-100 mt-3");
                // The only user path that turns side-panel choices into a new query is this
                // button.
                panel.AddAttribute(92, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Filter));
                panel.AddAttribute(93, "ChildContent", (RenderFragment)(button =>
                {
                    button.AddContent(94, Lang.GetValueOrDefault("Filter"));
                }));
                panel.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();
        }

        /// <summary>
        /// Wraps one GridColumn in a region keyed by the caller's sequence number. Format and
        /// Template keep fixed inner numbers 3 and 4 even when omitted, so the frame layout stays
        /// stable between renders. The header text is translated through Lang.
        /// </summary>
        private void AddColumn(RenderTreeBuilder builder, int sequence, string field, string headerText, string? format = null, RenderFragment<object>? template = null)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<GridColumn>(0);
            builder.AddAttribute(1, "Field", field);
            builder.AddAttribute(2, "HeaderText", Lang.GetValueOrDefault(headerText));
            if (format != null)
            {
                builder.AddAttribute(3, "Format", format);
            }
            if (template != null)
            {
                builder.AddAttribute(4, "Template", template);
            }
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Renders the cell as text from the supplied formatter instead of the grid's default value
        /// display. A row that is not a ProductsReportView renders an empty cell.
        /// </summary>
        private void AddAmountColumn(RenderTreeBuilder builder, int sequence, string field, string headerText, Func<ProductsReportView, string> amount)
        {
            AddColumn(builder, sequence, field, headerText, template: context => cell =>
            {
                var report = context as ProductsReportView;
                cell.AddContent(0, report != null ? amount(report) : null);
            });
        }

        /// <summary>
        /// The order matters: translations and company settings are set before Filter, so the first
        /// query carries the company's default period.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            // Fetches the dictionary for this page's id; labels stay untranslated until this
            // completes.
            Lang = await Dictionary.GetDictionary(1362);
            DateFormat = SharedAuthService.ActiveCompany.DateFormat;
            // The default report period is the active company's start and end dates.
            ReportParameters.DateFrom = SharedAuthService.ActiveCompany.StartDate;
            ReportParameters.DateTo = SharedAuthService.ActiveCompany.EndDate;
            await grid.Refresh();
            await Filter();
        }
        /// <summary>
        /// Rebuilds Parameter from the current ReportParameters and then asks the grid to reload.
        /// Any change to the filter object's properties changes the query the server receives.
        /// </summary>
        public async Task Filter()
        {
            Parameter = getParameters(ReportParameters);
            await grid.Refresh();

            await grid.Refresh();
        }

        /// <summary>
        /// Starts empty, so lookups return null until OnInitializedAsync replaces it.
        /// </summary>
        public Dictionary<string, string> Lang { get; set; } = new Dictionary<string, string>();
        /// <summary>
        /// Shared state: side-panel callbacks write into it, and getParameters reads every public
        /// property of it.
        /// </summary>
        public InventoryReportParameters ReportParameters { get; set; } = new InventoryReportParameters();
        public string DateFormat { get; set; } = string.Empty;
        /// <summary>
        /// Either empty or a query string beginning with "?", appended directly to the endpoint
        /// URL.
        /// </summary>
        public string Parameter { get; set; } = string.Empty;

        /// <summary>
        /// Builds a query string from every public property of the object, in reflection order: the
        /// first pair is prefixed with "?" and the rest with "&amp;". An object with no properties
        /// yields an empty string. Each value is URL-encoded from its ToString form, and each item
        /// of a list is written as its own pair under the property name.
        /// </summary>
        private string getParameters(object ObjectParameter)
        {
            string parameters = string.Empty;
            var propperties = ObjectParameter.GetType().GetProperties();
            foreach (var p in propperties)
            {
                // Once the first pass adds "?", the string is never empty again, so every later
                // property gets "&". A first property that is an empty list therefore leaves just
                // "?" behind.
                if (parameters == string.Empty)
                {
                    parameters += "?";
                }
                else
                {
                    parameters += "&";
                }
                var value = p.GetValue(ObjectParameter, null);
                // Strings are excluded because string is itself IEnumerable of characters. Without
                // that check a text value would be split into one pair per character.
                if (value is System.Collections.IEnumerable list && value is not string)
                {
                    // Repeats the name once per item. For example, ProductsId [3, 7] becomes
                    // "ProductsId=3&ProductsId=7", and an empty list adds nothing after the
                    // separator.
                    parameters += string.Join("&", list.Cast<object>().Select(v => $"{p.Name}={Uri.EscapeDataString(v?.ToString() ?? string.Empty)}"));
                }
                else
                {
                    // A null value, including a null list, falls through to here and gives "Name="
                    // with an empty value. Dates use their ToString form in the current culture,
                    // with spaces and separators percent-encoded.
                    parameters += $"{p.Name}={Uri.EscapeDataString(value?.ToString() ?? string.Empty)}";
                }
            }
            return parameters;
        }
    }
}
