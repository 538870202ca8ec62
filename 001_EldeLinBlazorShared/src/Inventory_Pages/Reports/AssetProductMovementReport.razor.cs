/*
 * Renders a fixed-assets product movement report as a Blazor component, building its render tree
 * by hand instead of from markup. The page has an explanation widget and title, then a card with a
 * product summary header and a paged data grid, next to a sidebar of filter controls. The
 * sidebar's location, supplier and date controls write into ReportParameters, and that object is
 * handed to the grid's custom data adaptor together with an API path, so the rows the grid
 * requests depend on those filters. Header values and the currency-formatted grid cells all read
 * from ProductMovementHeader. The header and grid are drawn only while Render is true, but the
 * sidebar is drawn every time.
 */
using System;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.FixedAssets;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports;
using LocationChangeEventArgs = Syncfusion.Blazor.DropDowns.ChangeEventArgs<System.Nullable<short>, EldeLin.Blazor.Shared.ViewModels.UserLocationAccessView>;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Reports;

/// <summary>
/// Places the page inside FixedAssetsLayout, so it renders within that layout's frame.
/// </summary>
[Layout(typeof(FixedAssetsLayout))]
public class AssetProductMovementReport : AssetProductMovementReportBase
{
    /// <summary>
    /// Scope attribute added to each element so this page's scoped styles match it; the same
    /// literal is also written directly inside the static markup strings below (title, legend,
    /// sidebar labels), so changing it here means changing those strings too.
    /// </summary>
    private const string ScopeAttribute = "b-o4hafk8bht";

    [Inject]
    private NavigationManager NavigationManager { get; set; }

    /// <summary>
    /// The outer div holds two children: a col-10 card and a col-2 sidebar. Each helper uses its
    /// own fixed range of sequence numbers, so Blazor's diff can match frames between renders;
    /// reusing a number at another call site would make it mis-match them.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Explanation widget shown above the title, configured by fixed screen, custom and caller
        // ids.
        builder.OpenComponent<ScreenExplantionComp>(0);
        builder.AddAttribute(1, "Screenid", 150);
        builder.AddAttribute(2, "Customid", (int?)287);
        builder.AddAttribute(3, "CallerId", 6);
        builder.CloseComponent();
        builder.AddMarkupContent(4, "\n");
        builder.AddMarkupContent(5, "<h1 b-o4hafk8bht>Product Movement Report</h1>\n");

        builder.OpenElement(6, "div");
        builder.AddAttribute(7, "class", "row con");
        builder.AddAttribute(8, ScopeAttribute);

        builder.OpenElement(9, "div");
        builder.AddAttribute(10, "class", "col-10 card");
        builder.AddAttribute(11, ScopeAttribute);
        // When Render is false the card div is still emitted but stays empty, while the sidebar
        // below keeps rendering so its filter controls remain usable.
        if (Render)
        {
            BuildHeader(builder);
            BuildGrid(builder);
        }
        builder.CloseElement();

        BuildSideBar(builder);

        builder.CloseElement();
    }

    /// <summary>
    /// Builds the "Product Informations" fieldset: a col-8 block holding one row of eight
    /// label/value items. The four CloseElement calls at the end close the inner row, the col-8
    /// div, the outer row and the fieldset, in that order.
    /// </summary>
    private void BuildHeader(RenderTreeBuilder builder)
    {
        builder.OpenElement(12, "fieldset");
        builder.AddAttribute(13, ScopeAttribute);
        builder.AddMarkupContent(14, "<legend b-o4hafk8bht><h2 b-o4hafk8bht>Product Informations</h2></legend>\n                ");
        builder.OpenElement(15, "div");
        builder.AddAttribute(16, "class", "row");
        builder.AddAttribute(17, ScopeAttribute);
        builder.OpenElement(18, "div");
        builder.AddAttribute(19, "class", "col-8");
        builder.AddAttribute(20, ScopeAttribute);
        builder.OpenElement(21, "div");
        builder.AddAttribute(22, "class", "row");
        builder.AddAttribute(23, ScopeAttribute);

        // Each item is col-6, so the items pair two per line in call order: Product with Last
        // Purchase, Unit with Highest Purchase, Currency with Lowest Purchase, Location with
        // Average Purchase. Text fields sit on the left and prices on the right.
        AddInfoItem(builder, 24, "Product: ",
            ProductMovementHeader == null ? null : ProductMovementHeader.ProductName);
        // A price that has a value is formatted with the header's CurrencyFormat and followed by a
        // space and the currency name; a price with no value passes null, which leaves the label
        // without a value.
        AddInfoItem(builder, 25, "Last Purchase: ",
            !ProductMovementHeader.LastPrice.HasValue ? null : ((decimal)ProductMovementHeader.LastPrice.Value).ToString(ProductMovementHeader.CurrencyFormat) + " " + ProductMovementHeader.CurrencyName);
        AddInfoItem(builder, 26, "Unit: ",
            ProductMovementHeader == null ? null : ProductMovementHeader.Unit);
        AddInfoItem(builder, 27, "Highest Purchase: ",
            !ProductMovementHeader.HighestPurchase.HasValue ? null : ((decimal)ProductMovementHeader.HighestPurchase.Value).ToString(ProductMovementHeader.CurrencyFormat) + " " + ProductMovementHeader.CurrencyName);
        AddInfoItem(builder, 28, "Currency: ",
            ProductMovementHeader == null ? null : ProductMovementHeader.CurrencyName);
        AddInfoItem(builder, 29, "Lowest Purchase: ",
            !ProductMovementHeader.LowestPurchase.HasValue ? null : ((decimal)ProductMovementHeader.LowestPurchase.Value).ToString(ProductMovementHeader.CurrencyFormat) + " " + ProductMovementHeader.CurrencyName);
        AddInfoItem(builder, 30, "Location: ",
            ProductMovementHeader == null ? null : ProductMovementHeader.LocationName);
        AddInfoItem(builder, 31, "Average Purchase: ",
            !ProductMovementHeader.AveragePurchase.HasValue ? null : ((decimal)ProductMovementHeader.AveragePurchase.Value).ToString(ProductMovementHeader.CurrencyFormat) + " " + ProductMovementHeader.CurrencyName);

        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Emits one label/value pair as an h4 with the value in a blue span. Being static, it reads
    /// only its arguments and the scope constant.
    /// </summary>
    private static void AddInfoItem(RenderTreeBuilder builder, int sequence, string label, string value)
    {
        // The region starts a fresh sequence numbering scope, so every call can reuse the inner
        // numbers 0 to 10. Only the region's own sequence (24 to 31) has to differ between call
        // sites.
        builder.OpenRegion(sequence);
        builder.AddMarkupContent(0, "\n                            ");
        builder.OpenElement(1, "div");
        builder.AddAttribute(2, "class", "col-6 item");
        builder.AddAttribute(3, ScopeAttribute);
        builder.OpenElement(4, "h4");
        builder.AddAttribute(5, ScopeAttribute);
        builder.AddContent(6, label);
        builder.OpenElement(7, "span");
        builder.AddAttribute(8, "style", "color:#2699FB");
        builder.AddAttribute(9, ScopeAttribute);
        // A null value adds no text, so the span is emitted empty.
        builder.AddContent(10, value);
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseRegion();
    }

    /// <summary>
    /// Builds the Syncfusion grid of movement rows, with sorting, resizing, paging, alternating row
    /// colours and a column chooser toolbar. Its rows come from a custom adaptor rather than a
    /// local list.
    /// </summary>
    private void BuildGrid(RenderTreeBuilder builder)
    {
        builder.OpenComponent<SfGrid<ProductMovementReportDetailsView>>(111);
        builder.AddAttribute(112, "Width", "auto");
        builder.AddAttribute(113, "EnableAltRow", true);
        builder.AddAttribute(114, "AllowSorting", true);
        builder.AddAttribute(115, "AllowResizing", true);
        builder.AddAttribute(116, "AllowPaging", true);
        builder.AddAttribute(117, "ShowColumnChooser", true);
        builder.AddAttribute(118, "Toolbar", new string[] { "ColumnChooser" });
        builder.AddAttribute(119, "ChildContent", (RenderFragment)(gridBuilder =>
        {
            // Routes a double-click on a row to RecordDoubleClickHandler.
            gridBuilder.OpenComponent<GridEvents<ProductMovementReportDetailsView>>(120);
            gridBuilder.AddAttribute(121, "OnRecordDoubleClick",
                EventCallback.Factory.Create<RecordDoubleClickEventArgs<ProductMovementReportDetailsView>>(this,
                    new Action<RecordDoubleClickEventArgs<ProductMovementReportDetailsView>>(RecordDoubleClickHandler)));
            gridBuilder.CloseComponent();
            gridBuilder.AddMarkupContent(122, "\n                ");

            gridBuilder.OpenComponent<SfDataManager>(123);
            // Choosing the custom adaptor makes the data manager delegate each data request to the
            // CustomAdapterV2 child instead of loading data itself.
            gridBuilder.AddAttribute(124, "Adaptor", Adaptors.CustomAdaptor);
            gridBuilder.AddAttribute(125, "ChildContent", (RenderFragment)(adaptorBuilder =>
            {
                adaptorBuilder.OpenComponent<CustomAdapterV2<ProductMovementReportDetailsView>>(126);
                // ReportParameters, which the sidebar controls edit, is passed to the adaptor
                // together with the endpoint path that serves the report rows.
                adaptorBuilder.AddAttribute(127, "ObjectPatameter", ReportParameters);
                adaptorBuilder.AddAttribute(128, "URl", "api/ReportsAssets/AssetMovementReportDetails");
                adaptorBuilder.CloseComponent();
            }));
            gridBuilder.CloseComponent();
            gridBuilder.AddMarkupContent(129, "\n                ");

            gridBuilder.OpenComponent<GridPageSettings>(130);
            // Sets the pager's page count to 20; the number of rows per page is left at the
            // component's default.
            gridBuilder.AddAttribute(131, "PageCount", 20);
            gridBuilder.CloseComponent();
            gridBuilder.AddMarkupContent(132, "\n\n                ");

            gridBuilder.OpenComponent<GridColumns>(133);
            // The column definitions come from BuildColumns, passed as a method-group
            // RenderFragment.
            gridBuilder.AddAttribute(134, "ChildContent", (RenderFragment)BuildColumns);
            gridBuilder.CloseComponent();
        }));
        // Stores the rendered grid instance in the grid field. The field is only assigned once the
        // grid has actually rendered, which requires Render to be true.
        builder.AddComponentReferenceCapture(189, value => grid = (SfGrid<ProductMovementReportDetailsView>)value);
        builder.CloseComponent();
    }

    /// <summary>
    /// Declares the grid columns in display order. Each Field string must match a property name on
    /// ProductMovementReportDetailsView for the grid to bind it.
    /// </summary>
    private void BuildColumns(RenderTreeBuilder builder)
    {
        builder.OpenComponent<GridColumn>(135);
        builder.AddAttribute(136, "Field", "ReferenceNumber");
        builder.AddAttribute(137, "HeaderText", "Reference Number");
        builder.CloseComponent();
        builder.AddMarkupContent(138, "\n                    ");

        builder.OpenComponent<GridColumn>(139);
        builder.AddAttribute(140, "Field", "TransactionDate");
        // "d" is the .NET short date pattern, so the date displays according to the current
        // culture.
        builder.AddAttribute(141, "Format", "d");
        builder.AddAttribute(142, "HeaderText", "Date");
        builder.CloseComponent();
        builder.AddMarkupContent(143, "\n                    ");

        builder.OpenComponent<GridColumn>(144);
        builder.AddAttribute(145, "Field", "MovementType");
        builder.AddAttribute(146, "HeaderText", "Movement Type");
        builder.CloseComponent();
        builder.AddMarkupContent(147, "\n                    ");

        builder.OpenComponent<GridColumn>(148);
        builder.AddAttribute(149, "Field", "In");
        builder.AddAttribute(150, "HeaderText", "In");
        builder.CloseComponent();
        builder.AddMarkupContent(151, "\n                    ");

        builder.OpenComponent<GridColumn>(152);
        builder.AddAttribute(153, "Field", "Out");
        builder.AddAttribute(154, "HeaderText", "Out");
        builder.CloseComponent();
        builder.AddMarkupContent(155, "\n                    ");

        builder.OpenComponent<GridColumn>(156);
        builder.AddAttribute(157, "Field", "Price");
        builder.AddAttribute(158, "HeaderText", "Price");
        // Custom cell for Price: the row object arrives as object and is cast back to the view
        // type. The cell shows the amount in the header's CurrencyFormat, then a space and the
        // currency name.
        builder.AddAttribute(159, "Template", (RenderFragment<object>)(context => templateBuilder =>
        {
            var c = context as ProductMovementReportDetailsView;
            templateBuilder.OpenElement(160, "span");
            templateBuilder.AddAttribute(161, ScopeAttribute);
            // For example, a price of 12.5 with a CurrencyFormat of "N2" and a currency name of
            // "USD" shows as "12.50 USD".
            templateBuilder.AddContent(162, ((decimal)c.Price.Value).ToString(ProductMovementHeader.CurrencyFormat));
            templateBuilder.AddContent(163, " ");
            templateBuilder.AddContent(164, ProductMovementHeader.CurrencyName);
            templateBuilder.CloseElement();
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(165, "\n                    ");

        builder.OpenComponent<GridColumn>(166);
        builder.AddAttribute(167, "Field", "AvailableQuantity");
        builder.AddAttribute(168, "HeaderText", "Available Quantity");
        builder.CloseComponent();
        builder.AddMarkupContent(169, "\n                    ");

        builder.OpenComponent<GridColumn>(170);
        builder.AddAttribute(171, "Field", "AverageCost");
        builder.AddAttribute(172, "HeaderText", "Average Cost");
        // Same pattern as the Price cell, applied to AverageCost.
        builder.AddAttribute(173, "Template", (RenderFragment<object>)(context => templateBuilder =>
        {
            var f = context as ProductMovementReportDetailsView;
            templateBuilder.OpenElement(174, "span");
            templateBuilder.AddAttribute(175, ScopeAttribute);
            templateBuilder.AddContent(176, ((decimal)f.AverageCost.Value).ToString(ProductMovementHeader.CurrencyFormat));
            templateBuilder.AddContent(177, " ");
            templateBuilder.AddContent(178, ProductMovementHeader.CurrencyName);
            templateBuilder.CloseElement();
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(179, "\n                    ");

        builder.OpenComponent<GridColumn>(180);
        builder.AddAttribute(181, "Field", "User");
        builder.AddAttribute(182, "HeaderText", "User");
        // User and Location start hidden; the column chooser lets the user switch them on.
        builder.AddAttribute(183, "Visible", false);
        builder.CloseComponent();
        builder.AddMarkupContent(184, "\n                    ");

        builder.OpenComponent<GridColumn>(185);
        builder.AddAttribute(186, "Field", "LocationName");
        builder.AddAttribute(187, "HeaderText", "Location");
        builder.AddAttribute(188, "Visible", false);
        builder.CloseComponent();
    }

    /// <summary>
    /// Builds the filter sidebar: a location dropdown, a supplier search, a date range picker and a
    /// Filter button. Editing a control only changes ReportParameters; the Filter handler is
    /// invoked only from the button.
    /// </summary>
    private void BuildSideBar(RenderTreeBuilder builder)
    {
        builder.AddMarkupContent(190, "\n    ");
        builder.OpenElement(191, "div");
        builder.AddAttribute(192, "class", "col-2 side-bar");
        builder.AddAttribute(193, ScopeAttribute);

        builder.AddMarkupContent(194, "<h4 b-o4hafk8bht>Location:</h4>\n        ");
        builder.OpenComponent<SfDropDownList<short?, UserLocationAccessView>>(195);
        // Options come from UserLocations. DropDownListFieldSettings below maps each option's
        // LocationName to its text and LocationId to its value.
        builder.AddAttribute(196, "DataSource", UserLocations);
        builder.AddAttribute(197, "Value", ReportParameters.LocationId);
        // Value, ValueChanged and ValueExpression together form a two-way binding, so picking a
        // location writes the chosen id (null when cleared) straight into
        // ReportParameters.LocationId.
        builder.AddAttribute(198, "ValueChanged",
            EventCallback.Factory.Create<short?>(this, value => ReportParameters.LocationId = value));
        builder.AddAttribute(199, "ValueExpression", (Expression<Func<short?>>)(() => ReportParameters.LocationId));
        builder.AddAttribute(200, "ChildContent", (RenderFragment)(dropDownBuilder =>
        {
            dropDownBuilder.OpenComponent<DropDownListEvents<short?, UserLocationAccessView>>(201);
            // Alongside the binding, the dropdown's ValueChange event also calls changesInLocation
            // with the full change arguments.
            dropDownBuilder.AddAttribute(202, "ValueChange",
                EventCallback.Factory.Create<LocationChangeEventArgs>(this, new Action<LocationChangeEventArgs>(changesInLocation)));
            dropDownBuilder.CloseComponent();
            dropDownBuilder.AddMarkupContent(203, "\n            ");
            dropDownBuilder.OpenComponent<DropDownListFieldSettings>(204);
            dropDownBuilder.AddAttribute(205, "Text", "LocationName");
            dropDownBuilder.AddAttribute(206, "Value", "LocationId");
            dropDownBuilder.CloseComponent();
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(207, "\n        ");

        builder.AddMarkupContent(208, "<h4 b-o4hafk8bht>Supplier:</h4> ");
        builder.OpenComponent<SearchSuppliers>(209);
        // Two-way binding of the selected supplier id; a nullable int, so no supplier is allowed.
        builder.AddAttribute(210, "SupplierIdValue", ReportParameters.SupplierId);
        builder.AddAttribute(211, "SupplierIdValueChanged",
            EventCallback.Factory.Create<int?>(this, value => ReportParameters.SupplierId = value));
        builder.CloseComponent();
        builder.AddMarkupContent(212, "\n        ");

        builder.AddMarkupContent(213, "<h4 b-o4hafk8bht>Period:</h4>\n        ");
        // The date range picker binds its start and end dates to DateFrom and DateTo, each through
        // its own value, changed-callback and expression triple, and displays them using
        // DateFormat.
        builder.OpenComponent<SfDateRangePicker<DateTime>>(214);
        builder.AddAttribute(215, "Format", DateFormat);
        builder.AddAttribute(216, "StartDate", ReportParameters.DateFrom);
        builder.AddAttribute(217, "StartDateChanged",
            EventCallback.Factory.Create<DateTime>(this, value => ReportParameters.DateFrom = value));
        builder.AddAttribute(218, "StartDateExpression", (Expression<Func<DateTime>>)(() => ReportParameters.DateFrom));
        builder.AddAttribute(219, "EndDate", ReportParameters.DateTo);
        builder.AddAttribute(220, "EndDateChanged",
            EventCallback.Factory.Create<DateTime>(this, value => ReportParameters.DateTo = value));
        builder.AddAttribute(221, "EndDateExpression", (Expression<Func<DateTime>>)(() => ReportParameters.DateTo));
        builder.CloseComponent();
        builder.AddMarkupContent(222, "\n        ");

        builder.OpenComponent<SfButton>(223);
        builder.AddAttribute(224, "IsPrimary", true);
        builder.AddAttribute(225, "class", "w-100 mt-3");
        // Clicking the button calls Filter with the mouse event arguments.
        builder.AddAttribute(226, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Filter));
        builder.AddAttribute(227, "ChildContent", (RenderFragment)(buttonBuilder =>
        {
            buttonBuilder.AddContent(228, "Filter");
        }));
        builder.CloseComponent();

        builder.CloseElement();
    }
}
