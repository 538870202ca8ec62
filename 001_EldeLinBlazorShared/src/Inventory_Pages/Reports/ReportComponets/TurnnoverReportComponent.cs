/*
 * Renders the turnover ratio report page: a header with print and Excel export actions, a paged
 * and groupable grid that loads its rows from the api/InventoryReports/TurnnoverReport endpoint
 * with Parameter appended, and a side panel of filter inputs. Every filter input two-way binds
 * straight into a property of ReportParameters, which is also handed to the print and export
 * components. The Filter button, the GRN reference browser and each Remove button hand control to
 * Filter, ReRetrieveData and RemoveData. Those members, like the rest of the state used here, are
 * not declared in this class. When Render is false, nothing is emitted. The grid and the product
 * details dialog are captured into Grid and ProductMasterDetailsDialog so that other members can
 * reach the live instances.
 */
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Components.Modals;
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Inventory_Pages.Products.ProductDetails;
using EldeLin.Blazor.Shared.Services;
using EldeLin.Blazor.Shared.Shared;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Newtonsoft.Json;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Notifications;
using Operator = EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports.Operator;
using EldeLin.Blazor.Shared.Components.ReportComponents.FilterComponents;
using Syncfusion.Blazor.Grids;
using Microsoft.Extensions.Primitives;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Authorization;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Reports.ReportComponets
{
    /// <summary>
    /// The router's authorization view honours this attribute when the component is reached as a
    /// page. If the component is only nested inside another component, the attribute by itself does
    /// not stop it from rendering.
    /// </summary>
    [Authorize]
    public class TurnnoverReportComponent:TurnnoverReportComponentBase
    {
        #region HTML

        /// <summary>
        /// Rebuilds the whole tree on every render. The integer given to each Open/Add call is the
        /// sequence number Blazor's diff uses to match frames between renders. Each one must stay
        /// tied to its position in this method, and numbers inside the GRN loop repeat on each
        /// pass. If you insert a frame, give it a number that no other position uses.
        /// </summary>
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            // While Render is false the method emits no frames at all. The header, grid, side
            // panel and dialog are then absent, and the reference captures below do not run, so
            // Grid and ProductMasterDetailsDialog keep whatever they held before.
            if (Render)
            {
                __builder.OpenComponent<EldeLin.Blazor.Shared.Components.Utilities.ReportHeader>(0);
                // Every visible label goes through Lang.GetValueOrDefault with the English text as
                // its key. Editing a label string therefore also changes the key being looked up.
                __builder.AddAttribute(1, "Title", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Lang.GetValueOrDefault("Turnnover Ratio Report")));
                __builder.AddAttribute(2, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
                {
                    __builder2.OpenComponent<EldeLin.Blazor.Shared.Components.PrintReport>(3);
                    // The print action receives ReportParameters and the bare endpoint URL. Unlike
                    // the grid's data manager below, it gets no Parameter suffix, so any query it
                    // needs must come from the parameter object.
                    __builder2.AddAttribute(4, "ObjectPatameter", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<object>(ReportParameters));
                    __builder2.AddAttribute(5, "URL", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("api/InventoryReports/TurnnoverReport"));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(6, "\n        ");
                    __builder2.OpenComponent<EldeLin.Blazor.Shared.Components.Utilities.ExcelExport<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports.TurnnoverReportView>>(7);
                    // GetGrid is passed as a lambda, so ExcelExport reads the Grid field only when
                    // it calls the lambda. During the first render, the reference capture that
                    // fills Grid further down has not yet run.
                    __builder2.AddAttribute(8, "GetGrid", () => Grid);
                    __builder2.AddAttribute(9, "ObjectPatameter", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<object>(ReportParameters));
                    __builder2.AddAttribute(10, "URL", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("api/InventoryReports/TurnnoverReport"));
                    // The export is given this fixed name, whatever filters or dates are chosen.
                    __builder2.AddAttribute(11, "FileName", "TurnnoverReport");
                    __builder2.CloseComponent();
                }));
                __builder.CloseComponent();
                __builder.AddMarkupContent(12, "\n    ");
                // The grid and the side panel share this Bootstrap row, so they sit side by side
                // from the md breakpoint up.
                __builder.OpenElement(13, "div");
                __builder.AddAttribute(14, "class", "row");
                __builder.OpenElement(15, "div");
                // Below md the grid spans all 12 columns and, with order-2, is placed after row
                // siblings of lower order. From md up it takes 10 of 12 columns and order 1.
                __builder.AddAttribute(16, "class", "col-12 col-md-10 order-2 order-md-1");
                // Rows are typed as TurnnoverReportView. Each GridColumn Field below must name one
                // of its properties for binding, grouping and the cell templates to work.
                __builder.OpenComponent<Syncfusion.Blazor.Grids.SfGrid<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports.TurnnoverReportView>>(17);
                __builder.AddAttribute(18, "Width", "auto");
                __builder.AddAttribute(19, "EnableAltRow", true);
                __builder.AddAttribute(20, "AllowResizing", true);
                __builder.AddAttribute(21, "AllowPaging", true);
                // The column chooser button in the toolbar lets users show the columns declared
                // hidden below (In, Out, LocationName, Category) and hide the others.
                __builder.AddAttribute(22, "ShowColumnChooser", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                __builder.AddAttribute(23, "AllowGrouping", true);
                __builder.AddAttribute(24, "Toolbar", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<object>(new string[] {
            "ColumnChooser"}));
                __builder.AddAttribute(25, "AllowExcelExport", true);
                // The clip, adaptive and row rendering modes are set through numeric casts to
                // Syncfusion enums. Changing a number selects a different enum member, so check
                // the enum before editing one.
                __builder.AddAttribute(26, "ClipMode", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Grids.ClipMode>((Syncfusion.Blazor.Grids.ClipMode)2));
                __builder.AddAttribute(27, "EnableAdaptiveUI", true);
                __builder.AddAttribute(28, "AdaptiveUIMode", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Grids.AdaptiveMode>((Syncfusion.Blazor.Grids.AdaptiveMode)1));
                __builder.AddAttribute(29, "RowRenderingMode", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Grids.RowDirection>((Syncfusion.Blazor.Grids.RowDirection)1));
                __builder.AddAttribute(30, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
                {
                    __builder2.OpenComponent<Syncfusion.Blazor.Grids.GridGroupSettings>(31);
                    // Grouping gives the field names the grid groups by. They should match Field
                    // values declared in the columns below, or the grid has no column to group on.
                    __builder2.AddAttribute(32, "Columns", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string[]>(Grouping));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(33, "\n                 ");
                    // Rows come from the data manager, not from a local collection. Paging and
                    // grouping requests therefore go to the endpoint through the numerically
                    // selected adaptor.
                    __builder2.OpenComponent<Syncfusion.Blazor.Data.SfDataManager>(34);
                    __builder2.AddAttribute(35, "Adaptor", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Adaptors>((Syncfusion.Blazor.Adaptors)5));
                    // Parameter is joined on by plain string concatenation, with no separator
                    // added. A Parameter of "?a=1" gives
                    // "api/InventoryReports/TurnnoverReport?a=1", while a null or empty one leaves
                    // the bare endpoint. The grid's Url changes only when Parameter's value
                    // changes.
                    __builder2.AddAttribute(36, "Url", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("api/InventoryReports/TurnnoverReport" + Parameter));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(37, "\n                 ");
                    __builder2.OpenComponent<Syncfusion.Blazor.Grids.GridEvents<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports.TurnnoverReportView>>(38);
                    // A row double click calls RecordDoubleClickHandler with the typed event args.
                    // Because the callback is created with this as receiver, the component
                    // re-renders after the handler finishes.
                    __builder2.AddAttribute(39, "OnRecordDoubleClick", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Grids.RecordDoubleClickEventArgs<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports.TurnnoverReportView>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Grids.RecordDoubleClickEventArgs<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports.TurnnoverReportView>>(this, RecordDoubleClickHandler)));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(40, "\n                 ");
                    __builder2.OpenComponent<Syncfusion.Blazor.Grids.GridPageSettings>(41);
                    // The pager shows at most 5 numbered page links and starts at 20 rows per
                    // page. For example, 45 rows make 3 pages: 20, 20 and 5.
                    __builder2.AddAttribute(42, "PageCount", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(5));
                    __builder2.AddAttribute(43, "PageSize", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(20));
                    // These are the sizes offered in the pager dropdown. The default of 20 is
                    // among them, so the dropdown opens with a matching entry selected.
                    __builder2.AddAttribute(44, "PageSizes", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<object>(new string[] {
            "5",
            "10",
            "20",
            "50"}));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(45, "\n                 ");
                    __builder2.OpenComponent<Syncfusion.Blazor.Grids.GridColumns>(46);
                    __builder2.AddAttribute(47, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
                    {
                        __builder3.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(48);
                        // Field strings must match TurnnoverReportView property names exactly,
                        // including case. The grid resolves them by name when it binds, groups and
                        // exports.
                        __builder3.AddAttribute(49, "Field", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("SKU"));
                        __builder3.AddAttribute(50, "HeaderText", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Lang.GetValueOrDefault("SKU")));
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(51, "\n                     ");
                        __builder3.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(52);
                        __builder3.AddAttribute(53, "Field", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("ProductName"));
                        __builder3.AddAttribute(54, "HeaderText", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Lang.GetValueOrDefault("Product Name")));
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(55, "\n                     ");
                        __builder3.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(56);
                        __builder3.AddAttribute(57, "Field", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("Unit"));
                        __builder3.AddAttribute(58, "HeaderText", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Lang.GetValueOrDefault("Unit Name")));
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(59, "\n                     ");
                        __builder3.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(60);
                        __builder3.AddAttribute(61, "Field", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("Opening"));
                        __builder3.AddAttribute(62, "HeaderText", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Lang.GetValueOrDefault("Opening Balance")));
                        // The template overrides the grid's default cell text so that the number
                        // is formatted per company. Field is still needed for grouping, sorting
                        // and the column chooser.
                        __builder3.AddAttribute(63, "Template", (Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (__builder4) =>
                        {
                            // context arrives as object. The as cast yields null for anything
                            // else, and the cell then renders empty instead of throwing.
                            EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports.TurnnoverReportView row = context as EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports.TurnnoverReportView;
                            // Formats with N and the active company's decimal places, using the
                            // current culture's separators. For example, DecimalPlaces 3 turns
                            // 1234.5 into "1,234.500" under an English culture. ActiveCompany is
                            // dereferenced for every cell, so it must be set before rows appear.
                            __builder4.AddContent(64, (row != null ? row.Opening.ToString($"N{SharedAuthService.ActiveCompany.DecimalPlaces}") : null));
                        }));
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(65, "\n                    ");
                        __builder3.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(66);
                        __builder3.AddAttribute(67, "Field", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("In"));
                        __builder3.AddAttribute(68, "HeaderText", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Lang.GetValueOrDefault("Incoming")));
                        // Hidden on first display. The toolbar column chooser is the only way
                        // provided here to bring it back.
                        __builder3.AddAttribute(69, "Visible", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                        __builder3.AddAttribute(70, "Template", (Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (__builder4) =>
                        {
                            EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports.TurnnoverReportView row = context as EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports.TurnnoverReportView;
                            // Same rule as Opening: shown with the company's decimal places, empty
                            // if the row is not a TurnnoverReportView.
                            __builder4.AddContent(71, (row != null ? row.In.ToString($"N{SharedAuthService.ActiveCompany.DecimalPlaces}") : null));
                        }));
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(72, "\n                    ");
                        __builder3.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(73);
                        __builder3.AddAttribute(74, "Field", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("Out"));
                        __builder3.AddAttribute(75, "HeaderText", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Lang.GetValueOrDefault("Out")));
                        // Hidden like Incoming, and formatted the same way once shown.
                        __builder3.AddAttribute(76, "Visible", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                        __builder3.AddAttribute(77, "Template", (Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (__builder4) =>
                        {
                            EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports.TurnnoverReportView row = context as EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports.TurnnoverReportView;
                            __builder4.AddContent(78, (row != null ? row.Out.ToString($"N{SharedAuthService.ActiveCompany.DecimalPlaces}") : null));
                        }));
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(79, "\n                    ");
                        __builder3.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(80);
                        __builder3.AddAttribute(81, "Field", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("Sales"));
                        // The header reads as a cost figure, but the column binds to the Sales
                        // property. Grouping, the chooser and any code that refers to the column
                        // by field use "Sales".
                        __builder3.AddAttribute(82, "HeaderText", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Lang.GetValueOrDefault("Cost Of Goods Sold")));
                        // Visible is set to true explicitly, so this column shows on first load
                        // along with the other columns that have no Visible setting.
                        __builder3.AddAttribute(83, "Visible", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                        __builder3.AddAttribute(84, "Template", (Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (__builder4) =>
                        {
                            EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports.TurnnoverReportView row = context as EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports.TurnnoverReportView;
                            __builder4.AddContent(85, (row != null ? row.Sales.ToString($"N{SharedAuthService.ActiveCompany.DecimalPlaces}") : null));
                        }));
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(86, "\n                    ");
                        __builder3.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(87);
                        // Closing has no Visible attribute, so it shows by default. It uses the
                        // company decimal formatting like Opening.
                        __builder3.AddAttribute(88, "Field", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("Closing"));
                        __builder3.AddAttribute(89, "HeaderText", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Lang.GetValueOrDefault("Closing Balance")));
                        __builder3.AddAttribute(90, "Template", (Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (__builder4) =>
                        {
                            EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports.TurnnoverReportView row = context as EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports.TurnnoverReportView;
                            __builder4.AddContent(91, (row != null ? row.Closing.ToString($"N{SharedAuthService.ActiveCompany.DecimalPlaces}") : null));
                        }));
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(92, "\n                    ");
                        __builder3.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(93);
                        // LocationName and Category have no template. They render the raw property
                        // value, and both start hidden.
                        __builder3.AddAttribute(94, "Field", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("LocationName"));
                        __builder3.AddAttribute(95, "HeaderText", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Lang.GetValueOrDefault("Location Name")));
                        __builder3.AddAttribute(96, "Visible", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(97, "\n                    ");
                        __builder3.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(98);
                        __builder3.AddAttribute(99, "Field", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("Category"));
                        __builder3.AddAttribute(100, "HeaderText", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Lang.GetValueOrDefault("Category Name")));
                        __builder3.AddAttribute(101, "Visible", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(102, "\n                    ");
                        __builder3.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(103);
                        // The ratio column is visible by default. Its template ignores the company
                        // setting.
                        __builder3.AddAttribute(104, "Field", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("TurnnoverRatio"));
                        __builder3.AddAttribute(105, "HeaderText", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Lang.GetValueOrDefault("Turnnover Ratio")));
                        __builder3.AddAttribute(106, "Template", (Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (__builder4) =>
                        {
                            EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports.TurnnoverReportView row = context as EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports.TurnnoverReportView;
                            // Always uses exactly two decimals. For example, 4.567 shows as "4.57"
                            // and 12 as "12.00", whatever DecimalPlaces is.
                            __builder4.AddContent(107, (row != null ? row.TurnnoverRatio.ToString("N2") : null));
                        }));
                        __builder3.CloseComponent();
                    }));
                    __builder2.CloseComponent();
                }));
                // After the grid instance exists, its reference is stored in Grid. ExcelExport's
                // GetGrid lambda and any member that needs to refresh or read the grid go through
                // this field.
                __builder.AddComponentReferenceCapture(108, (__value) =>
                {
                     Grid = (Syncfusion.Blazor.Grids.SfGrid<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports.TurnnoverReportView>)__value;
                });
                __builder.CloseComponent();
                __builder.CloseElement();
                __builder.AddMarkupContent(109, "\n        ");
                // SidePanel receives all filter inputs as child content. The markup below only
                // lays them out and binds them; none of them requests data directly.
                __builder.OpenComponent<EldeLin.Blazor.Shared.Components.ReportComponents.FilterComponents.SidePanel>(110);
                __builder.AddAttribute(111, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
                {
                    __builder2.OpenComponent<EldeLin.Blazor.Shared.Components.Utilities.InputField>(112);
                    __builder2.AddAttribute(113, "Title", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Lang.GetValueOrDefault("Period")));
                    __builder2.AddAttribute(114, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
                    {
                        __builder3.OpenComponent<Syncfusion.Blazor.Calendars.SfDateRangePicker<System.DateTime>>(115);
                        // DateFormat controls how the range is displayed, not how the dates are
                        // stored. DateFrom and DateTo remain DateTime values.
                        __builder3.AddAttribute(116, "Format", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(DateFormat));
                        // The picker's value type is non-nullable DateTime. A cleared range cannot
                        // be held as null in DateFrom or DateTo.
                        __builder3.AddAttribute(117, "StartDate", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.DateTime>(ReportParameters.DateFrom));
                        // Picking a start date writes DateFrom through an EventCallback created on
                        // this, which also re-renders this component.
                        __builder3.AddAttribute(118, "StartDateChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.DateTime>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.DateTime>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => ReportParameters.DateFrom = __value, ReportParameters.DateFrom))));
                        // The expression identifies the bound property so that the picker can take
                        // part in an enclosing EditContext's validation.
                        __builder3.AddAttribute(119, "StartDateExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.DateTime>>>(() => ReportParameters.DateFrom));
                        __builder3.AddAttribute(120, "EndDate", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.DateTime>(ReportParameters.DateTo));
                        // The end date is written to DateTo in the same way as the start date.
                        __builder3.AddAttribute(121, "EndDateChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.DateTime>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.DateTime>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => ReportParameters.DateTo = __value, ReportParameters.DateTo))));
                        __builder3.AddAttribute(122, "EndDateExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.DateTime>>>(() => ReportParameters.DateTo));
                        __builder3.CloseComponent();
                    }));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(123, "\n            ");
                    __builder2.OpenComponent<EldeLin.Blazor.Shared.Components.Utilities.InputField>(124);
                    __builder2.AddAttribute(125, "Title", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Lang.GetValueOrDefault("Report Type")));
                    __builder2.AddAttribute(126, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
                    {
                        __builder3.OpenComponent<Syncfusion.Blazor.DropDowns.SfDropDownList<byte, EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports.Operator>>(127);
                        // ReportTypes supplies the options. Each Operator's Id must convert to
                        // byte, because the dropdown's value type is byte.
                        __builder3.AddAttribute(128, "DataSource", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.IEnumerable<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports.Operator>>(ReportTypes));
                        __builder3.AddAttribute(129, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<byte>(ReportParameters.ReportType));
                        // A selection stores the chosen Id as a byte in ReportType.
                        __builder3.AddAttribute(130, "ValueChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<byte>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<byte>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => ReportParameters.ReportType = __value, ReportParameters.ReportType))));
                        __builder3.AddAttribute(131, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<byte>>>(() => ReportParameters.ReportType));
                        __builder3.AddAttribute(132, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                        {
                            __builder4.OpenComponent<Syncfusion.Blazor.DropDowns.DropDownListFieldSettings>(133);
                            // Id becomes the stored value and Type the text shown. The same
                            // mapping is used for the Group By and Unit dropdowns below.
                            __builder4.AddAttribute(134, "Value", "Id");
                            __builder4.AddAttribute(135, "Text", "Type");
                            __builder4.CloseComponent();
                        }));
                        __builder3.CloseComponent();
                    }));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(136, "\n            ");
                    __builder2.OpenComponent<EldeLin.Blazor.Shared.Components.Utilities.InputField>(137);
                    __builder2.AddAttribute(138, "Title", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Lang.GetValueOrDefault("Group By")));
                    __builder2.AddAttribute(139, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
                    {
                        __builder3.OpenComponent<Syncfusion.Blazor.DropDowns.SfDropDownList<byte, EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports.Operator>>(140);
                        // GroupByList feeds this dropdown, and the chosen Id goes to
                        // ReportParameters.GroupBy. That is separate from the grid's own Grouping
                        // columns above.
                        __builder3.AddAttribute(141, "DataSource", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.IEnumerable<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports.Operator>>(GroupByList));
                        __builder3.AddAttribute(142, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<byte>(ReportParameters.GroupBy));
                        __builder3.AddAttribute(143, "ValueChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<byte>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<byte>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => ReportParameters.GroupBy = __value, ReportParameters.GroupBy))));
                        __builder3.AddAttribute(144, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<byte>>>(() => ReportParameters.GroupBy));
                        __builder3.AddAttribute(145, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                        {
                            __builder4.OpenComponent<Syncfusion.Blazor.DropDowns.DropDownListFieldSettings>(146);
                            __builder4.AddAttribute(147, "Value", "Id");
                            __builder4.AddAttribute(148, "Text", "Type");
                            __builder4.CloseComponent();
                        }));
                        __builder3.CloseComponent();
                    }));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(149, "\n            ");
                    __builder2.OpenComponent<EldeLin.Blazor.Shared.Components.Utilities.InputField>(150);
                    __builder2.AddAttribute(151, "Title", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Lang.GetValueOrDefault("Supplier")));
                    __builder2.AddAttribute(152, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
                    {
                        // The supplier picker binds two lists: numeric ids into SuppliersId and
                        // display names into SuppliersIdDisplay. Each list is written back by its
                        // own callback.
                        __builder3.OpenComponent<EldeLin.Blazor.Shared.Components.ReportComponents.FilterComponents.SupplierMultiSelection>(153);
                        __builder3.AddAttribute(154, "Suppliers", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<int>>(ReportParameters.SuppliersId));
                        __builder3.AddAttribute(155, "SuppliersChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Collections.Generic.List<int>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Collections.Generic.List<int>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => ReportParameters.SuppliersId = __value, ReportParameters.SuppliersId))));
                        __builder3.AddAttribute(156, "SuppliersDisplay", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<string>>(ReportParameters.SuppliersIdDisplay));
                        __builder3.AddAttribute(157, "SuppliersDisplayChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Collections.Generic.List<string>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Collections.Generic.List<string>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => ReportParameters.SuppliersIdDisplay = __value, ReportParameters.SuppliersIdDisplay))));
                        __builder3.CloseComponent();
                    }));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(158, "\n            ");
                    __builder2.OpenComponent<EldeLin.Blazor.Shared.Components.Utilities.InputField>(159);
                    // This field has no Title, unlike the others. The category picker supplies
                    // whatever heading appears.
                    __builder2.AddAttribute(160, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
                    {
                        __builder3.OpenComponent<EldeLin.Blazor.Shared.Components.ProductComponents.CategorySelection>(161);
                        // Required is false, so the filter can be left without a category.
                        __builder3.AddAttribute(162, "Required", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                        // Three values come back from the picker: CategoryId, ParentCategoryId and
                        // the display name in CategoryDisplay. Each is written through its own
                        // callback.
                        __builder3.AddAttribute(163, "CategoryId", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(ReportParameters.CategoryId));
                        __builder3.AddAttribute(164, "CategoryIdChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<int>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<int>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => ReportParameters.CategoryId = __value, ReportParameters.CategoryId))));
                        __builder3.AddAttribute(165, "CategoryParentId", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(ReportParameters.ParentCategoryId));
                        __builder3.AddAttribute(166, "CategoryParentIdChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<int>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<int>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => ReportParameters.ParentCategoryId = __value, ReportParameters.ParentCategoryId))));
                        __builder3.AddAttribute(167, "CategoryName", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(ReportParameters.CategoryDisplay));
                        __builder3.AddAttribute(168, "CategoryNameChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => ReportParameters.CategoryDisplay = __value, ReportParameters.CategoryDisplay))));
                        __builder3.CloseComponent();
                    }));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(169, "\n            ");
                    __builder2.OpenComponent<EldeLin.Blazor.Shared.Components.Utilities.InputField>(170);
                    __builder2.AddAttribute(171, "Title", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Lang.GetValueOrDefault("Tags")));
                    __builder2.AddAttribute(172, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
                    {
                        // Tags follow the same pattern as suppliers: ids in TagsId and names in
                        // TagsIdDisplay, written back separately.
                        __builder3.OpenComponent<EldeLin.Blazor.Shared.Components.ReportComponents.FilterComponents.TagMultiSelection>(173);
                        __builder3.AddAttribute(174, "Tags", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<int>>(ReportParameters.TagsId));
                        __builder3.AddAttribute(175, "TagsChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Collections.Generic.List<int>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Collections.Generic.List<int>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => ReportParameters.TagsId = __value, ReportParameters.TagsId))));
                        __builder3.AddAttribute(176, "TagsDisplay", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<string>>(ReportParameters.TagsIdDisplay));
                        __builder3.AddAttribute(177, "TagsDisplayChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Collections.Generic.List<string>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Collections.Generic.List<string>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => ReportParameters.TagsIdDisplay = __value, ReportParameters.TagsIdDisplay))));
                        __builder3.CloseComponent();
                    }));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(178, "\n            ");
                    __builder2.OpenComponent<EldeLin.Blazor.Shared.Components.Utilities.InputField>(179);
                    __builder2.AddAttribute(180, "Title", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Lang.GetValueOrDefault("Unit")));
                    __builder2.AddAttribute(181, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
                    {
                        __builder3.OpenComponent<Syncfusion.Blazor.DropDowns.SfDropDownList<byte, EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports.Operator>>(182);
                        // Units supplies the options, and the chosen Id is stored in
                        // ReportParameters.Unit as a byte.
                        __builder3.AddAttribute(183, "DataSource", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.IEnumerable<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports.Operator>>(Units));
                        __builder3.AddAttribute(184, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<byte>(ReportParameters.Unit));
                        __builder3.AddAttribute(185, "ValueChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<byte>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<byte>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => ReportParameters.Unit = __value, ReportParameters.Unit))));
                        __builder3.AddAttribute(186, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<byte>>>(() => ReportParameters.Unit));
                        __builder3.AddAttribute(187, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                        {
                            __builder4.OpenComponent<Syncfusion.Blazor.DropDowns.DropDownListFieldSettings>(188);
                            __builder4.AddAttribute(189, "Value", "Id");
                            __builder4.AddAttribute(190, "Text", "Type");
                            __builder4.CloseComponent();
                        }));
                        __builder3.CloseComponent();
                    }));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(191, "\n            ");
                    __builder2.OpenComponent<EldeLin.Blazor.Shared.Components.Utilities.InputField>(192);
                    __builder2.AddAttribute(193, "Title", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Lang.GetValueOrDefault("Show Data")));
                    __builder2.AddAttribute(194, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
                    {
                        __builder3.OpenElement(195, "div");
                        __builder3.AddAttribute(196, "class", "d-flex justify-content-around m-4");
                        // The Descending radio writes IsDescending through its CheckedChanged
                        // callback.
                        __builder3.OpenComponent<Syncfusion.Blazor.Buttons.SfRadioButton<bool>>(197);
                        __builder3.AddAttribute(198, "Label", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Lang.GetValueOrDefault("Descending")));
                        // Both radios share the Name "options", so the browser lets only one of
                        // them be selected at a time. Any other radio on the page with that name
                        // would join the same group.
                        __builder3.AddAttribute(199, "Name", "options");
                        __builder3.AddAttribute(200, "Value", "true");
                        __builder3.AddAttribute(201, "Checked", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(ReportParameters.IsDescending));
                        __builder3.AddAttribute(202, "CheckedChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<bool>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => ReportParameters.IsDescending = __value, ReportParameters.IsDescending))));
                        __builder3.AddAttribute(203, "CheckedExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<bool>>>(() => ReportParameters.IsDescending));
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(204, "\n                    ");
                        // The Ascending radio also binds IsDescending.
                        __builder3.OpenComponent<Syncfusion.Blazor.Buttons.SfRadioButton<bool>>(205);
                        __builder3.AddAttribute(206, "Label", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Lang.GetValueOrDefault("Ascending")));
                        __builder3.AddAttribute(207, "Name", "options");
                        __builder3.AddAttribute(208, "Value", "false");
                        __builder3.AddAttribute(209, "Checked", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(ReportParameters.IsDescending));
                        __builder3.AddAttribute(210, "CheckedChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<bool>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => ReportParameters.IsDescending = __value, ReportParameters.IsDescending))));
                        __builder3.AddAttribute(211, "CheckedExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<bool>>>(() => ReportParameters.IsDescending));
                        __builder3.CloseComponent();
                        __builder3.CloseElement();
                    }));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(212, "\n            ");
                    __builder2.OpenComponent<EldeLin.Blazor.Shared.Components.Utilities.InputField>(213);
                    __builder2.AddAttribute(214, "Title", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Lang.GetValueOrDefault("GRN Reference")));
                    __builder2.AddAttribute(215, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
                    {
                        __builder3.OpenElement(216, "div");
                        __builder3.AddAttribute(217, "class", "m-1 d-flex justify-content-between");
                        // The transaction browser reports a chosen reference number as a string,
                        // which is passed to ReRetrieveData.
                        __builder3.OpenComponent<EldeLin.Blazor.Shared.Inventory_Pages.TransactionListBrowse>(218);
                        __builder3.AddAttribute(219, "ReferenceNumberChoosen", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, ReRetrieveData)));
                        // The numeric DocumentTypeId restricts which transactions the browser
                        // offers. Changing it changes the documents listed.
                        __builder3.AddAttribute(220, "DocumentTypeId", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<byte>(19));
                        __builder3.CloseComponent();
                        __builder3.CloseElement();
                        // grnId is checked for null before Count is read. A null list and an empty
                        // list both hide the heading and the list.
                        if (ReportParameters.grnId != null && ReportParameters.grnId.Count > 0)
                        {
                            __builder3.OpenElement(221, "label");
                            __builder3.AddContent(222, Lang.GetValueOrDefault("Selected GRN Reference"));
                            __builder3.CloseElement();
                            // Each selected reference gets a label and a Remove button. There is
                            // no key, so Blazor matches these rows to earlier ones by position
                            // only.
                            foreach (var referenceNumber in ReportParameters.grnId)
                            {
                                __builder3.OpenElement(223, "div");
                                __builder3.AddAttribute(224, "class", "d-flex justify-content-between");
                                __builder3.OpenElement(225, "label");
                                __builder3.AddAttribute(226, "class", "grnReferenceNos");
                                // The reference value is written as content, so Blazor renders it
                                // as text and does not parse it as markup.
                                __builder3.AddContent(227, referenceNumber);
                                __builder3.CloseElement();
                                __builder3.AddMarkupContent(228, "\n\n                            ");
                                __builder3.OpenComponent<EldeLin.Blazor.Shared.Components.inputs.MdButton>(229);
                                __builder3.AddAttribute(230, "CssClass", "e-small actionbtnclose");
                                __builder3.AddAttribute(231, "IconClass", "fa-solid fa-times");
                                __builder3.AddAttribute(232, "FontSize", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<double>(1d));
                                // foreach gives each pass a new referenceNumber variable. Each
                                // button's lambda therefore passes its own reference to
                                // RemoveData, not the last one in the list.
                                __builder3.AddAttribute(233, "OnClick", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, () => RemoveData(referenceNumber))));
                                __builder3.AddAttribute(234, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                                {
                                    __builder4.AddContent(235, Lang.GetValueOrDefault("Remove"));
                                }));
                                __builder3.CloseComponent();
                                __builder3.CloseElement();
                            }
                        }
                    }));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(236, "\n            ");
                    __builder2.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(237);
                    __builder2.AddAttribute(238, "IsPrimary", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                    __builder2.AddAttribute(239, "class", "w-100 mt-3");
                    // Filter receives the click's MouseEventArgs. Because the callback is bound to
                    // this, the component re-renders when Filter completes, and also at its first
                    // await if it is asynchronous.
                    __builder2.AddAttribute(240, "OnClick", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, Filter)));
                    __builder2.AddAttribute(241, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
                    {
                        __builder3.AddContent(242, Lang.GetValueOrDefault("Filter"));
                    }));
                    __builder2.CloseComponent();
                }));
                __builder.CloseComponent();
                __builder.CloseElement();
                __builder.AddMarkupContent(243, "\n    ");
                // These rules sit in a plain style element, so they apply page-wide to any element
                // with these classes while this component is shown. The !important flags override
                // the button's own theme styles.
                __builder.AddMarkupContent(244, "<style>\n        .grnReferenceNos {\n            background-color: gainsboro;\n            border-radius: 0.7rem;\n            padding: 0.5rem;\n            font-weight: 600;\n            margin: .5rem;\n        }\n\n        .actionbtnclose {\n            box-shadow: none !important;\n            background-color: transparent !important;\n            color: #000000 !important;\n            padding: 0 !important;\n        }\n    </style>\n    ");
                // The details dialog is rendered with no parameters. Its instance, stored in
                // ProductMasterDetailsDialog, is the only route provided here for other members of
                // this component to open or drive it.
                __builder.OpenComponent<EldeLin.Blazor.Shared.Inventory_Pages.Products.ProductDetails.ProductMasterDetailsDialog>(245);
                __builder.AddComponentReferenceCapture(246, (__value) =>
                {
                    ProductMasterDetailsDialog = (EldeLin.Blazor.Shared.Inventory_Pages.Products.ProductDetails.ProductMasterDetailsDialog)__value;
                });
                __builder.CloseComponent();
            }
        }
        #endregion
    }
}
