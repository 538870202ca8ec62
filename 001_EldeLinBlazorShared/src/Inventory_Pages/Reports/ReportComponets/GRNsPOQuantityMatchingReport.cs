/*
 * Renders a goods-received versus purchase-order quantity report: a titled header with print and
 * Excel export actions, a paged data grid, and a side panel of filter inputs. A single
 * ReportParameters object ties these together. The filter inputs write into it through two-way
 * bindings, and the grid's data adaptor, the print action and the export action all receive it
 * along with the same report endpoint. Nothing inside the permission wrapper is drawn until
 * PDictionary is non-null, and the grid is only built while Render is true. The grid instance is
 * captured into the grid field so the export action can reach it later.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Components.ReportComponents.FilterComponents;
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Grids;
using System;
using System.Collections.Generic;
using System.IO;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Reports.ReportComponets
{
    /// <summary>
    /// Holds only the markup. The state it reads (ScreenCode, PDictionary, Render,
    /// ReportParameters, DateFormat, grid) and the handlers it wires (Filter,
    /// RecordDoubleClickHandler) are members inherited from GRNsPOQuantityMatchingReportBase.
    /// </summary>
    public class GRNsPOQuantityMatchingReport : GRNsPOQuantityMatchingReportBase
    {
        /// <summary>
        /// Builds the tree as nested child-content delegates. Each Open call must be matched by the
        /// Close for the same level before the next sibling is added, or the tree is malformed.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            // The integer on each call is a fixed sequence number that Blazor's diff uses to match
            // frames between renders. Numbers must stay unique and in the same positions,
            // including inside the conditional blocks, or diffing mismatches frames.
            __builder.OpenComponent<EldeLin.Blazor.Shared.Components.Utilities.Perm>(0);
            __builder.AddAttribute(1, "ScreenCode", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(ScreenCode));
            // The whole report is the Perm component's child content, a template that receives a
            // string dictionary. Everything below is therefore rendered by Perm for the screen
            // identified by ScreenCode.
            __builder.AddAttribute(2, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment<System.Collections.Generic.Dictionary<string, string>>)((Dictionary<string, string> Perm) => (__builder2) =>
            {
                // Every label below is looked up in PDictionary. While it is still null, the
                // template renders nothing at all: no header, grid or filters.
                if ((PDictionary) != null)
                {
                    __builder2.OpenComponent<EldeLin.Blazor.Shared.Components.Utilities.ReportHeader>(3);
                    // Labels are fetched from PDictionary using the English text as the key, and
                    // the same pattern repeats for every column header, input title and button
                    // caption below.
                    __builder2.AddAttribute(4, "Title", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(DictionaryExtension.GetValueOrDefault((PDictionary), "GRN PO Matching Report")));
                    __builder2.AddAttribute(5, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
                    {
                        // Printing is given the same endpoint and parameter object as the grid, so
                        // a printout reflects whatever filter values are currently in
                        // ReportParameters.
                        __builder3.OpenComponent<EldeLin.Blazor.Shared.Components.PrintReport>(6);
                        __builder3.AddAttribute(7, "URL", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("api/InventoryReports/GRNsPOQuantityMatching"));
                        __builder3.AddAttribute(8, "ObjectPatameter", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Object>(ReportParameters));
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(9, "\n            ");
                        // The export component is typed to the same row view model as the grid. It
                        // shares the endpoint and parameters, and "GRNsPOQuantityMatching" is the
                        // file name it is given.
                        __builder3.OpenComponent<EldeLin.Blazor.Shared.Components.Utilities.ExcelExport<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports.GRNsPOQuantityMatchingView>>(10);
                        __builder3.AddAttribute(11, "URL", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("api/InventoryReports/GRNsPOQuantityMatching"));
                        __builder3.AddAttribute(12, "ObjectPatameter", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Object>(ReportParameters));
                        __builder3.AddAttribute(13, "FileName", "GRNsPOQuantityMatching");
                        // Passed as a lambda rather than the value, because the grid is rendered
                        // later in this tree and captured into the field afterwards. On the first
                        // render the field has no grid yet, so the lambda lets the export read
                        // whatever instance the field holds when it is invoked.
                        __builder3.AddAttribute(14, "GetGrid", () => grid);
                        __builder3.CloseComponent();
                    }
                    ));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(15, "\n        ");
                    // The row holds two cells: a col-10 div for the grid, and the side panel,
                    // which is added after that div is closed.
                    __builder2.OpenElement(16, "div");
                    __builder2.AddAttribute(17, "class", "row");
                    __builder2.AddAttribute(18, "b-7xcwk0ixo6");
                    __builder2.OpenElement(19, "div");
                    __builder2.AddAttribute(20, "class", "col-10");
                    __builder2.AddAttribute(21, "b-7xcwk0ixo6");
                    // When Render is false, the grid and its reference capture are skipped. The
                    // col-10 div still renders empty, and the grid field keeps its previous value
                    // because the capture does not run.
                    if (Render)
                    {
                        // Sorting, resizing, paging and a column chooser are turned on at grid
                        // level. Individual columns can opt out, as Ordered Qty does.
                        __builder2.OpenComponent<Syncfusion.Blazor.Grids.SfGrid<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports.GRNsPOQuantityMatchingView>>(22);
                        __builder2.AddAttribute(23, "Width", "auto");
                        __builder2.AddAttribute(24, "EnableAltRow", true);
                        __builder2.AddAttribute(25, "AllowSorting", true);
                        __builder2.AddAttribute(26, "AllowResizing", true);
                        __builder2.AddAttribute(27, "AllowPaging", true);
                        __builder2.AddAttribute(28, "ShowColumnChooser", true);
                        // Adds the built-in column chooser button to the toolbar, and
                        // ShowColumnChooser above enables it.
                        __builder2.AddAttribute(29, "Toolbar", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Object>((new string[] {
    "ColumnChooser"}
)));
                        __builder2.AddAttribute(30, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
                        {
                            __builder3.OpenComponent<Syncfusion.Blazor.Grids.GridEvents<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports.GRNsPOQuantityMatchingView>>(31);
                            // Creating the callback with this component as receiver dispatches
                            // double-click events through the component, where
                            // RecordDoubleClickHandler gets the clicked row's arguments.
                            __builder3.AddAttribute(32, "OnRecordDoubleClick", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<RecordDoubleClickEventArgs<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports.GRNsPOQuantityMatchingView>>>(EventCallback.Factory.Create<RecordDoubleClickEventArgs<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports.GRNsPOQuantityMatchingView>>(this, RecordDoubleClickHandler)));
                            __builder3.CloseComponent();
                            __builder3.AddMarkupContent(33, "\n                         ");
                            // With CustomAdaptor, the grid does not hold a local data list. Its
                            // data operations go through the adaptor component nested inside.
                            __builder3.OpenComponent<Syncfusion.Blazor.Data.SfDataManager>(34);
                            __builder3.AddAttribute(35, "Adaptor", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Adaptors>(Adaptors.CustomAdaptor));
                            __builder3.AddAttribute(36, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                            {
                                // CustomAdapterV2 is given the shared ReportParameters and the
                                // report endpoint. If the URL is changed here, the print and
                                // export URLs above need the same change to keep all three on one
                                // data source.
                                __builder4.OpenComponent<EldeLin.Blazor.Shared.helper.CustomAdapterV2<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports.GRNsPOQuantityMatchingView>>(37);
                                __builder4.AddAttribute(38, "ObjectPatameter", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Object>(ReportParameters));
                                __builder4.AddAttribute(39, "URl", "api/InventoryReports/GRNsPOQuantityMatching");
                                __builder4.CloseComponent();
                            }
                            ));
                            __builder3.CloseComponent();
                            __builder3.AddMarkupContent(40, "\n                         ");
                            // Starts at 20 rows per page, which is one of the offered sizes 5, 10,
                            // 20 and 50. PageCount of 5 limits how many page-number buttons are
                            // shown at once.
                            __builder3.OpenComponent<Syncfusion.Blazor.Grids.GridPageSettings>(41);
                            __builder3.AddAttribute(42, "PageCount", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(5));
                            __builder3.AddAttribute(43, "PageSize", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(20));
                            __builder3.AddAttribute(44, "PageSizes", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Object>((new string[] {
    "5", "10", "20", "50"}
)));
                            __builder3.CloseComponent();
                            __builder3.AddMarkupContent(45, "\n                         ");
                            // Each Field string must match a property name on
                            // GRNsPOQuantityMatchingView exactly as spelled, including "diffQty"
                            // and "DocREf". A column whose Field matches no property gets no
                            // values.
                            __builder3.OpenComponent<Syncfusion.Blazor.Grids.GridColumns>(46);
                            __builder3.AddAttribute(47, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                            {
                                __builder4.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(48);
                                __builder4.AddAttribute(49, "Field", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("SupplierName"));
                                __builder4.AddAttribute(50, "HeaderText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(DictionaryExtension.GetValueOrDefault((PDictionary), "Supplier")));
                                __builder4.AddAttribute(51, "Width", "150px");
                                __builder4.CloseComponent();
                                __builder4.AddMarkupContent(52, "\n                             ");
                                __builder4.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(53);
                                __builder4.AddAttribute(54, "Field", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("ProductName"));
                                __builder4.AddAttribute(55, "HeaderText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(DictionaryExtension.GetValueOrDefault((PDictionary), "Product")));
                                __builder4.AddAttribute(56, "Width", "200px");
                                __builder4.CloseComponent();
                                __builder4.AddMarkupContent(57, "\n                             ");
                                __builder4.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(58);
                                __builder4.AddAttribute(59, "Field", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("PackingName"));
                                __builder4.AddAttribute(60, "HeaderText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(DictionaryExtension.GetValueOrDefault((PDictionary), "Unit")));
                                __builder4.AddAttribute(61, "Format", "d");
                                __builder4.CloseComponent();
                                __builder4.AddMarkupContent(62, "\n                             ");
                                __builder4.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(63);
                                __builder4.AddAttribute(64, "Field", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("OrderedQty"));
                                // Sorting is switched off only for Ordered Qty. Every other column
                                // inherits AllowSorting from the grid.
                                __builder4.AddAttribute(65, "AllowSorting", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                                __builder4.AddAttribute(66, "HeaderText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(DictionaryExtension.GetValueOrDefault((PDictionary), "Ordered Qty")));
                                __builder4.CloseComponent();
                                __builder4.AddMarkupContent(67, "\n                             ");
                                __builder4.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(68);
                                __builder4.AddAttribute(69, "Field", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("Qty"));
                                __builder4.AddAttribute(70, "HeaderText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(DictionaryExtension.GetValueOrDefault((PDictionary), "Received Qty")));
                                __builder4.CloseComponent();
                                __builder4.AddMarkupContent(71, "\n                             ");
                                __builder4.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(72);
                                // Received quantity (Qty) is shown next to Ordered Qty, and this
                                // column displays the row's diffQty value under the Different Qty
                                // label.
                                __builder4.AddAttribute(73, "Field", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("diffQty"));
                                __builder4.AddAttribute(74, "HeaderText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(DictionaryExtension.GetValueOrDefault((PDictionary), "Different Qty")));
                                __builder4.CloseComponent();
                                __builder4.AddMarkupContent(75, "\n                             ");
                                __builder4.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(76);
                                // The two reference columns show the goods-received document
                                // (GrnRef) and the purchase-order document (DocREf) for each row.
                                __builder4.AddAttribute(77, "Field", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("GrnRef"));
                                __builder4.AddAttribute(78, "HeaderText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(DictionaryExtension.GetValueOrDefault((PDictionary), "ref. GRN")));
                                __builder4.CloseComponent();
                                __builder4.AddMarkupContent(79, "\n                             ");
                                __builder4.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(80);
                                __builder4.AddAttribute(81, "Field", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("DocREf"));
                                __builder4.AddAttribute(82, "HeaderText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(DictionaryExtension.GetValueOrDefault((PDictionary), "ref. PO")));
                                __builder4.CloseComponent();
                                __builder4.AddMarkupContent(83, "\n                             ");
                                __builder4.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(84);
                                __builder4.AddAttribute(85, "Field", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("Date"));
                                __builder4.AddAttribute(86, "HeaderText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(DictionaryExtension.GetValueOrDefault((PDictionary), "Date")));
                                // "d" is the short-date format pattern, so the Date column shows
                                // only the date part.
                                __builder4.AddAttribute(87, "Format", "d");
                                __builder4.CloseComponent();
                            }
                            ));
                            __builder3.CloseComponent();
                        }
                        ));
                        // Stores the rendered SfGrid instance into the grid field after each
                        // render, which is what the export's GetGrid lambda reads.
                        __builder2.AddComponentReferenceCapture(88, (__value) => {
 grid = (Syncfusion.Blazor.Grids.SfGrid<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports.GRNsPOQuantityMatchingView>)__value; }
);
                        __builder2.CloseComponent();
                    }
                    // Closes the col-10 cell, so the side panel that follows sits beside the grid
                    // within the same row.
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(89, "\n            ");
                    // The side panel holds the filter inputs, each wrapped in an InputField with a
                    // translated title, followed by the Filter button.
                    __builder2.OpenComponent<EldeLin.Blazor.Shared.Components.ReportComponents.FilterComponents.SidePanel>(90);
                    __builder2.AddAttribute(91, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
                    {
                        __builder3.OpenComponent<EldeLin.Blazor.Shared.Components.Utilities.InputField>(92);
                        __builder3.AddAttribute(93, "Title", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(DictionaryExtension.GetValueOrDefault((PDictionary), "Search by")));
                        __builder3.AddAttribute(94, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                        {
                            __builder4.OpenComponent<Syncfusion.Blazor.Inputs.SfTextBox>(95);
                            __builder4.AddAttribute(96, "Placeholder", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(DictionaryExtension.GetValueOrDefault((PDictionary), "barcode, SKU, Supplier Code")));
                            // Value, ValueChanged and ValueExpression form a two-way binding.
                            // Typing updates ReportParameters.SKU directly, and the grid is not
                            // refreshed until Filter is clicked.
                            __builder4.AddAttribute(97, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(ReportParameters.SKU));
                            __builder4.AddAttribute(98, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<string>>(EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => ReportParameters.SKU = __value, ReportParameters.SKU))));
                            // The expression identifies ReportParameters.SKU as the bound field
                            // for the text box.
                            __builder4.AddAttribute(99, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.String>>>(() => ReportParameters.SKU));
                            __builder4.CloseComponent();
                        }
                        ));
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(100, "\n                ");
                        __builder3.OpenComponent<EldeLin.Blazor.Shared.Components.Utilities.InputField>(101);
                        __builder3.AddAttribute(102, "Title", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(DictionaryExtension.GetValueOrDefault((PDictionary), "Tag")));
                        __builder3.AddAttribute(103, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                        {
                            __builder4.OpenComponent<EldeLin.Blazor.Shared.Components.ReportComponents.FilterComponents.TagMultiSelection>(104);
                            __builder4.AddAttribute(105, "Tags", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<List<System.Int32>>(ReportParameters.TagsId));
                            // The callback assigns whatever list the selector raises to TagsId,
                            // replacing the reference rather than editing the existing list.
                            __builder4.AddAttribute(106, "TagsChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<List<System.Int32>>>(EventCallback.Factory.Create<List<System.Int32>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => ReportParameters.TagsId = __value, ReportParameters.TagsId))));
                            __builder4.CloseComponent();
                        }
                        ));
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(107, "\n                ");
                        __builder3.OpenComponent<EldeLin.Blazor.Shared.Components.Utilities.InputField>(108);
                        __builder3.AddAttribute(109, "Title", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(DictionaryExtension.GetValueOrDefault((PDictionary), "Location")));
                        __builder3.AddAttribute(110, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                        {
                            __builder4.OpenComponent<EldeLin.Blazor.Shared.Components.Utilities.LocationSelector>(111);
                            __builder4.AddAttribute(112, "LocationId", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Int16>>(ReportParameters.LocationId));
                            // LocationId is a nullable short, so null is a valid value for this
                            // filter alongside any selected location id.
                            __builder4.AddAttribute(113, "LocationIdChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<System.Nullable<System.Int16>>>(EventCallback.Factory.Create<System.Nullable<System.Int16>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => ReportParameters.LocationId = __value, ReportParameters.LocationId))));
                            __builder4.CloseComponent();
                        }
                        ));
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(114, "\n                ");
                        __builder3.OpenComponent<EldeLin.Blazor.Shared.Components.Utilities.InputField>(115);
                        __builder3.AddAttribute(116, "Title", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(DictionaryExtension.GetValueOrDefault((PDictionary), "Supplier")));
                        __builder3.AddAttribute(117, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                        {
                            __builder4.OpenComponent<EldeLin.Blazor.Shared.Components.SearchSuppliers>(118);
                            __builder4.AddAttribute(119, "SupplierIdValue", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Int32>>(ReportParameters.SupplierId));
                            // SupplierId is a nullable int bound the same way. This is a separate
                            // input from the free-text search, which also mentions supplier code.
                            __builder4.AddAttribute(120, "SupplierIdValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<System.Nullable<System.Int32>>>(EventCallback.Factory.Create<System.Nullable<System.Int32>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => ReportParameters.SupplierId = __value, ReportParameters.SupplierId))));
                            __builder4.CloseComponent();
                        }
                        ));
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(121, "\n                ");
                        __builder3.OpenComponent<EldeLin.Blazor.Shared.Components.Utilities.InputField>(122);
                        __builder3.AddAttribute(123, "Title", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(DictionaryExtension.GetValueOrDefault((PDictionary), "Period")));
                        __builder3.AddAttribute(124, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                        {
                            // Both ends of the range are nullable DateTime values bound
                            // separately, so DateFrom or DateTo can be left null independently.
                            __builder4.OpenComponent<Syncfusion.Blazor.Calendars.SfDateRangePicker<System.Nullable<System.DateTime>>>(125);
                            // DateFormat comes from the base component and controls only how the
                            // picker displays dates. The values written into ReportParameters are
                            // not affected.
                            __builder4.AddAttribute(126, "Format", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(DateFormat));
                            __builder4.AddAttribute(127, "StartDate", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.DateTime>>(ReportParameters.DateFrom));
                            __builder4.AddAttribute(128, "StartDateChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<System.Nullable<System.DateTime>>>(EventCallback.Factory.Create<System.Nullable<System.DateTime>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => ReportParameters.DateFrom = __value, ReportParameters.DateFrom))));
                            __builder4.AddAttribute(129, "StartDateExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.Nullable<System.DateTime>>>>(() => ReportParameters.DateFrom));
                            __builder4.AddAttribute(130, "EndDate", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.DateTime>>(ReportParameters.DateTo));
                            __builder4.AddAttribute(131, "EndDateChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<System.Nullable<System.DateTime>>>(EventCallback.Factory.Create<System.Nullable<System.DateTime>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => ReportParameters.DateTo = __value, ReportParameters.DateTo))));
                            __builder4.AddAttribute(132, "EndDateExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.Nullable<System.DateTime>>>>(() => ReportParameters.DateTo));
                            __builder4.CloseComponent();
                        }
                        ));
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(133, "\n                ");
                        __builder3.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(134);
                        __builder3.AddAttribute(135, "IsPrimary", true);
                        __builder3.AddAttribute(136, "class", "w-100 mt-3");
                        // The Filter button spans the panel width and calls Filter on click. It is
                        // the single action in this panel after the values have been written into
                        // ReportParameters by the bindings above.
                        __builder3.AddAttribute(137, "OnClick", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<MouseEventArgs>>(EventCallback.Factory.Create<MouseEventArgs>(this, Filter)));
                        __builder3.AddAttribute(138, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                        {
                            // The button caption also comes from PDictionary, so it follows the
                            // same translation lookup as the other labels.
                            __builder4.AddContent(139, DictionaryExtension.GetValueOrDefault((PDictionary), "Filter"));
                        }
                        ));
                        __builder3.CloseComponent();
                    }
                    ));
                    __builder2.CloseComponent();
                    // Closes the row div that contains both the grid cell and the side panel.
                    __builder2.CloseElement();
                }
            }
            ));
            __builder.CloseComponent();
        }
    }
}
