/*
 * Builds the stock balance report page: a header with print and Excel export actions, a report
 * area that shows one of three layouts, and a side panel of filter inputs. The filter inputs write
 * into ReportParameters and into the ReportTypeSelected, GroupBySelected and LocationsIdSelected
 * selections, all inherited from StockBalanceReportComponentBase. The report area reads only
 * ReportParameters, and the Filter button hands control back to the base class. The layout is
 * chosen from ReportType, GroupBy and the count of LocationsId: a paged grid of locations, a pivot
 * of product quantities by location, or a paged and grouped grid of products. Both grids load
 * their rows from the StockBalanceReport API, with Parameter appended to the URL, while the pivot
 * binds to the in-memory PivotData.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using EldeLin.Blazor.Shared.Inventory_Pages.Reports.StockBalance_Report.Shared;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Reports.ReportComponets;
/// <summary>
/// Marks the component for authorization, so Blazor's route authorization requires an authorized
/// user when the component is reached as a page.
/// </summary>
[Authorize]
public class StockBalanceReportComponent: StockBalanceReportComponentBase
{
    #pragma warning disable 1998
    /// <summary>
    /// Emits the whole UI as a render tree. The integer passed to each Open, Add and Close call is
    /// a sequence number tied to that position in the code, and Blazor's diff uses it to match
    /// nodes between renders. Each layout branch uses its own range (18–70, 71–97, 98–179), so the
    /// diff sees a switch between branches as different nodes. Any edit must keep the numbers
    /// unique, and each Open call must stay paired with its Close call.
    /// </summary>
    protected override void BuildRenderTree(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        // The header title is looked up in the Lang dictionary with the English text as the key,
        // and so are all the other labels here. The header's child content holds the print and
        // export buttons.
        __builder.OpenComponent<global::EldeLin.Blazor.Shared.Components.Utilities.ReportHeader>(0);
        __builder.AddAttribute(1, "Title", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(EldeLin.Blazor.Shared.helper.DictionaryExtension.GetValueOrDefault(
                                     Lang, "Stock Balance Report")));
        __builder.AddAttribute(2, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
            // The print action receives the whole ReportParameters object and the bare report URL.
            // Unlike the grids, it does not get the Parameter suffix, so it builds its request
            // from the object it is given.
            __builder2.OpenComponent<global::EldeLin.Blazor.Shared.Components.PrintReport>(3);
            __builder2.AddAttribute(4, "ObjectPatameter", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Object>(
                                                          ReportParameters
                                                          ));
            // This is the same endpoint the grids query. If the route changes, update it here, in
            // the export URL, and in both data manager URLs.
            __builder2.AddAttribute(5, "URL", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(
                                                          "api/InventoryReports/StockBalanceReport"
                                                          ));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(6, "\n    ");
            // The export component is typed to StockBalanceReportView, the same row type as both
            // grids, so its generic argument must change along with the grids' if the row type
            // ever changes.
            __builder2.OpenComponent<global::EldeLin.Blazor.Shared.Components.Utilities.ExcelExport<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports.StockBalanceReportView>>(7);
            __builder2.AddAttribute(8, "ObjectPatameter", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Object>(
                                                          ReportParameters
                                                          ));
            // A lambda is passed instead of the Grid value. Blazor fills component references only
            // after a render, so on the first render Grid is not yet set; the lambda reads
            // whichever grid is current at the moment of export.
            __builder2.AddAttribute(9, "GetGrid", () => Grid);
            // This condition is exactly the one that selects the pivot branch below, the only
            // layout that does not assign Grid. Export is therefore switched off whenever the
            // pivot is on screen. For example, ReportType 1, GroupBy 1 and no locations disables
            // it, while the same settings with one location enable it again.
            __builder2.AddAttribute(10, "IsDisabled", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(
                                                          ReportParameters.ReportType == 1 &&
                                                          ReportParameters.GroupBy == 1 &&
                                                          ReportParameters.LocationsId.Count == 0
                                                          ));
            // Name handed to the export component for the file it produces.
            __builder2.AddAttribute(11, "FileName", "StockBalanceReport");
            __builder2.AddAttribute(12, "URL", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(
                                                          "api/InventoryReports/StockBalanceReport"
                                                          ));
            __builder2.CloseComponent();
        }
        ));
        __builder.CloseComponent();
        __builder.AddMarkupContent(13, "\n\n");
        // Bootstrap row that holds the report column and the side panel as its two children.
        __builder.OpenElement(14, "div");
        __builder.AddAttribute(15, "class", "row");
        __builder.OpenElement(16, "div");
        // The report column spans all 12 columns on small screens and 10 from the md breakpoint.
        // order-2 places it after a sibling ordered first on narrow screens, and order-md-1 moves
        // it forward from md up.
        __builder.AddAttribute(17, "class", "col-12 col-md-10 order-2 order-md-1");
        // While Render is false, the column div stays empty, but the header and the side panel
        // still render, so filters can be set before any report is drawn.
        if (Render)
        {
            // Only GroupBy 2 with ReportType 1 or 2 and an empty LocationsId selects the location
            // grid. Worked cases: (1,2,none) and (2,2,none) pick it; (2,2, one location) fails the
            // count test and, because ReportType is not 1, falls through to the product grid;
            // (2,1,none) skips both tests and also reaches the product grid.
            if (((ReportParameters.ReportType == 1 && ReportParameters.GroupBy == 2) || (ReportParameters.ReportType == 2 && ReportParameters.GroupBy == 2))
                && ReportParameters.LocationsId.Count == 0)
            {
            // The location grid has no grouping and no aggregate footer, unlike the product grid
            // below. It shows only location columns plus the cost, quantity and total figures.
            __builder.OpenComponent<global::Syncfusion.Blazor.Grids.SfGrid<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports.StockBalanceReportView>>(18);
            __builder.AddAttribute(19, "Width", "auto");
            __builder.AddAttribute(20, "EnableAltRow", true);
            __builder.AddAttribute(21, "AllowSorting", true);
            __builder.AddAttribute(22, "AllowResizing", true);
            __builder.AddAttribute(23, "AllowPaging", true);
            // The column chooser is enabled as a feature, and the toolbar lists it as its only
            // item, which gives users a button to hide or show columns.
            __builder.AddAttribute(24, "ShowColumnChooser", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(
                                          true
            ));
            __builder.AddAttribute(25, "Toolbar", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Object>(
                                          new string[] { "ColumnChooser" }
            ));
            // AllowExcelExport is passed as a boxed object without a type check. The export
            // component receives this grid through GetGrid and relies on this flag being true.
            __builder.AddAttribute(26, "AllowExcelExport", (System.Object)(
                                          true
            ));
            // Long cell text is cut with an ellipsis, and the full value appears as a tooltip on
            // hover.
            __builder.AddAttribute(27, "ClipMode", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Grids.ClipMode>(
                                      Syncfusion.Blazor.Grids.ClipMode.EllipsisWithTooltip
            ));
            // Adaptive UI with Mobile mode and vertical row rendering lays each record out as a
            // stacked list of label and value pairs on small screens. Only this location grid sets
            // these options.
            __builder.AddAttribute(28, "EnableAdaptiveUI", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(
                                          true
            ));
            __builder.AddAttribute(29, "AdaptiveUIMode", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Grids.AdaptiveMode>(
                                          Syncfusion.Blazor.Grids.AdaptiveMode.Mobile
            ));
            __builder.AddAttribute(30, "RowRenderingMode", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Grids.RowDirection>(
                                          Syncfusion.Blazor.Grids.RowDirection.Vertical
            ));
            __builder.AddAttribute(31, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                // The grid has no DataSource of its own; the data manager fetches the rows.
                __builder2.OpenComponent<global::Syncfusion.Blazor.Data.SfDataManager>(32);
                // Parameter is joined to the route with no separator, so any "?" or "/" the
                // request needs must already be at the start of Parameter. Because the URL is
                // rebuilt on every render, a change to Parameter reaches the grid on its next
                // render.
                __builder2.AddAttribute(33, "Url", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(
                                         $"api/InventoryReports/StockBalanceReport{Parameter}"
                ));
                // With the Web API adaptor, the grid sends paging and sorting to the server as
                // query options and expects the server to return the page of rows together with a
                // total count.
                __builder2.AddAttribute(34, "Adaptor", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Adaptors>(
                                         Syncfusion.Blazor.Adaptors.WebApiAdaptor
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(35, "\n                    ");
                __builder2.OpenComponent<global::Syncfusion.Blazor.Grids.GridColumns>(36);
                __builder2.AddAttribute(37, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    // Plain columns like this one bind by field name through reflection on
                    // StockBalanceReportView. Renaming a property on that view model silently
                    // empties the column instead of causing a build error.
                    __builder3.OpenComponent<global::Syncfusion.Blazor.Grids.GridColumn>(38);
                    __builder3.AddAttribute(39, "HeaderText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(
                   EldeLin.Blazor.Shared.helper.DictionaryExtension.GetValueOrDefault(Lang,"ID")
                    ));
                    __builder3.AddAttribute(40, "Field", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(
                                           "LocationId"
                    ));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(41, "\n                        ");
                    __builder3.OpenComponent<global::Syncfusion.Blazor.Grids.GridColumn>(42);
                    __builder3.AddAttribute(43, "HeaderText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(
                   EldeLin.Blazor.Shared.helper.DictionaryExtension.GetValueOrDefault(Lang,"Location Name")
                    ));
                    __builder3.AddAttribute(44, "Field", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(
                                           "LocationName"
                    ));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(45, "\n                        ");
                    // The Cost column binds AvgCost but displays it through the template below, so
                    // the Field mainly drives sorting and column choice.
                    __builder3.OpenComponent<global::Syncfusion.Blazor.Grids.GridColumn>(46);
                    __builder3.AddAttribute(47, "HeaderText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(
                   EldeLin.Blazor.Shared.helper.DictionaryExtension.GetValueOrDefault(Lang, "Cost")
                    ));
                    __builder3.AddAttribute(48, "Field", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(
                                           "AvgCost"
                    ));
                    // Cost is visible only when ReportType is 2. For any other report type the
                    // column still exists and can be shown through the column chooser.
                    __builder3.AddAttribute(49, "Visible", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(
                                           ReportParameters.ReportType == 2
                    ));
                    // The template receives each row as an object, so it must cast the row back to
                    // the view model before reading it.
                    __builder3.AddAttribute(50, "Template", (global::Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (__builder4) => {
                            // If the cast fails, data is null, and the null-conditional operators
                            // below render an empty cell instead of throwing.
                            var data = context as StockBalanceReportView;
                    // AvgCost is nullable, so a missing cost renders empty. The format follows the
                    // active company's decimal places: with DecimalPlaces 3, the value 1234.5
                    // renders as "1,234.500" (separators follow the current culture).
                    __builder4.AddContent(51, 
                       data?.AvgCost?.ToString($"N{SharedAuthService.ActiveCompany.DecimalPlaces}")
                    );
                    }
                    ));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(52, "\n                        ");
                    __builder3.OpenComponent<global::Syncfusion.Blazor.Grids.GridColumn>(53);
                    __builder3.AddAttribute(54, "HeaderText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(
                   EldeLin.Blazor.Shared.helper.DictionaryExtension.GetValueOrDefault(Lang, "Qty")
                    ));
                    __builder3.AddAttribute(55, "Field", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(
                                           "Qty"
                    ));
                    // Qty is a non-nullable number on the row, so only a failed cast can blank
                    // this cell.
                    __builder3.AddAttribute(56, "Template", (global::Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (__builder4) => {
                        // Quantities always use two decimals, whatever the company setting: 7
                        // renders as "7.00" and 1234.567 as "1,234.57".
                        __builder4.AddContent(57, 
                       (context as StockBalanceReportView)?.Qty.ToString("N2")
                        );
                    }
                    ));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(58, "\n                        ");
                    __builder3.OpenComponent<global::Syncfusion.Blazor.Grids.GridColumn>(59);
                    __builder3.AddAttribute(60, "HeaderText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(
                   EldeLin.Blazor.Shared.helper.DictionaryExtension.GetValueOrDefault(Lang, "Total")
                    ));
                    __builder3.AddAttribute(61, "Field", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(
                                           "Total"
                    ));
                    __builder3.AddAttribute(62, "Visible", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(
                                           ReportParameters.ReportType == 2
                    ));
                    // Total follows the company's decimal places, like Cost, and is likewise shown
                    // only when ReportType is 2.
                    __builder3.AddAttribute(63, "Template", (global::Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (__builder4) => {
                            var data = context as StockBalanceReportView;
                    __builder4.AddContent(64, 
                       data?.Total.ToString($"N{SharedAuthService.ActiveCompany.DecimalPlaces}")
                    );
                    }
                    ));
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(65, "\n                    ");
                // The pager starts at 20 rows per page and lets users switch to 5, 10, 20 or 50.
                // For example, 45 rows at the default size give three pages of 20, 20 and 5.
                __builder2.OpenComponent<global::Syncfusion.Blazor.Grids.GridPageSettings>(66);
                // PageCount limits how many page-number buttons the pager shows at once; it does
                // not limit how many pages exist.
                __builder2.AddAttribute(67, "PageCount", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(
                                        5
                ));
                __builder2.AddAttribute(68, "PageSize", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(
                                        20
                ));
                __builder2.AddAttribute(69, "PageSizes", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Object>(
                                        new string[] { "5", "10", "20", "50" }
                ));
                __builder2.CloseComponent();
            }
            ));
            // Stores this grid instance in the inherited Grid property after it renders; GetGrid
            // in the export reads it from there.
            __builder.AddComponentReferenceCapture(70, (__value) => {
                 Grid = (Syncfusion.Blazor.Grids.SfGrid<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports.StockBalanceReportView>)__value;
            }
            );
            __builder.CloseComponent();
            }
            else if (ReportParameters.ReportType == 1 && ReportParameters.GroupBy == 1 && ReportParameters.LocationsId.Count == 0)
            {
            // Unlike the grids, the pivot does not fetch its own data. It shows whatever PivotData
            // holds at render time, so the rows must be loaded into PivotData before this branch
            // is rendered.
            __builder.OpenComponent<global::Syncfusion.Blazor.PivotView.SfPivotView<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports.StockBalanceReportView>>(71);
            // Layout direction follows the injected language helper, which lets right-to-left
            // languages mirror the pivot.
            __builder.AddAttribute(72, "EnableRtl", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(
                                 _LanguageHelper.IsRTL
            ));
            // Fixed height for the pivot area, passed as a string.
            __builder.AddAttribute(73, "Height", "800");
            __builder.AddAttribute(74, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                __builder2.OpenComponent<global::Syncfusion.Blazor.PivotView.PivotViewDataSourceSettings<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports.StockBalanceReportView>>(75);
                // Every row group starts expanded and sorting is enabled, so users see all
                // products without drilling down.
                __builder2.AddAttribute(76, "ExpandAll", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(
                                       true
                ));
                __builder2.AddAttribute(77, "EnableSorting", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(
                                       true
                ));
                // PivotData must be an IEnumerable of the same row type the grids use, since the
                // pivot reads the same field names.
                __builder2.AddAttribute(78, "DataSource", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.IEnumerable<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports.StockBalanceReportView>>(
                                       PivotData
                ));
                __builder2.AddAttribute(79, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    // Each distinct LocationName becomes a column. Its caption is a fixed string;
                    // only the value caption below goes through Lang.
                    __builder3.OpenComponent<global::Syncfusion.Blazor.PivotView.PivotViewColumns>(80);
                    __builder3.AddAttribute(81, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        __builder4.OpenComponent<global::Syncfusion.Blazor.PivotView.PivotViewColumn>(82);
                        __builder4.AddAttribute(83, "Name", "LocationName");
                        __builder4.AddAttribute(84, "Caption", "Location Name");
                        __builder4.CloseComponent();
                    }
                    ));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(85, "\n                        ");
                    // Each distinct ProductName becomes a row. For example, three products held at
                    // two locations give a grid of three rows and two location columns.
                    __builder3.OpenComponent<global::Syncfusion.Blazor.PivotView.PivotViewRows>(86);
                    __builder3.AddAttribute(87, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        __builder4.OpenComponent<global::Syncfusion.Blazor.PivotView.PivotViewRow>(88);
                        __builder4.AddAttribute(89, "Name", "ProductName");
                        __builder4.AddAttribute(90, "Caption", "Product Name");
                        __builder4.CloseComponent();
                    }
                    ));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(91, "\n                        ");
                    // Each cell aggregates the Qty of the rows that share that product and
                    // location.
                    __builder3.OpenComponent<global::Syncfusion.Blazor.PivotView.PivotViewValues>(92);
                    __builder3.AddAttribute(93, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        __builder4.OpenComponent<global::Syncfusion.Blazor.PivotView.PivotViewValue>(94);
                        __builder4.AddAttribute(95, "Name", "Qty");
                        __builder4.AddAttribute(96, "Caption", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(
                                           EldeLin.Blazor.Shared.helper.DictionaryExtension.GetValueOrDefault(Lang,"Qty")
                        ));
                        __builder4.CloseComponent();
                    }
                    ));
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
            }
            ));
            // Stores the pivot instance in the inherited Pivot property. Grid is not reassigned
            // while this branch is shown.
            __builder.AddComponentReferenceCapture(97, (__value) => {
                           Pivot = (Syncfusion.Blazor.PivotView.SfPivotView<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports.StockBalanceReportView>)__value;
            }
            );
            __builder.CloseComponent();
            }
            else
            {
            // The product grid is the fallback layout, used whenever neither of the conditions
            // above holds, including any location selection. It is the only layout with grouping
            // and a footer total.
            __builder.OpenComponent<global::Syncfusion.Blazor.Grids.SfGrid<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports.StockBalanceReportView>>(98);
            __builder.AddAttribute(99, "Width", "auto");
            __builder.AddAttribute(100, "EnableAltRow", true);
            __builder.AddAttribute(101, "AllowSorting", true);
            __builder.AddAttribute(102, "AllowResizing", true);
            __builder.AddAttribute(103, "AllowPaging", true);
            // Grouping is enabled only on this grid, and GridGroupSettings below supplies the
            // starting group columns.
            __builder.AddAttribute(104, "AllowGrouping", true);
            __builder.AddAttribute(105, "ShowColumnChooser", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(
                                          true
            ));
            __builder.AddAttribute(106, "Toolbar", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Object>(
                                          new string[] { "ColumnChooser" }
            ));
            __builder.AddAttribute(107, "AllowExcelExport", (System.Object)(
                                          true
            ));
            __builder.AddAttribute(108, "ClipMode", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Grids.ClipMode>(
                                      Syncfusion.Blazor.Grids.ClipMode.EllipsisWithTooltip
            ));
            __builder.AddAttribute(109, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                // Grouping is an inherited array of field names. The grid groups by those columns
                // when it first renders, and an empty array leaves the rows ungrouped.
                __builder2.OpenComponent<global::Syncfusion.Blazor.Grids.GridGroupSettings>(110);
                __builder2.AddAttribute(111, "Columns", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String[]>(
                                          Grouping
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(112, "\n                    ");
                // Same endpoint and adaptor as the location grid, so both grids share the server's
                // paging contract.
                __builder2.OpenComponent<global::Syncfusion.Blazor.Data.SfDataManager>(113);
                __builder2.AddAttribute(114, "Adaptor", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Adaptors>(
                                          Syncfusion.Blazor.Adaptors.WebApiAdaptor
                ));
                __builder2.AddAttribute(115, "Url", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(
                                          $"api/InventoryReports/StockBalanceReport{Parameter}"
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(116, "\n                    ");
                __builder2.OpenComponent<global::Syncfusion.Blazor.Grids.GridColumns>(117);
                __builder2.AddAttribute(118, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                         // View 2 swaps the first column to Barcode, and any other View value
                         // shows SKU. Only one of the two columns exists in a render, so the
                         // column chooser never offers both.
                         if (ReportParameters.View == 2)
                        {
                    __builder3.OpenComponent<global::Syncfusion.Blazor.Grids.GridColumn>(119);
                    __builder3.AddAttribute(120, "Field", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(
                            "Barcode"
                    ));
                    __builder3.AddAttribute(121, "HeaderText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(
                            EldeLin.Blazor.Shared.helper.DictionaryExtension.GetValueOrDefault(Lang,"Barcode")
                    ));
                    __builder3.CloseComponent();
                        }
                        else
                        {
                    __builder3.OpenComponent<global::Syncfusion.Blazor.Grids.GridColumn>(122);
                    __builder3.AddAttribute(123, "Field", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(
                            "SKU"
                    ));
                    __builder3.AddAttribute(124, "HeaderText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(
                            EldeLin.Blazor.Shared.helper.DictionaryExtension.GetValueOrDefault(Lang,"SKU")
                    ));
                    __builder3.CloseComponent();
                        }
                    // Product, category and unit columns are always present and unformatted, with
                    // headers looked up in Lang.
                    __builder3.OpenComponent<global::Syncfusion.Blazor.Grids.GridColumn>(125);
                    __builder3.AddAttribute(126, "Field", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(
                            "ProductName"
                    ));
                    __builder3.AddAttribute(127, "HeaderText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(
                            EldeLin.Blazor.Shared.helper.DictionaryExtension.GetValueOrDefault(Lang,"Product Name")
                    ));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(128, "\n                        ");
                    __builder3.OpenComponent<global::Syncfusion.Blazor.Grids.GridColumn>(129);
                    __builder3.AddAttribute(130, "Field", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(
                            "CategoryName"
                    ));
                    __builder3.AddAttribute(131, "HeaderText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(
                            EldeLin.Blazor.Shared.helper.DictionaryExtension.GetValueOrDefault(Lang,"Category Name")
                    ));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(132, "\n                        ");
                    __builder3.OpenComponent<global::Syncfusion.Blazor.Grids.GridColumn>(133);
                    __builder3.AddAttribute(134, "Field", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(
                            "UnitName"
                    ));
                    __builder3.AddAttribute(135, "HeaderText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(
                            EldeLin.Blazor.Shared.helper.DictionaryExtension.GetValueOrDefault(Lang,"Unit")
                    ));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(136, "\n                        ");
                    // Same cost column as in the location grid: visible for ReportType 2, and
                    // formatted to the company's decimal places.
                    __builder3.OpenComponent<global::Syncfusion.Blazor.Grids.GridColumn>(137);
                    __builder3.AddAttribute(138, "HeaderText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(
                   EldeLin.Blazor.Shared.helper.DictionaryExtension.GetValueOrDefault(Lang, "Cost")
                    ));
                    __builder3.AddAttribute(139, "Field", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(
                            "AvgCost"
                    ));
                    __builder3.AddAttribute(140, "Visible", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(
                            ReportParameters.ReportType == 2
                    ));
                    __builder3.AddAttribute(141, "Template", (global::Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (__builder4) => {
                            var data = context as StockBalanceReportView;
                    __builder4.AddContent(142, 
                       data?.AvgCost?.ToString($"N{SharedAuthService.ActiveCompany.DecimalPlaces}")
                    );
                    }
                    ));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(143, "\n                        ");
                    // Unlike the location grid, this Qty column has no template, so the grid shows
                    // the raw value with its default formatting instead of "N2".
                    __builder3.OpenComponent<global::Syncfusion.Blazor.Grids.GridColumn>(144);
                    __builder3.AddAttribute(145, "Field", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(
                            "Qty"
                    ));
                    __builder3.AddAttribute(146, "HeaderText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(
                            EldeLin.Blazor.Shared.helper.DictionaryExtension.GetValueOrDefault(Lang,"Qty")
                    ));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(147, "\n                        ");
                    // The location column uses MdGridColumn, which also takes a header tooltip
                    // text, again looked up in Lang.
                    __builder3.OpenComponent<global::EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents.MdGridColumn>(148);
                    __builder3.AddAttribute(149, "Field", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(
                            "LocationName"
                    ));
                    __builder3.AddAttribute(150, "HeaderText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(
                            EldeLin.Blazor.Shared.helper.DictionaryExtension.GetValueOrDefault(Lang,"Location Name")
                    ));
                    __builder3.AddAttribute(151, "HeaderToolTip", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(
                            EldeLin.Blazor.Shared.helper.DictionaryExtension.GetValueOrDefault(Lang,"Last Location by Movement")
                    ));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(152, "\n                        ");
                    // Total keeps the same visibility rule as Cost, and it is also the field
                    // summed in the footer below.
                    __builder3.OpenComponent<global::Syncfusion.Blazor.Grids.GridColumn>(153);
                    __builder3.AddAttribute(154, "HeaderText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(
                   EldeLin.Blazor.Shared.helper.DictionaryExtension.GetValueOrDefault(Lang, "Total")
                    ));
                    __builder3.AddAttribute(155, "Field", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(
                            "Total"
                    ));
                    __builder3.AddAttribute(156, "Visible", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(
                            ReportParameters.ReportType == 2
                    ));
                    __builder3.AddAttribute(157, "Template", (global::Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (__builder4) => {
                            var data = context as StockBalanceReportView;
                    __builder4.AddContent(158, 
                       data?.Total.ToString($"N{SharedAuthService.ActiveCompany.DecimalPlaces}")
                    );
                    }
                    ));
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(159, "\n                    ");
                // A single footer row that shows one aggregate, on the Total column.
                __builder2.OpenComponent<global::Syncfusion.Blazor.Grids.GridAggregates>(160);
                __builder2.AddAttribute(161, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.OpenComponent<global::Syncfusion.Blazor.Grids.GridAggregate>(162);
                    __builder3.AddAttribute(163, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        __builder4.OpenComponent<global::Syncfusion.Blazor.Grids.GridAggregateColumns>(164);
                        __builder4.AddAttribute(165, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            __builder5.OpenComponent<global::Syncfusion.Blazor.Grids.GridAggregateColumn>(166);
                            __builder5.AddAttribute(167, "Field", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(
                                           "Total"
                            ));
                            // Sum adds up Total across the rows the grid holds for the aggregate.
                            __builder5.AddAttribute(168, "Type", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Object>(
                                           Syncfusion.Blazor.Grids.AggregateType.Sum
                            ));
                            // The aggregate is given the same "N" plus decimal-places format as
                            // the Total cells, so the footer matches the column's precision.
                            __builder5.AddAttribute(169, "Format", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(
                                           $"N{SharedAuthService.ActiveCompany.DecimalPlaces}"
                            ));
                            // The footer template writes data.Sum into a span inside a div instead
                            // of using the grid's default aggregate text.
                            __builder5.AddAttribute(170, "FooterTemplate", (global::Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (__builder6) => {
                                // If the context is not an AggregateTemplateContext, a fresh one
                                // is used, so reading Sum never dereferences null.
                                var data = context as Syncfusion.Blazor.Grids.AggregateTemplateContext ?? new Syncfusion.Blazor.Grids.AggregateTemplateContext();
                            __builder6.OpenElement(171, "div");
                            __builder6.OpenElement(172, "span");
                            __builder6.AddContent(173, 
                               data.Sum
                            );
                            __builder6.CloseElement();
                            __builder6.CloseElement();
                            }
                            ));
                            __builder5.CloseComponent();
                        }
                        ));
                        __builder4.CloseComponent();
                    }
                    ));
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(174, "\n                    ");
                // Same pager settings as the location grid: up to 5 page buttons and a default of
                // 20 rows per page.
                __builder2.OpenComponent<global::Syncfusion.Blazor.Grids.GridPageSettings>(175);
                __builder2.AddAttribute(176, "PageCount", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(
                                        5
                ));
                __builder2.AddAttribute(177, "PageSize", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(
                                        20
                ));
                __builder2.AddAttribute(178, "PageSizes", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Object>(
                                        new string[] { "5", "10", "20", "50" }
                ));
                __builder2.CloseComponent();
            }
            ));
            // Both grid branches assign the same Grid property, so the export works with whichever
            // grid layout is currently shown.
            __builder.AddComponentReferenceCapture(179, (__value) => {
                 Grid = (Syncfusion.Blazor.Grids.SfGrid<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports.StockBalanceReportView>)__value;
            }
            );
            __builder.CloseComponent();
            }
        }
        // Closes the report column. The side panel that follows sits in the same row, whether or
        // not Render is true.
        __builder.CloseElement();
        __builder.AddMarkupContent(180, "\n    ");
        // The side panel holds every filter input. Most are two-way bindings on ReportParameters,
        // and the panel ends with the Filter button.
        __builder.OpenComponent<global::EldeLin.Blazor.Shared.Components.ReportComponents.FilterComponents.SidePanel>(181);
        __builder.AddAttribute(182, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
            __builder2.OpenComponent<global::EldeLin.Blazor.Shared.Components.Utilities.InputField>(183);
            __builder2.AddAttribute(184, "Title", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(EldeLin.Blazor.Shared.helper.DictionaryExtension.GetValueOrDefault(
                                Lang, "Report Type")));
            __builder2.AddAttribute(185, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                // Each dropdown here binds a byte value and lists Operator items: the Id property
                // supplies the value and the Type property supplies the text. This one sets
                // ReportTypeSelected, not ReportParameters.ReportType, so the layout above changes
                // only after the inherited code copies the selection across.
                __builder3.OpenComponent<global::Syncfusion.Blazor.DropDowns.SfDropDownList<System.Byte, EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports.Operator>>(186);
                __builder3.AddAttribute(187, "DataSource", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.IEnumerable<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports.Operator>>(
                                      ReportTypes
                ));
                __builder3.AddAttribute(188, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Byte>(
                                      ReportTypeSelected
                ));
                // Creating the callback with this as receiver makes the component re-render after
                // the assignment. That is how any markup that reads the selection updates at once.
                __builder3.AddAttribute(189, "ValueChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Byte>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Byte>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<System.Byte>(this, __value => 
                                      ReportTypeSelected = __value
                , ReportTypeSelected))));
                // The expression names the bound member so that the dropdown can tie into form
                // validation, which is the usual two-way binding contract.
                __builder3.AddAttribute(190, "ValueExpression", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.Byte>>>(() => 
                                      ReportTypeSelected
                ));
                __builder3.AddAttribute(191, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                    // These field names are looked up on Operator by reflection, so Operator must
                    // keep its Id and Type properties.
                    __builder4.OpenComponent<global::Syncfusion.Blazor.DropDowns.DropDownListFieldSettings>(192);
                    __builder4.AddAttribute(193, "Value", "Id");
                    __builder4.AddAttribute(194, "Text", "Type");
                    __builder4.CloseComponent();
                }
                ));
                __builder3.CloseComponent();
            }
            ));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(195, "\n        ");
            __builder2.OpenComponent<global::EldeLin.Blazor.Shared.Components.Utilities.InputField>(196);
            __builder2.AddAttribute(197, "Title", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(EldeLin.Blazor.Shared.helper.DictionaryExtension.GetValueOrDefault(
                                Lang, "Group By")));
            __builder2.AddAttribute(198, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                // Group By writes GroupBySelected. The report layout reads
                // ReportParameters.GroupBy, but the Category field below reads GroupBySelected
                // directly, so that field appears as soon as the dropdown changes.
                __builder3.OpenComponent<global::Syncfusion.Blazor.DropDowns.SfDropDownList<System.Byte, EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports.Operator>>(199);
                __builder3.AddAttribute(200, "DataSource", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.IEnumerable<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports.Operator>>(
                                      GroupByList
                ));
                __builder3.AddAttribute(201, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Byte>(
                                      GroupBySelected
                ));
                __builder3.AddAttribute(202, "ValueChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Byte>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Byte>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<System.Byte>(this, __value => 
                                      GroupBySelected = __value
                , GroupBySelected))));
                __builder3.AddAttribute(203, "ValueExpression", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.Byte>>>(() => 
                                      GroupBySelected
                ));
                __builder3.AddAttribute(204, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                    __builder4.OpenComponent<global::Syncfusion.Blazor.DropDowns.DropDownListFieldSettings>(205);
                    __builder4.AddAttribute(206, "Value", "Id");
                    __builder4.AddAttribute(207, "Text", "Type");
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(208, "\n                ");
                    __builder4.OpenComponent<global::Syncfusion.Blazor.DropDowns.DropDownListEvents<System.Byte, EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports.Operator>>(209);
                    __builder4.CloseComponent();
                }
                ));
                __builder3.CloseComponent();
            }
            ));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(210, "\n        ");
            __builder2.OpenComponent<global::EldeLin.Blazor.Shared.Components.Utilities.InputField>(211);
            __builder2.AddAttribute(212, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                // Two-way binding of the zero-stock flag on ReportParameters. It takes effect on
                // the report only when Filter runs.
                __builder3.OpenComponent<global::Syncfusion.Blazor.Buttons.SfCheckBox<System.Boolean>>(213);
                __builder3.AddAttribute(214, "Label", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(
                            EldeLin.Blazor.Shared.helper.DictionaryExtension.GetValueOrDefault(Lang,"Show Zero Stock Products")
                ));
                __builder3.AddAttribute(215, "Checked", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(
                            ReportParameters.ShowZeroStock
                ));
                __builder3.AddAttribute(216, "CheckedChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Boolean>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Boolean>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<System.Boolean>(this, __value => 
                            ReportParameters.ShowZeroStock = __value
                , ReportParameters.ShowZeroStock))));
                __builder3.AddAttribute(217, "CheckedExpression", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.Boolean>>>(() => 
                            ReportParameters.ShowZeroStock
                ));
                __builder3.CloseComponent();
            }
            ));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(218, "\n        ");
            __builder2.OpenComponent<global::EldeLin.Blazor.Shared.Components.Utilities.InputField>(219);
            __builder2.AddAttribute(220, "Title", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(EldeLin.Blazor.Shared.helper.DictionaryExtension.GetValueOrDefault(
                                Lang, "Period")));
            __builder2.AddAttribute(221, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                // The period is a single date bound to DateTo, shown in the inherited DateFormat.
                // No start date is collected here.
                __builder3.OpenComponent<global::Syncfusion.Blazor.Calendars.SfDatePicker<System.DateTime>>(222);
                __builder3.AddAttribute(223, "Format", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(
                                 DateFormat
                ));
                __builder3.AddAttribute(224, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.DateTime>(
                                 ReportParameters.DateTo
                ));
                __builder3.AddAttribute(225, "ValueChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.DateTime>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.DateTime>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<System.DateTime>(this, __value => 
                                 ReportParameters.DateTo = __value
                , ReportParameters.DateTo))));
                __builder3.AddAttribute(226, "ValueExpression", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.DateTime>>>(() => 
                                 ReportParameters.DateTo
                ));
                __builder3.CloseComponent();
            }
            ));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(227, "\n        ");
            __builder2.OpenComponent<global::EldeLin.Blazor.Shared.Components.Utilities.InputField>(228);
            __builder2.AddAttribute(229, "Title", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(EldeLin.Blazor.Shared.helper.DictionaryExtension.GetValueOrDefault(
                                Lang, "Product")));
            __builder2.AddAttribute(230, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                // Unlike the tag and supplier filters, this one passes the list without a change
                // callback, so ReportParameters.ProductsId is never reassigned from here.
                __builder3.OpenComponent<global::EldeLin.Blazor.Shared.Components.ReportComponents.FilterComponents.ProductMultiSelection>(231);
                __builder3.AddAttribute(232, "Products", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<System.Int32>>(
                                   ReportParameters.ProductsId
                ));
                __builder3.CloseComponent();
            }
            ));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(233, "\n        ");
            __builder2.OpenComponent<global::EldeLin.Blazor.Shared.Components.Utilities.InputField>(234);
            __builder2.AddAttribute(235, "Title", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(EldeLin.Blazor.Shared.helper.DictionaryExtension.GetValueOrDefault(
                                Lang, "Tag")));
            __builder2.AddAttribute(236, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                // When the child raises TagsChanged, ReportParameters.TagsId is replaced with the
                // new list.
                __builder3.OpenComponent<global::EldeLin.Blazor.Shared.Components.ReportComponents.FilterComponents.TagMultiSelection>(237);
                __builder3.AddAttribute(238, "Tags", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<System.Int32>>(
                         ReportParameters.TagsId
                ));
                __builder3.AddAttribute(239, "TagsChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Collections.Generic.List<System.Int32>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Collections.Generic.List<System.Int32>>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<System.Collections.Generic.List<System.Int32>>(this, __value => 
                         ReportParameters.TagsId = __value
                , ReportParameters.TagsId))));
                __builder3.CloseComponent();
            }
            ));
            __builder2.CloseComponent();
            // The Category field exists only while GroupBySelected is 3 or 4. Switching to another
            // grouping removes it, but any category already stored in ReportParameters stays set.
            if (GroupBySelected == 4 || GroupBySelected == 3)
            {
            __builder2.OpenComponent<global::EldeLin.Blazor.Shared.Components.Utilities.InputField>(240);
            __builder2.AddAttribute(241, "Title", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(EldeLin.Blazor.Shared.helper.DictionaryExtension.GetValueOrDefault(
                                Lang, "Category")));
            __builder2.AddAttribute(242, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                __builder3.OpenComponent<global::Syncfusion.Blazor.Buttons.SfCheckBox<System.Boolean>>(243);
                __builder3.AddAttribute(244, "Label", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(
                            EldeLin.Blazor.Shared.helper.DictionaryExtension.GetValueOrDefault(Lang,"Several Categories")
                ));
                // The checkbox both runs the inherited SeveralCategories handler on change and
                // two-way binds ReportParameters.SeveralCategories. That flag then chooses which
                // category picker is rendered below.
                __builder3.AddAttribute(245, "ValueChange", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Boolean>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Buttons.ChangeEventArgs<System.Boolean>>(this, 
                            SeveralCategories
                )));
                __builder3.AddAttribute(246, "Checked", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(
                            ReportParameters.SeveralCategories
                ));
                __builder3.AddAttribute(247, "CheckedChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Boolean>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Boolean>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<System.Boolean>(this, __value => 
                            ReportParameters.SeveralCategories = __value
                , ReportParameters.SeveralCategories))));
                __builder3.AddAttribute(248, "CheckedExpression", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.Boolean>>>(() => 
                            ReportParameters.SeveralCategories
                ));
                __builder3.CloseComponent();
                // When checked, a multi-select writes the category id list and the matching
                // display names. Otherwise a single picker is used.
                if (ReportParameters.SeveralCategories)
                {
                __builder3.OpenComponent<global::EldeLin.Blazor.Shared.Components.ReportComponents.FilterComponents.CategoryMultiSelection>(249);
                __builder3.AddAttribute(250, "Categories", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<System.Int32>>(
                                    ReportParameters.CategoriesId
                ));
                __builder3.AddAttribute(251, "CategoriesChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Collections.Generic.List<System.Int32>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Collections.Generic.List<System.Int32>>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<System.Collections.Generic.List<System.Int32>>(this, __value => 
                                    ReportParameters.CategoriesId = __value
                , ReportParameters.CategoriesId))));
                __builder3.AddAttribute(252, "CategoriesDisplay", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<System.String>>(
                                    ReportParameters.CategoriesIdDisplay
                ));
                __builder3.AddAttribute(253, "CategoriesDisplayChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Collections.Generic.List<System.String>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Collections.Generic.List<System.String>>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<System.Collections.Generic.List<System.String>>(this, __value => 
                                    ReportParameters.CategoriesIdDisplay = __value
                , ReportParameters.CategoriesIdDisplay))));
                __builder3.CloseComponent();
                }
                else
                {
                // The single picker binds the category id, its parent id and its display name as
                // three separate two-way values, all stored on ReportParameters.
                __builder3.OpenComponent<global::EldeLin.Blazor.Shared.Components.ProductComponents.CategorySelection>(254);
                // Required is false, so the report can run with no category chosen.
                __builder3.AddAttribute(255, "Required", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(
                                    false
                ));
                __builder3.AddAttribute(256, "CategoryId", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(
                                    ReportParameters.CategoryId
                ));
                __builder3.AddAttribute(257, "CategoryIdChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Int32>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Int32>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<System.Int32>(this, __value => 
                                    ReportParameters.CategoryId = __value
                , ReportParameters.CategoryId))));
                __builder3.AddAttribute(258, "CategoryParentId", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(
                                    ReportParameters.ParentCategoryId
                ));
                __builder3.AddAttribute(259, "CategoryParentIdChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Int32>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Int32>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<System.Int32>(this, __value => 
                                    ReportParameters.ParentCategoryId = __value
                , ReportParameters.ParentCategoryId))));
                __builder3.AddAttribute(260, "CategoryName", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(
                                    ReportParameters.CategoryDisplay
                ));
                __builder3.AddAttribute(261, "CategoryNameChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.String>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.String>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<System.String>(this, __value => 
                                    ReportParameters.CategoryDisplay = __value
                , ReportParameters.CategoryDisplay))));
                __builder3.CloseComponent();
                }
            }));
            __builder2.CloseComponent();
            }
            __builder2.OpenComponent<global::EldeLin.Blazor.Shared.Components.Utilities.InputField>(262);
            __builder2.AddAttribute(263, "Title", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(EldeLin.Blazor.Shared.helper.DictionaryExtension.GetValueOrDefault(
                                Lang, "Supplier")));
            __builder2.AddAttribute(264, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                // Supplier selection keeps the ids and their display names in parallel lists on
                // ReportParameters, each updated through its own change callback.
                __builder3.OpenComponent<global::EldeLin.Blazor.Shared.Components.ReportComponents.FilterComponents.SupplierMultiSelection>(265);
                __builder3.AddAttribute(266, "Suppliers", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<System.Int32>>(
                                     ReportParameters.SuppliersId
                ));
                __builder3.AddAttribute(267, "SuppliersChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Collections.Generic.List<System.Int32>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Collections.Generic.List<System.Int32>>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<System.Collections.Generic.List<System.Int32>>(this, __value => 
                                     ReportParameters.SuppliersId = __value
                , ReportParameters.SuppliersId))));
                __builder3.AddAttribute(268, "SuppliersDisplay", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<System.String>>(
                                     ReportParameters.SuppliersIdDisplay
                ));
                __builder3.AddAttribute(269, "SuppliersDisplayChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Collections.Generic.List<System.String>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Collections.Generic.List<System.String>>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<System.Collections.Generic.List<System.String>>(this, __value => 
                                     ReportParameters.SuppliersIdDisplay = __value
                , ReportParameters.SuppliersIdDisplay))));
                __builder3.CloseComponent();
            }
            ));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(270, "\n        ");
            __builder2.OpenComponent<global::EldeLin.Blazor.Shared.Components.Utilities.InputField>(271);
            __builder2.AddAttribute(272, "Title", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(EldeLin.Blazor.Shared.helper.DictionaryExtension.GetValueOrDefault(
                                Lang, "Location")));
            __builder2.AddAttribute(273, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                // The location ids bind to the inherited LocationsIdSelected list of shorts, while
                // the display names go to ReportParameters.LocationsIdDisplay. The layout checks
                // read ReportParameters.LocationsId, which these callbacks never set.
                __builder3.OpenComponent<global::EldeLin.Blazor.Shared.Components.ReportComponents.FilterComponents.LocationMultiSelection>(274);
                __builder3.AddAttribute(275, "Locations", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<System.Int16>>(
                                      LocationsIdSelected
                ));
                __builder3.AddAttribute(276, "LocationsChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Collections.Generic.List<System.Int16>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Collections.Generic.List<System.Int16>>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<System.Collections.Generic.List<System.Int16>>(this, __value => 
                                      LocationsIdSelected = __value
                , LocationsIdSelected))));
                __builder3.AddAttribute(277, "LocationsDisplay", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<System.String>>(
                                      ReportParameters.LocationsIdDisplay
                ));
                __builder3.AddAttribute(278, "LocationsDisplayChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Collections.Generic.List<System.String>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Collections.Generic.List<System.String>>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<System.Collections.Generic.List<System.String>>(this, __value => 
                                      ReportParameters.LocationsIdDisplay = __value
                , ReportParameters.LocationsIdDisplay))));
                __builder3.CloseComponent();
            }
            ));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(279, "\n        ");
            __builder2.OpenComponent<global::EldeLin.Blazor.Shared.Components.Utilities.InputField>(280);
            __builder2.AddAttribute(281, "Title", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(EldeLin.Blazor.Shared.helper.DictionaryExtension.GetValueOrDefault(
                                Lang, "Qty")));
            __builder2.AddAttribute(282, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                __builder3.OpenComponent<global::EldeLin.Blazor.Shared.Components.ReportComponents.FilterComponents.OperatorField>(283);
                // Qty is a nullable int, so an empty box binds null. It is paired with a byte
                // Operator value that the report uses to compare against stock quantities.
                __builder3.AddAttribute(284, "Qty", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Int32>>(
                    ReportParameters.Qty
                ));
                __builder3.AddAttribute(285, "QtyChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Nullable<System.Int32>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<System.Int32>>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<System.Nullable<System.Int32>>(this, __value => 
                    ReportParameters.Qty = __value
                , ReportParameters.Qty))));
                __builder3.AddAttribute(286, "Operator", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Byte>(
                    ReportParameters.Operator
                ));
                __builder3.AddAttribute(287, "OperatorChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Byte>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Byte>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<System.Byte>(this, __value => 
                    ReportParameters.Operator = __value
                , ReportParameters.Operator))));
                __builder3.CloseComponent();
            }
            ));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(288, "\n        ");
            __builder2.OpenComponent<global::EldeLin.Blazor.Shared.Components.Utilities.InputField>(289);
            __builder2.AddAttribute(290, "Title", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(EldeLin.Blazor.Shared.helper.DictionaryExtension.GetValueOrDefault(
                                Lang, "Unit")));
            __builder2.AddAttribute(291, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                // Unit, View and Cost Calculation use the same Operator list pattern. Each writes
                // its byte Id straight into ReportParameters.
                __builder3.OpenComponent<global::Syncfusion.Blazor.DropDowns.SfDropDownList<System.Byte, EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports.Operator>>(292);
                __builder3.AddAttribute(293, "DataSource", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.IEnumerable<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports.Operator>>(
                                  Units
                ));
                __builder3.AddAttribute(294, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Byte>(
                                  ReportParameters.Unit
                ));
                __builder3.AddAttribute(295, "ValueChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Byte>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Byte>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<System.Byte>(this, __value => 
                                  ReportParameters.Unit = __value
                , ReportParameters.Unit))));
                __builder3.AddAttribute(296, "ValueExpression", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.Byte>>>(() => 
                                  ReportParameters.Unit
                ));
                __builder3.AddAttribute(297, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                    __builder4.OpenComponent<global::Syncfusion.Blazor.DropDowns.DropDownListFieldSettings>(298);
                    __builder4.AddAttribute(299, "Value", "Id");
                    __builder4.AddAttribute(300, "Text", "Type");
                    __builder4.CloseComponent();
                }
                ));
                __builder3.CloseComponent();
            }
            ));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(301, "\n        ");
            __builder2.OpenComponent<global::EldeLin.Blazor.Shared.Components.Utilities.InputField>(302);
            __builder2.AddAttribute(303, "Title", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(EldeLin.Blazor.Shared.helper.DictionaryExtension.GetValueOrDefault(
                                Lang, "View")));
            __builder2.AddAttribute(304, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                // The View value chosen here picks between the Barcode and SKU columns in the
                // product grid, once the grid renders again.
                __builder3.OpenComponent<global::Syncfusion.Blazor.DropDowns.SfDropDownList<System.Byte, EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports.Operator>>(305);
                __builder3.AddAttribute(306, "DataSource", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.IEnumerable<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports.Operator>>(
                                  Views
                ));
                __builder3.AddAttribute(307, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Byte>(
                                  ReportParameters.View
                ));
                __builder3.AddAttribute(308, "ValueChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Byte>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Byte>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<System.Byte>(this, __value => 
                                  ReportParameters.View = __value
                , ReportParameters.View))));
                __builder3.AddAttribute(309, "ValueExpression", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.Byte>>>(() => 
                                  ReportParameters.View
                ));
                __builder3.AddAttribute(310, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                    __builder4.OpenComponent<global::Syncfusion.Blazor.DropDowns.DropDownListFieldSettings>(311);
                    __builder4.AddAttribute(312, "Value", "Id");
                    __builder4.AddAttribute(313, "Text", "Type");
                    __builder4.CloseComponent();
                }
                ));
                __builder3.CloseComponent();
            }
            ));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(314, "\n        ");
            __builder2.OpenComponent<global::EldeLin.Blazor.Shared.Components.Utilities.InputField>(315);
            __builder2.AddAttribute(316, "Title", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(EldeLin.Blazor.Shared.helper.DictionaryExtension.GetValueOrDefault(
                                Lang, "Cost Calculation")));
            __builder2.AddAttribute(317, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                // The cost calculation choice is stored on ReportParameters for the report
                // request. Nothing in this markup reads it.
                __builder3.OpenComponent<global::Syncfusion.Blazor.DropDowns.SfDropDownList<System.Byte, EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports.Operator>>(318);
                __builder3.AddAttribute(319, "DataSource", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.IEnumerable<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports.Operator>>(
                                  CostCalculations
                ));
                __builder3.AddAttribute(320, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Byte>(
                                  ReportParameters.CostCalculation
                ));
                __builder3.AddAttribute(321, "ValueChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Byte>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Byte>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<System.Byte>(this, __value => 
                                  ReportParameters.CostCalculation = __value
                , ReportParameters.CostCalculation))));
                __builder3.AddAttribute(322, "ValueExpression", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.Byte>>>(() => 
                                  ReportParameters.CostCalculation
                ));
                __builder3.AddAttribute(323, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                    __builder4.OpenComponent<global::Syncfusion.Blazor.DropDowns.DropDownListFieldSettings>(324);
                    __builder4.AddAttribute(325, "Value", "Id");
                    __builder4.AddAttribute(326, "Text", "Type");
                    __builder4.CloseComponent();
                }
                ));
                __builder3.CloseComponent();
            }
            ));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(327, "\n        ");
            // Full-width primary button at the foot of the side panel.
            __builder2.OpenComponent<global::Syncfusion.Blazor.Buttons.SfButton>(328);
            __builder2.AddAttribute(329, "IsPrimary", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(
                             true
            ));
            __builder2.AddAttribute(330, "class", "w-100 mt-3");
            // Filter is inherited and receives the click. Any settings held only in the Selected
            // properties must be applied to ReportParameters there before the report layout
            // reflects them.
            __builder2.AddAttribute(331, "OnClick", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, 
                             Filter
            )));
            __builder2.AddAttribute(332, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                // The button text is the Lang entry for "Filter".
                __builder3.AddContent(333, EldeLin.Blazor.Shared.helper.DictionaryExtension.GetValueOrDefault(
            Lang, "Filter"));
            }
            ));
            __builder2.CloseComponent();
        }
        ));
        // Closes the side panel and then the outer row div. These closes must stay in step with
        // the opens at the top of the row.
        __builder.CloseComponent();
        __builder.CloseElement();
    }
    #pragma warning restore 1998

    /// <summary>
    /// Injected language helper; its IsRTL value sets the pivot's direction.
    /// </summary>
    [Inject]
    LanguageHelper? _LanguageHelper { get; set; }
    [Inject] NavigationManager? NavigationManager { get; set; }
}
