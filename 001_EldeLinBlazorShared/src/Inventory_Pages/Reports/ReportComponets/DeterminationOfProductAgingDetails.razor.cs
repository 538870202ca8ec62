/*
 * Renders an inventory report page that pairs a paged, sortable grid of product aging rows with a
 * side bar of location and date filters, plus an Excel export in the header. The grid's data
 * adaptor and the export both receive the same ReportParameters object and the same endpoint, so
 * whatever the filters hold is what each of them sends. The filter controls write into
 * ReportParameters, and the button calls the inherited Filter method. Header and column labels
 * come from PDictionary through Text, so nothing renders until that dictionary is set.
 */
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.Grids;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Reports.ReportComponets
{
    public class DeterminationOfProductAgingDetails : DeterminationOfProductAgingDetailsBase
    {
        /// <summary>
        /// Added as a value-less attribute on each plain element so that scoped style rules for
        /// this component match them.
        /// </summary>
        private const string CssScope = "b-dha5ucm0tq";
        private const string ReportUrl = "api/InventoryReports/DeterminationOfProductAgingDetails";

        [Inject]
        NavigationManager NavigationManager { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Every label goes through Text, which reads PDictionary, so rendering is skipped
            // entirely until the dictionary exists.
            if (PDictionary == null)
                return;

            builder.OpenComponent<ReportHeader>(0);
            builder.AddAttribute(1, "Title", Text("Determination Of Product Aging Details"));
            builder.AddAttribute(2, "ChildContent", (RenderFragment)BuildExport);
            builder.CloseComponent();

            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "row");
            builder.AddAttribute(5, CssScope);

            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "col-10");
            builder.AddAttribute(8, CssScope);
            // When Render is false the grid is not built, so the reference capture does not run
            // and Grid keeps its earlier value.
            if (Render)
                BuildGrid(builder);
            builder.CloseElement();

            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "col-2 side-bar");
            builder.AddAttribute(11, CssScope);
            BuildFilters(builder);
            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// Looks up a display label by key in PDictionary, which lets the headers and buttons be
        /// translated.
        /// </summary>
        private string Text(string key)
        {
            return DictionaryExtension.GetValueOrDefault(PDictionary, key);
        }

        private void BuildExport(RenderTreeBuilder builder)
        {
            builder.OpenComponent<ExcelExport<DeterminationOfProductAgingDetailsView>>(0);
            builder.AddAttribute(1, "URL", ReportUrl);
            builder.AddAttribute(2, "ObjectPatameter", ReportParameters);
            builder.AddAttribute(3, "FileName", "ProductAgingDetails");
            // Passes a function rather than the Grid value itself, because Grid is only assigned
            // by the reference capture after the grid renders; the export reads it when it calls
            // the function.
            builder.AddAttribute(4, "GetGrid", new Func<SfGrid<DeterminationOfProductAgingDetailsView>>(() => Grid));
            builder.CloseComponent();
        }

        private void BuildGrid(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfGrid<DeterminationOfProductAgingDetailsView>>(0);
            builder.AddAttribute(1, "Width", "auto");
            builder.AddAttribute(2, "EnableAltRow", true);
            builder.AddAttribute(3, "AllowResizing", true);
            builder.AddAttribute(4, "AllowPaging", true);
            builder.AddAttribute(5, "ShowColumnChooser", true);
            builder.AddAttribute(6, "AllowSorting", true);
            builder.AddAttribute(7, "Toolbar", new string[] { "ColumnChooser" });
            builder.AddAttribute(8, "ChildContent", (RenderFragment)BuildGridContent);
            // Stores the rendered grid instance in the inherited Grid property, which the export's
            // GetGrid function later returns.
            builder.AddComponentReferenceCapture(9, value => Grid = (SfGrid<DeterminationOfProductAgingDetailsView>)value);
            builder.CloseComponent();
        }

        private void BuildGridContent(RenderTreeBuilder builder)
        {
            builder.OpenComponent<GridEvents<DeterminationOfProductAgingDetailsView>>(0);
            // Creating the callback with this as the receiver makes the component re-render after
            // RecordDoubleClickHandler runs.
            builder.AddAttribute(1, "OnRecordDoubleClick",
                EventCallback.Factory.Create<RecordDoubleClickEventArgs<DeterminationOfProductAgingDetailsView>>(
                    this, new Action<RecordDoubleClickEventArgs<DeterminationOfProductAgingDetailsView>>(RecordDoubleClickHandler)));
            builder.CloseComponent();

            builder.OpenComponent<SfDataManager>(2);
            // With the custom adaptor, the nested CustomAdapterV2 fetches rows from ReportUrl
            // using ReportParameters, so the grid and the export share one query.
            builder.AddAttribute(3, "Adaptor", Adaptors.CustomAdaptor);
            builder.AddAttribute(4, "ChildContent", (RenderFragment)(adapter =>
            {
                adapter.OpenComponent<CustomAdapterV2<DeterminationOfProductAgingDetailsView>>(0);
                adapter.AddAttribute(1, "ObjectPatameter", ReportParameters);
                adapter.AddAttribute(2, "URl", ReportUrl);
                adapter.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenComponent<GridPageSettings>(5);
            // Starts at 20 rows per page with five page numbers in the pager, and the user may
            // choose among the four listed sizes.
            builder.AddAttribute(6, "PageCount", 5);
            builder.AddAttribute(7, "PageSize", 20);
            builder.AddAttribute(8, "PageSizes", new string[] { "5", "10", "20", "50" });
            builder.CloseComponent();

            builder.OpenComponent<GridColumns>(9);
            builder.AddAttribute(10, "ChildContent", (RenderFragment)BuildColumns);
            builder.CloseComponent();
        }

        private void BuildColumns(RenderTreeBuilder builder)
        {
            AddColumn(builder, 0, "ReferenceNumber", "Reference Number", null, null);
            AddColumn(builder, 1, "DocumentType", "Document Type", null, null);
            AddColumn(builder, 2, "Qty", "Qty", null, NumberTemplate(row => row.Qty.ToString("N2")));
            // The "d" format shows the short date pattern of the current culture.
            AddColumn(builder, 3, "DocumentDate", "Document Date", "d", null);
            AddColumn(builder, 4, "LastQty", "Last Qty", null, NumberTemplate(row => row.LastQty.ToString("N2")));
            // QtyAging has no format or template, so the grid shows its raw value.
            AddColumn(builder, 5, "QtyAging", "Qty Aging", null, null);
        }

        private void AddColumn(RenderTreeBuilder builder, int region, string field, string headerKey, string format, RenderFragment<object> template)
        {
            // Each column gets its own region, so the sequence numbers 0 to 4 inside AddColumn
            // restart per column and do not clash between the six calls.
            builder.OpenRegion(region);
            builder.OpenComponent<GridColumn>(0);
            builder.AddAttribute(1, "Field", field);
            builder.AddAttribute(2, "HeaderText", Text(headerKey));
            // Skipping sequence 3 or 4 is allowed because the numbers that remain still increase,
            // and the null checks keep the attribute from being sent at all.
            if (format != null)
                builder.AddAttribute(3, "Format", format);
            if (template != null)
                builder.AddAttribute(4, "Template", template);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Builds a cell template that formats a row with the given function. For example, a Qty of
        /// 1234.5 with N2 in an en-US culture shows "1,234.50".
        /// </summary>
        private static RenderFragment<object> NumberTemplate(Func<DeterminationOfProductAgingDetailsView, string> formatter)
        {
            return context => cell =>
            {
                var row = context as DeterminationOfProductAgingDetailsView;
                cell.OpenElement(0, "span");
                cell.AddAttribute(1, CssScope);
                // The template context arrives as object; if it is not a report row, the cast
                // yields null and the span is left empty.
                cell.AddContent(2, row != null ? formatter(row) : null);
                cell.CloseElement();
            };
        }

        private void BuildFilters(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "h4");
            builder.AddAttribute(1, CssScope);
            builder.AddContent(2, Text("Location"));
            builder.AddContent(3, ":");
            builder.CloseElement();
            builder.AddContent(4, " ");

            builder.OpenComponent<LocationSelector>(5);
            builder.AddAttribute(6, "LocationId", ReportParameters.LocationId);
            // This pair of attributes acts as a two-way binding: the selector's change only
            // updates ReportParameters.LocationId and does not by itself reload the grid.
            builder.AddAttribute(7, "LocationIdChanged",
                EventCallback.Factory.Create<short?>(this, new Action<short?>(value => ReportParameters.LocationId = value)));
            builder.CloseComponent();

            builder.OpenElement(8, "h4");
            builder.AddAttribute(9, CssScope);
            builder.AddContent(10, Text("Date"));
            builder.AddContent(11, ":");
            builder.CloseElement();

            builder.OpenComponent<SfDatePicker<DateTime>>(12);
            builder.AddAttribute(13, "Format", DateFormat);
            builder.AddAttribute(14, "Value", ReportParameters.Date);
            builder.AddAttribute(15, "ValueChanged",
                EventCallback.Factory.Create<DateTime>(this, new Action<DateTime>(value => ReportParameters.Date = value)));
            // Supplies the expression that @bind-Value would normally generate, which input
            // components use to identify the bound field.
            builder.AddAttribute(16, "ValueExpression", (Expression<Func<DateTime>>)(() => ReportParameters.Date));
            builder.CloseComponent();

            builder.OpenComponent<SfButton>(17);
            builder.AddAttribute(18, "IsPrimary", true);
            builder.AddAttribute(19, "class", "w-100 mt-3");
            // Clicking the button calls the inherited Filter method; until then, changes to
            // location and date are held only in ReportParameters.
            builder.AddAttribute(20, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(Filter)));
            builder.AddAttribute(21, "ChildContent", (RenderFragment)(content => content.AddContent(0, Text("Filter"))));
            builder.CloseComponent();
        }
    }
}
