/*
 * Builds an inventory movement report page by writing the Blazor render tree by hand. A permission
 * wrapper holds back all output until the translation dictionary PDictionary is loaded. After that
 * it renders a header with an Excel export, a paged grid fed by a custom data adaptor, a filter
 * sidebar and a product-history modal. The export, the grid adaptor and the sidebar inputs all
 * work from ReportParameters and the same report URL, so values edited in the sidebar are the ones
 * the adaptor and exporter are handed. Component references to the grid and the modal are captured
 * into inherited properties while rendering.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.Grids;
using GridTextAlign = Syncfusion.Blazor.Grids.TextAlign;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Reports.ReportComponets;

public class MovementOfProductsAccordingToInvoices : MovementOfProductsAccordingToInvoicesBase
{
    /// <summary>
    /// Added as a valueless attribute to plain elements and price spans so that Blazor CSS
    /// isolation selectors keyed to it match them. Components such as grids and inputs do not get
    /// it.
    /// </summary>
    private const string ScopeId = "b-j4gnggjvq9";
    /// <summary>
    /// The exporter and the grid adaptor both receive this one endpoint, so the export queries the
    /// same report the grid shows.
    /// </summary>
    private const string ReportUrl = "api/InventoryReports/MovementOfProductsAccordingToInvoices";

    [Inject]
    private NavigationManager? NavigationManager { set; get; }

    /// <summary>
    /// Every visible label goes through this lookup in PDictionary. That is why BuildRenderTree
    /// renders nothing until PDictionary is non-null.
    /// </summary>
    private string Translate(string key) => DictionaryExtension.GetValueOrDefault(PDictionary, key);

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Sequence numbers must be fixed per call site and increase within one builder for
        // Blazor's diff to match frames. Nested fragments get their own builder, so their
        // numbering restarts at 0 where it is convenient.
        builder.OpenComponent<Perm>(0);
        builder.AddAttribute(1, "ScreenCode", ScreenCode);
        // Perm receives ScreenCode and invokes this fragment itself. The dictionary argument it
        // passes is ignored, and output goes into the nested builder content.
        builder.AddAttribute(2, "ChildContent", (RenderFragment<Dictionary<string, string>>)(perm => content =>
        {
            // Skipping the report while PDictionary is null keeps Translate from running before
            // translations exist.
            if (PDictionary != null)
            {
                BuildReport(content);
            }
        }));
        builder.CloseComponent();
    }

    private void BuildReport(RenderTreeBuilder builder)
    {
        builder.OpenComponent<ReportHeader>(3);
        builder.AddAttribute(4, "Title", Translate("Movement Of Product According To Invoices"));
        builder.AddAttribute(5, "ChildContent", (RenderFragment)(header =>
        {
            header.OpenComponent<ExcelExport<MovementOfProductsAccordingToInvoicesView>>(6);
            header.AddAttribute(7, "URL", ReportUrl);
            header.AddAttribute(8, "ObjectPatameter", ReportParameters);
            header.AddAttribute(9, "FileName", "ProductsAccordingToInvoices");
            // Passed as a function rather than the grid itself because Grid is assigned only by
            // the reference capture after the grid renders. On first render it would still be
            // unset here.
            header.AddAttribute(10, "GetGrid", new Func<SfGrid<MovementOfProductsAccordingToInvoicesView>>(() => Grid));
            header.CloseComponent();
        }));
        builder.CloseComponent();

        builder.OpenElement(12, "div");
        builder.AddAttribute(13, "class", "row con");
        builder.AddAttribute(14, ScopeId);

        builder.OpenElement(15, "div");
        builder.AddAttribute(16, "class", "col-10 card");
        builder.AddAttribute(17, ScopeId);
        // While Render is false the card stays empty, but the sidebar below is still rendered.
        if (Render)
        {
            BuildGrid(builder);
        }
        builder.CloseElement();

        BuildSideBar(builder);

        builder.CloseElement();

        // The modal sits outside the row layout. Its sequence 261 follows the sidebar's highest
        // number, 260.
        builder.OpenComponent<ProductHistoryComponent<ProductForSearch>>(261);
        // Closing or selecting in the modal calls ProductHistoryClosed with no arguments.
        builder.AddAttribute(262, "OnProductSelected", EventCallback.Factory.Create(this, new System.Action(ProductHistoryClosed)));
        builder.AddComponentReferenceCapture(263, value => ProductHistoryModal = (ProductHistoryComponent<ProductForSearch>)value);
        builder.CloseComponent();
    }

    private void BuildGrid(RenderTreeBuilder builder)
    {
        builder.OpenComponent<SfGrid<MovementOfProductsAccordingToInvoicesView>>(18);
        builder.AddAttribute(19, "Width", "auto");
        builder.AddAttribute(20, "EnableAltRow", true);
        builder.AddAttribute(21, "AllowSorting", true);
        builder.AddAttribute(22, "AllowResizing", true);
        builder.AddAttribute(23, "AllowPaging", true);
        builder.AddAttribute(24, "ShowColumnChooser", true);
        builder.AddAttribute(25, "Toolbar", new string[] { "ColumnChooser" });
        builder.AddAttribute(26, "ChildContent", (RenderFragment)(grid =>
        {
            grid.OpenComponent<SfDataManager>(27);
            // With CustomAdaptor, SfDataManager delegates data requests to the adaptor component
            // nested in its content. Here that adaptor is CustomAdapterV2, given the report
            // parameters and URL.
            grid.AddAttribute(28, "Adaptor", Adaptors.CustomAdaptor);
            grid.AddAttribute(29, "ChildContent", (RenderFragment)(manager =>
            {
                manager.OpenComponent<CustomAdapterV2<MovementOfProductsAccordingToInvoicesView>>(30);
                manager.AddAttribute(31, "ObjectPatameter", ReportParameters);
                manager.AddAttribute(32, "URl", ReportUrl);
                manager.CloseComponent();

                manager.OpenComponent<GridEvents<MovementOfProductsAccordingToInvoicesView>>(34);
                manager.AddAttribute(35, "OnRecordDoubleClick",
                    EventCallback.Factory.Create<RecordDoubleClickEventArgs<MovementOfProductsAccordingToInvoicesView>>(this,
                        new Func<RecordDoubleClickEventArgs<MovementOfProductsAccordingToInvoicesView>, Task>(args => OpenProductHistory(args.RowData.SKU))));
                manager.CloseComponent();
            }));
            grid.CloseComponent();

            grid.OpenComponent<GridPageSettings>(37);
            // Shows 20 rows per page and five page-number buttons, and lets the user pick 5, 10,
            // 20 or 50 rows.
            grid.AddAttribute(38, "PageCount", 5);
            grid.AddAttribute(39, "PageSize", 20);
            grid.AddAttribute(40, "PageSizes", new string[] { "5", "10", "20", "50" });
            grid.CloseComponent();

            grid.OpenComponent<GridColumns>(42);
            grid.AddAttribute(43, "ChildContent", (RenderFragment)(columns =>
            {
                columns.OpenComponent<GridColumn>(44);
                columns.AddAttribute(45, "Field", "ProductName");
                columns.AddAttribute(46, "HeaderText", Translate("Product Name"));
                columns.AddAttribute(47, "Width", "250px");
                columns.CloseComponent();

                columns.OpenComponent<GridColumn>(49);
                columns.AddAttribute(50, "Field", "Unit");
                columns.AddAttribute(51, "HeaderText", Translate("Unit"));
                columns.AddAttribute(52, "TextAlign", GridTextAlign.Center);
                columns.AddAttribute(53, "Width", "80px");
                columns.CloseComponent();

                // Each call emits one stacked header with Qty and Price subcolumns and uses four
                // sequence numbers. Starting points 27 apart (55, 82, 109, 136, 163, 190) leave
                // room, for example Purchase uses 55–58 and Sales 82–85. The lambda picks which
                // price property the Price cell formats.
                BuildColumnGroup(columns, 55, "Purchase", "QtyPurchase", "PricePurchase", row => row.PricePurchase.ToString(row.CurrencyFormat));
                BuildColumnGroup(columns, 82, "Sales", "QtySales", "PriceSales", row => row.PriceSales.ToString(row.CurrencyFormat));
                BuildColumnGroup(columns, 109, "Beginning Inventory", "QtyBeginningInventory", "PriceBeginningInventory", row => row.PriceBeginningInventory.ToString(row.CurrencyFormat));
                BuildColumnGroup(columns, 136, "In Warehouse", "QtyInWarehouse", "PriceInWarehouse", row => row.PriceInWarehouse.ToString(row.CurrencyFormat));
                BuildColumnGroup(columns, 163, "Out Of Warehouse", "QtyOutOfWarehouse", "PriceOutOfWarehouse", row => row.PriceOutOfWarehouse.ToString(row.CurrencyFormat));
                BuildColumnGroup(columns, 190, "Balance", "QtyBalance", "PriceBalance", row => row.PriceBalance.ToString(row.CurrencyFormat));
            }));
            grid.CloseComponent();
        }));
        // Stores the rendered grid in Grid, which the exporter reads through GetGrid.
        builder.AddComponentReferenceCapture(216, value => Grid = (SfGrid<MovementOfProductsAccordingToInvoicesView>)value);
        builder.CloseComponent();
    }

    /// <summary>
    /// Takes sequence through sequence+3 in the caller's builder, so calls must be spaced at least
    /// four apart with no other frames in that range.
    /// </summary>
    private void BuildColumnGroup(RenderTreeBuilder builder, int sequence, string title, string qtyField, string priceField,
        Func<MovementOfProductsAccordingToInvoicesView, string> formatPrice)
    {
        builder.OpenComponent<GridColumn>(sequence);
        builder.AddAttribute(sequence + 1, "HeaderText", Translate(title));
        builder.AddAttribute(sequence + 2, "TextAlign", GridTextAlign.Center);
        builder.AddAttribute(sequence + 3, "ChildContent", (RenderFragment)(group =>
        {
            group.OpenComponent<GridColumns>(0);
            group.AddAttribute(1, "ChildContent", (RenderFragment)(columns =>
            {
                columns.OpenComponent<GridColumn>(0);
                columns.AddAttribute(1, "Field", qtyField);
                // HeaderText carries the group title, which keeps it distinct across all six
                // groups. The HeaderTemplate shows only the short label inside the grouped header.
                columns.AddAttribute(2, "HeaderText", Translate(title + ": Qty"));
                columns.AddAttribute(3, "TextAlign", GridTextAlign.Center);
                columns.AddAttribute(4, "Width", "80px");
                columns.AddAttribute(5, "HeaderTemplate", (RenderFragment<object>)(context => header => header.AddContent(0, Translate("Qty"))));
                columns.CloseComponent();

                columns.OpenComponent<GridColumn>(6);
                columns.AddAttribute(7, "Field", priceField);
                columns.AddAttribute(8, "HeaderText", Translate(title + ": Price"));
                columns.AddAttribute(9, "TextAlign", GridTextAlign.Center);
                columns.AddAttribute(10, "HeaderTemplate", (RenderFragment<object>)(context => header => header.AddContent(0, Translate("Price"))));
                // The template replaces the plain field display. It formats the price with the
                // row's own CurrencyFormat and appends its CurrencyName. For example, 1250 with
                // format "N2" and name "EUR" renders as "1,250.00 EUR", with separators depending
                // on culture.
                columns.AddAttribute(11, "Template", (RenderFragment<object>)(context => cell =>
                {
                    // The context comes in as object. If it is not the view type, row is null and
                    // the cell shows only the separating space.
                    var row = context as MovementOfProductsAccordingToInvoicesView;
                    cell.OpenElement(0, "span");
                    cell.AddAttribute(1, ScopeId);
                    cell.AddContent(2, row != null ? formatPrice(row) : null);
                    cell.AddContent(3, " ");
                    cell.AddContent(4, row?.CurrencyName);
                    cell.CloseElement();
                }));
                columns.CloseComponent();
            }));
            group.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Sidebar frames use sequences 218–260, after the grid's last number, 216.
    /// </summary>
    private void BuildSideBar(RenderTreeBuilder builder)
    {
        builder.OpenElement(218, "div");
        builder.AddAttribute(219, "class", "col-2 side-bar");
        builder.AddAttribute(220, ScopeId);

        builder.OpenElement(221, "h4");
        builder.AddAttribute(222, ScopeId);
        builder.AddContent(223, Translate("Search by"));
        builder.AddContent(224, ":");
        builder.CloseElement();

        builder.OpenComponent<Syncfusion.Blazor.Inputs.SfTextBox>(226);
        builder.AddAttribute(227, "Placeholder", Translate("barcode, SKU, Supplier Code"));
        builder.AddAttribute(228, "Value", ReportParameters.SKU);
        // Typing only updates ReportParameters.SKU. Nothing in this callback queries the report.
        builder.AddAttribute(229, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => ReportParameters.SKU = value));
        // A bound Blazor input needs an expression naming the bound value alongside Value and
        // ValueChanged. This one points at ReportParameters.SKU.
        builder.AddAttribute(230, "ValueExpression", (Expression<Func<string>>)(() => ReportParameters.SKU));
        builder.CloseComponent();

        builder.OpenElement(232, "h4");
        builder.AddAttribute(233, ScopeId);
        builder.AddContent(234, Translate("Location"));
        builder.AddContent(235, ":");
        builder.CloseElement();
        builder.AddContent(236, " ");

        builder.OpenComponent<LocationSelector>(237);
        builder.AddAttribute(238, "LocationId", ReportParameters.LocationId);
        // The selector reports a nullable short, which is written straight into
        // ReportParameters.LocationId.
        builder.AddAttribute(239, "LocationIdChanged", EventCallback.Factory.Create<short?>(this, (short? value) => ReportParameters.LocationId = value));
        builder.CloseComponent();

        builder.OpenElement(241, "h4");
        builder.AddAttribute(242, ScopeId);
        builder.AddContent(243, Translate("Period"));
        builder.AddContent(244, ":");
        builder.CloseElement();

        builder.OpenComponent<Syncfusion.Blazor.Calendars.SfDateRangePicker<DateTime>>(246);
        // DateFormat sets how the range is shown. Start and end are bound separately to DateFrom
        // and DateTo.
        builder.AddAttribute(247, "Format", DateFormat);
        builder.AddAttribute(248, "StartDate", ReportParameters.DateFrom);
        builder.AddAttribute(249, "StartDateChanged", EventCallback.Factory.Create<DateTime>(this, (DateTime value) => ReportParameters.DateFrom = value));
        builder.AddAttribute(250, "StartDateExpression", (Expression<Func<DateTime>>)(() => ReportParameters.DateFrom));
        builder.AddAttribute(251, "EndDate", ReportParameters.DateTo);
        builder.AddAttribute(252, "EndDateChanged", EventCallback.Factory.Create<DateTime>(this, (DateTime value) => ReportParameters.DateTo = value));
        builder.AddAttribute(253, "EndDateExpression", (Expression<Func<DateTime>>)(() => ReportParameters.DateTo));
        builder.CloseComponent();

        builder.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(255);
        builder.AddAttribute(256, "IsPrimary", true);
        builder.AddAttribute(257, "class", "w-100 mt-3");
        // Filter is wrapped as a Func<Task> so the click awaits it. Because the callback is
        // created with this as the receiver, Blazor re-renders this component once the task
        // finishes.
        builder.AddAttribute(258, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(Filter)));
        builder.AddAttribute(259, "ChildContent", (RenderFragment)(button => button.AddContent(260, Translate("Filter"))));
        builder.CloseComponent();

        builder.CloseElement();
    }
}
