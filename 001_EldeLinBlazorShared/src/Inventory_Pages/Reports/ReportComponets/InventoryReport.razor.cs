/*
 * Renders the inventory report page by building its render tree in code. The page has a header
 * with print and Excel export actions, a paged grid whose rows are fetched through a custom data
 * adaptor, a side panel of filter inputs, and a product history modal. One ReportParameters object
 * is shared by all of them. The filter inputs write into it through two-way bindings, and the
 * print, export and adaptor components each receive it along with the same report endpoint. The
 * grid and modal instances are stored by reference captures so that later calls can reach them:
 * the export's grid getter reaches the grid and ShowProductHistory reaches the modal.
 */
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Components.ProductComponents;
using EldeLin.Blazor.Shared.Components.ReportComponents.FilterComponents;
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.SignalR.Client;
using Syncfusion.Blazor.Grids;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Reports.ReportComponets
{
    public partial class InventoryReport : InventoryReportBase
    {
        /// <summary>
        /// Endpoint shared by printing, Excel export and the grid's data adaptor, so all three
        /// query the same report with the same parameters.
        /// </summary>
        private const string ReportUrl = "api/InventoryReports/InventoryReportV2";
        /// <summary>
        /// Scoped-CSS attribute name. It is added with no value to elements so that rules in the
        /// component's isolated stylesheet match them. Each element built here that needs those
        /// styles must carry it, including elements built inside templates.
        /// </summary>
        private const string CssScope = "b-qcra2i0n9j";

        [Inject]
        NavigationManager NavigationManager { get; set; }

        /// <summary>
        /// Looks up display text for a key in PDictionary. Every header, title, placeholder and
        /// button label on the page goes through this method.
        /// </summary>
        private string Text(string key) => DictionaryExtension.GetValueOrDefault(PDictionary, key);

        /// <summary>
        /// Sequence numbers are fixed per call site so Blazor's diffing can match frames between
        /// renders. They rise through the file, and the gaps match the numbers used inside nested
        /// fragments and helpers. For example, 3 to 11 are taken by BuildHeaderActions, which is
        /// why the next markup here uses 12.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Emits an empty tree while PDictionary is null, because every label depends on Text
            // reading from it.
            if (PDictionary == null)
                return;

            builder.OpenComponent<ReportHeader>(0);
            builder.AddAttribute(1, "Title", Text("Inventory Report"));
            // The print and export buttons are passed as the header's child content rather than
            // rendered beside it.
            builder.AddAttribute(2, "ChildContent", (RenderFragment)BuildHeaderActions);
            builder.CloseComponent();
            builder.AddMarkupContent(12, "\n    ");
            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "class", "row");
            // Both wrapper divs carry the scope attribute so the isolated CSS applies to the row
            // and column layout.
            builder.AddAttribute(15, CssScope);
            builder.OpenElement(16, "div");
            builder.AddAttribute(17, "class", "col-10");
            builder.AddAttribute(18, CssScope);
            // The column div is always emitted, but the grid inside it only while Render is true.
            // The side panel with the filters renders regardless of Render.
            if (Render)
                BuildGrid(builder);
            builder.CloseElement();
            builder.AddMarkupContent(163, "\n        ");
            builder.OpenComponent<SidePanel>(164);
            builder.AddAttribute(165, "ChildContent", (RenderFragment)BuildFilters);
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(238, "\n    ");
            // The modal is placed once, outside the grid. Its instance is captured into
            // ProductHistoryModal so the per-row history buttons can open it, and its
            // OnProductSelected callback runs ProductHistoryClosed.
            builder.OpenComponent<ProductHistoryComponentV2<ProductForSearch>>(239);
            builder.AddAttribute(240, "OnProductSelected", EventCallback.Factory.Create(this, new System.Action(ProductHistoryClosed)));
            builder.AddComponentReferenceCapture(241, value => ProductHistoryModal = (ProductHistoryComponentV2<ProductForSearch>)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Both actions get the same ReportParameters and ReportUrl as the grid, so a printout or
        /// export reflects the current filter values.
        /// </summary>
        private void BuildHeaderActions(RenderTreeBuilder builder)
        {
            builder.OpenComponent<PrintReport>(3);
            builder.AddAttribute(4, "ObjectPatameter", ReportParameters);
            builder.AddAttribute(5, "URL", ReportUrl);
            builder.CloseComponent();
            builder.AddMarkupContent(6, "\n        ");
            builder.OpenComponent<EldeLin.Blazor.Shared.Components.Utilities.ExcelExport<InventoryReportView>>(7);
            builder.AddAttribute(8, "URL", ReportUrl);
            builder.AddAttribute(9, "ObjectPatameter", ReportParameters);
            builder.AddAttribute(10, "FileName", "InventoryReport");
            // Passed as a function rather than the grid itself because Grid is only assigned by
            // the reference capture after the grid renders, and it is not set while Render is
            // false. The export component reads Grid at the moment it calls the function.
            builder.AddAttribute(11, "GetGrid", (object)new Func<SfGrid<InventoryReportView>>(() => Grid));
            builder.CloseComponent();
        }

        /// <summary>
        /// Configures a sortable, resizable, paged grid with a column chooser toolbar. Its data
        /// source and columns come from BuildGridContent, and the instance is captured into Grid
        /// for the export action.
        /// </summary>
        private void BuildGrid(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfGrid<InventoryReportView>>(19);
            builder.AddAttribute(20, "Width", "auto");
            builder.AddAttribute(21, "EnableAltRow", true);
            builder.AddAttribute(22, "AllowSorting", true);
            builder.AddAttribute(23, "AllowResizing", true);
            builder.AddAttribute(24, "AllowPaging", true);
            builder.AddAttribute(25, "ShowColumnChooser", true);
            builder.AddAttribute(26, "Toolbar", new string[] { "ColumnChooser" });
            builder.AddAttribute(27, "AllowExcelExport", true);
            builder.AddAttribute(28, "ClipMode", ClipMode.EllipsisWithTooltip);
            builder.AddAttribute(29, "ChildContent", (RenderFragment)BuildGridContent);
            // The capture uses 162 because the columns built through BuildGridContent occupy
            // sequence numbers up to 161.
            builder.AddComponentReferenceCapture(162, value => Grid = (SfGrid<InventoryReportView>)value);
            builder.CloseComponent();
        }

        private void BuildGridContent(RenderTreeBuilder builder)
        {
            // Data is not bound directly. With the CustomAdaptor mode the data manager hands the
            // grid's data requests to the nested CustomAdapterV2 component, which receives the
            // filter parameters and the report URL.
            builder.OpenComponent<Syncfusion.Blazor.Data.SfDataManager>(30);
            builder.AddAttribute(31, "Adaptor", Syncfusion.Blazor.Adaptors.CustomAdaptor);
            builder.AddAttribute(32, "ChildContent", (RenderFragment)(adaptor =>
            {
                adaptor.OpenComponent<CustomAdapterV2<InventoryReportView>>(33);
                adaptor.AddAttribute(34, "ObjectPatameter", ReportParameters);
                adaptor.AddAttribute(35, "URl", ReportUrl);
                adaptor.CloseComponent();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(36, "\n                     ");
            builder.OpenComponent<GridPageSettings>(37);
            // Starts at 20 rows per page with five page links, and users can switch among the four
            // listed page sizes.
            builder.AddAttribute(38, "PageCount", 5);
            builder.AddAttribute(39, "PageSize", 20);
            builder.AddAttribute(40, "PageSizes", new string[] { "5", "10", "20", "50" });
            builder.CloseComponent();
            builder.AddMarkupContent(41, "\n                     ");
            builder.OpenComponent<GridColumns>(42);
            builder.AddAttribute(43, "ChildContent", (RenderFragment)BuildColumns);
            builder.CloseComponent();
        }

        /// <summary>
        /// Column order is: four plain columns, the grouped Stock header, two currency columns,
        /// hidden Reference, Supplier, hidden Date, Location, and finally the history button.
        /// </summary>
        private void BuildColumns(RenderTreeBuilder builder)
        {
            // Each helper consumes a block of sequence numbers starting at its base. This
            // AddColumn call uses 44 to 48, which is why the following markup uses 49 and the next
            // column starts at 50.
            AddColumn(builder, 44, "150px", "Category", Text("Category"), "110px");
            builder.AddMarkupContent(49, "\n                        ");
            AddColumn(builder, 50, "130px", "SKU", Text("SKU"), "120px");
            builder.AddMarkupContent(55, "\n                        ");
            AddColumn(builder, 56, "230px", "ProductName", Text("Product"), "200px");
            builder.AddMarkupContent(61, "\n                        ");
            AddColumn(builder, 62, "100px", "Unit", Text("Unit"), "80px");
            builder.AddMarkupContent(67, "\n                         ");

            // Stacked header: this column has no Field and only groups the four quantity columns
            // from BuildStockColumns under one centered Stock heading.
            builder.OpenComponent<GridColumn>(68);
            builder.AddAttribute(69, "MinWidth", "360px");
            builder.AddAttribute(70, "HeaderText", Text("Stock"));
            builder.AddAttribute(71, "TextAlign", TextAlign.Center);
            builder.AddAttribute(72, "ChildContent", (RenderFragment)(stock =>
            {
                stock.OpenComponent<GridColumns>(73);
                stock.AddAttribute(74, "ChildContent", (RenderFragment)BuildStockColumns);
                stock.CloseComponent();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(102, "\n                        ");

            // The formatter renders UnitCost with the row's own CurrencyFormat, so rows with
            // different currencies each format correctly. AddCurrencyColumn then appends the row's
            // CurrencyName.
            AddCurrencyColumn(builder, 103, "90px", "UnitCost", Text("Cost"), "90px", view => view.UnitCost.ToString(view.CurrencyFormat));
            builder.AddMarkupContent(114, "\n                        ");
            AddCurrencyColumn(builder, 115, "100px", "TotalCost", Text("Total Cost"), "100px", view => view.TotalCost.ToString(view.CurrencyFormat));
            builder.AddMarkupContent(126, "\n                        ");
            // Starts invisible, but since the column chooser setting is left at its default, users
            // can still reveal it from the toolbar.
            AddHiddenColumn(builder, 127, "Reference", Text("Reference"));
            builder.AddMarkupContent(132, "\n                        ");
            AddColumn(builder, 133, "90px", "SupplierName", Text("Supplier"), "150px");
            builder.AddMarkupContent(138, "\n                        ");
            AddHiddenColumn(builder, 139, "TransactionDate", Text("Date"));
            builder.AddMarkupContent(144, "\n                        ");
            AddColumn(builder, 145, "90px", "LocationName", Text("Location"), "160px");
            builder.AddMarkupContent(150, "\n                        \n                        ");

            // Action column with no field, kept out of the column chooser so users cannot hide it.
            // It holds one history button per row.
            builder.OpenComponent<GridColumn>(151);
            builder.AddAttribute(152, "AllowEditing", false);
            builder.AddAttribute(153, "MinWidth", "40");
            builder.AddAttribute(154, "Width", "40");
            builder.AddAttribute(155, "ShowInColumnChooser", false);
            builder.AddAttribute(156, "Template", (RenderFragment<object>)(context => cell =>
            {
                // The template context is typed as object. If it is not an InventoryReportView,
                // detail is null and the click passes product id 0 to ShowProductHistory.
                var detail = context as InventoryReportView;
                cell.OpenElement(157, "button");
                // The lambda captures this row's detail, so each button opens the history of its
                // own product.
                cell.AddAttribute(158, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ShowProductHistory(detail?.ProductId ?? 0)));
                cell.AddAttribute(159, "class", "fa-solid fa-clock-rotate-left");
                cell.AddAttribute(160, "style", "border: none;");
                // Carries the scope attribute so the component's scoped style rules reach this
                // template-built button.
                cell.AddAttribute(161, CssScope);
                cell.CloseElement();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// The four quantity columns under the Stock header. Each takes six sequence numbers: 75 to
        /// 80, then 82 to 87, and so on. The single numbers in between belong to the whitespace
        /// markup.
        /// </summary>
        private void BuildStockColumns(RenderTreeBuilder builder)
        {
            AddStockColumn(builder, 75, "Opening", Text("Opening"));
            builder.AddMarkupContent(81, "\n                                 ");
            AddStockColumn(builder, 82, "In", Text("In"));
            builder.AddMarkupContent(88, "\n                                 ");
            AddStockColumn(builder, 89, "Out", Text("Out"));
            builder.AddMarkupContent(95, "\n                                 ");
            AddStockColumn(builder, 96, "Closing", Text("Closing"));
        }

        /// <summary>
        /// Plain visible column with caller-chosen widths. It uses sequence through sequence + 4,
        /// so callers leave five numbers per call before their next frame.
        /// </summary>
        private static void AddColumn(RenderTreeBuilder builder, int sequence, string minWidth, string field, string header, string width)
        {
            builder.OpenComponent<GridColumn>(sequence);
            builder.AddAttribute(sequence + 1, "MinWidth", minWidth);
            builder.AddAttribute(sequence + 2, "Field", field);
            builder.AddAttribute(sequence + 3, "HeaderText", header);
            builder.AddAttribute(sequence + 4, "Width", width);
            builder.CloseComponent();
        }

        /// <summary>
        /// Column that is initially hidden, with a fixed 90px minimum and no explicit width. It
        /// uses five sequence numbers, sequence through sequence + 4.
        /// </summary>
        private static void AddHiddenColumn(RenderTreeBuilder builder, int sequence, string field, string header)
        {
            builder.OpenComponent<GridColumn>(sequence);
            builder.AddAttribute(sequence + 1, "MinWidth", "90px");
            builder.AddAttribute(sequence + 2, "Field", field);
            builder.AddAttribute(sequence + 3, "HeaderText", header);
            builder.AddAttribute(sequence + 4, "Visible", false);
            builder.CloseComponent();
        }

        /// <summary>
        /// Fixed 90px column that is excluded from the column chooser. It uses six sequence
        /// numbers, sequence through sequence + 5.
        /// </summary>
        private static void AddStockColumn(RenderTreeBuilder builder, int sequence, string field, string header)
        {
            builder.OpenComponent<GridColumn>(sequence);
            builder.AddAttribute(sequence + 1, "MinWidth", "90px");
            builder.AddAttribute(sequence + 2, "Field", field);
            builder.AddAttribute(sequence + 3, "HeaderText", header);
            builder.AddAttribute(sequence + 4, "ShowInColumnChooser", false);
            builder.AddAttribute(sequence + 5, "Width", "90px");
            builder.CloseComponent();
        }

        /// <summary>
        /// Column whose cell template shows the formatted amount, a space and the currency name
        /// inside a scoped span. It reserves eleven numbers: sequence to sequence + 5 for the
        /// column frames, and + 6 to + 10 inside the template. For example, base 103 uses 103 to
        /// 113, so the next caller starts at 114.
        /// </summary>
        private static void AddCurrencyColumn(RenderTreeBuilder builder, int sequence, string minWidth, string field, string header, string width, Func<InventoryReportView, string> format)
        {
            builder.OpenComponent<GridColumn>(sequence);
            builder.AddAttribute(sequence + 1, "MinWidth", minWidth);
            builder.AddAttribute(sequence + 2, "Field", field);
            builder.AddAttribute(sequence + 3, "HeaderText", header);
            builder.AddAttribute(sequence + 4, "Width", width);
            builder.AddAttribute(sequence + 5, "Template", (RenderFragment<object>)(context => cell =>
            {
                var view = context as InventoryReportView;
                cell.OpenElement(sequence + 6, "span");
                cell.AddAttribute(sequence + 7, CssScope);
                // When the context is not an InventoryReportView, format is not called and both
                // the amount and the currency name are empty, leaving only the space.
                cell.AddContent(sequence + 8, view != null ? format(view) : null);
                cell.AddContent(sequence + 9, " ");
                cell.AddContent(sequence + 10, view?.CurrencyName);
                cell.CloseElement();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Each input is two-way bound to a field of ReportParameters, so editing a value only
        /// updates the shared parameters object. The Filter button at the end is what calls Filter.
        /// </summary>
        private void BuildFilters(RenderTreeBuilder builder)
        {
            builder.OpenComponent<InputField>(166);
            builder.AddAttribute(167, "Title", Text("Search by"));
            builder.AddAttribute(168, "ChildContent", (RenderFragment)(field =>
            {
                field.OpenComponent<Syncfusion.Blazor.Inputs.SfTextBox>(169);
                field.AddAttribute(170, "Placeholder", Text("barcode, SKU, Supplier Code"));
                field.AddAttribute(171, "Value", ReportParameters.SKU);
                field.AddAttribute(172, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ReportParameters.SKU = value));
                // ValueExpression is supplied alongside Value and ValueChanged, the same trio that
                // Blazor's bind syntax generates, so the text box can identify the field it is
                // bound to.
                field.AddAttribute(173, "ValueExpression", (Expression<Func<string>>)(() => ReportParameters.SKU));
                field.CloseComponent();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(174, "\n            ");

            builder.OpenComponent<InputField>(175);
            builder.AddAttribute(176, "Title", Text("Tag"));
            builder.AddAttribute(177, "ChildContent", (RenderFragment)(field =>
            {
                field.OpenComponent<TagMultiSelection>(178);
                // Tag ids and their display names are bound as separate pairs, and both are stored
                // back into ReportParameters.
                field.AddAttribute(179, "Tags", ReportParameters.TagsId);
                field.AddAttribute(180, "TagsChanged", EventCallback.Factory.Create<List<int>>(this, value => ReportParameters.TagsId = value));
                field.AddAttribute(181, "TagsDisplay", ReportParameters.TagsIdDisplay);
                field.AddAttribute(182, "TagsDisplayChanged", EventCallback.Factory.Create<List<string>>(this, value => ReportParameters.TagsIdDisplay = value));
                field.CloseComponent();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(183, "\n            ");

            // This input has no Title. The category id, parent category id and category display
            // name are each bound back into ReportParameters.
            builder.OpenComponent<InputField>(184);
            builder.AddAttribute(185, "ChildContent", (RenderFragment)(field =>
            {
                field.OpenComponent<CategorySelection>(186);
                field.AddAttribute(187, "Required", false);
                field.AddAttribute(188, "CategoryId", ReportParameters.CategoryId);
                field.AddAttribute(189, "CategoryIdChanged", EventCallback.Factory.Create<int>(this, value => ReportParameters.CategoryId = value));
                field.AddAttribute(190, "CategoryParentId", ReportParameters.ParentCategoryId);
                field.AddAttribute(191, "CategoryParentIdChanged", EventCallback.Factory.Create<int>(this, value => ReportParameters.ParentCategoryId = value));
                field.AddAttribute(192, "CategoryName", ReportParameters.CategoryDisplay);
                field.AddAttribute(193, "CategoryNameChanged", EventCallback.Factory.Create<string>(this, value => ReportParameters.CategoryDisplay = value));
                field.CloseComponent();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(194, "\n            ");

            builder.OpenComponent<InputField>(195);
            builder.AddAttribute(196, "Title", Text("Location"));
            builder.AddAttribute(197, "ChildContent", (RenderFragment)(field =>
            {
                field.OpenComponent<LocationMultiSelection>(198);
                field.AddAttribute(199, "Locations", ReportParameters.LocationsId);
                field.AddAttribute(200, "LocationsChanged", EventCallback.Factory.Create<List<short>>(this, value => ReportParameters.LocationsId = value));
                field.AddAttribute(201, "LocationsDisplay", ReportParameters.LocationsIdDisplay);
                field.AddAttribute(202, "LocationsDisplayChanged", EventCallback.Factory.Create<List<string>>(this, value => ReportParameters.LocationsIdDisplay = value));
                field.CloseComponent();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(203, "\n            ");

            builder.OpenComponent<InputField>(204);
            builder.AddAttribute(205, "Title", Text("Supplier"));
            builder.AddAttribute(206, "ChildContent", (RenderFragment)(field =>
            {
                field.OpenComponent<SearchSuppliers>(207);
                field.AddAttribute(208, "SupplierIdValue", ReportParameters.SupplierId);
                // The supplier binding is an int?, so the SupplierId filter can hold null.
                field.AddAttribute(209, "SupplierIdValueChanged", EventCallback.Factory.Create<int?>(this, value => ReportParameters.SupplierId = value));
                field.CloseComponent();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(210, "\n            ");

            builder.OpenComponent<InputField>(211);
            builder.AddAttribute(212, "Title", Text("Period"));
            builder.AddAttribute(213, "ChildContent", (RenderFragment)(field =>
            {
                field.OpenComponent<Syncfusion.Blazor.Calendars.SfDateRangePicker<DateTime>>(214);
                // DateFormat controls how the picker displays dates. The picker's start and end
                // dates map to DateFrom and DateTo respectively.
                field.AddAttribute(215, "Format", DateFormat);
                field.AddAttribute(216, "StartDate", ReportParameters.DateFrom);
                field.AddAttribute(217, "StartDateChanged", EventCallback.Factory.Create<DateTime>(this, value => ReportParameters.DateFrom = value));
                field.AddAttribute(218, "StartDateExpression", (Expression<Func<DateTime>>)(() => ReportParameters.DateFrom));
                field.AddAttribute(219, "EndDate", ReportParameters.DateTo);
                field.AddAttribute(220, "EndDateChanged", EventCallback.Factory.Create<DateTime>(this, value => ReportParameters.DateTo = value));
                field.AddAttribute(221, "EndDateExpression", (Expression<Func<DateTime>>)(() => ReportParameters.DateTo));
                field.CloseComponent();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(222, "\n            ");

            builder.OpenComponent<InputField>(223);
            builder.AddAttribute(224, "Title", Text("Qty"));
            builder.AddAttribute(225, "ChildContent", (RenderFragment)(field =>
            {
                // The byte Operator and the nullable Qty are bound together as one quantity
                // condition edited by OperatorField.
                field.OpenComponent<OperatorField>(226);
                field.AddAttribute(227, "Operator", ReportParameters.Operator);
                field.AddAttribute(228, "OperatorChanged", EventCallback.Factory.Create<byte>(this, value => ReportParameters.Operator = value));
                field.AddAttribute(229, "Qty", ReportParameters.Qty);
                field.AddAttribute(230, "QtyChanged", EventCallback.Factory.Create<int?>(this, value => ReportParameters.Qty = value));
                field.CloseComponent();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(231, "\n            ");

            builder.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(232);
            builder.AddAttribute(233, "IsPrimary", true);
            builder.AddAttribute(234, "class", "w-100 mt-3");
            // Filter is wrapped as a Func<Task> so the click callback awaits its completion.
            builder.AddAttribute(235, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(Filter)));
            builder.AddAttribute(236, "ChildContent", (RenderFragment)(content => content.AddContent(237, Text("Filter"))));
            builder.CloseComponent();
        }
    }
}
