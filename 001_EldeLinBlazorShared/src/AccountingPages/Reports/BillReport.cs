/*
 * Renders a purchases report page at /BillReport with three parts: a header with Excel export and
 * print actions, a paged, sortable and filterable grid of Voucher rows loaded from
 * api/Bill/ReportBill, and a side panel of filters. The filter controls write straight into
 * ReportParameters through two-way bindings, but the grid fetches nothing new until Filter runs.
 * Filter turns ReportParameters into a query string with getParameters and stores it in Parameter.
 * The next render appends Parameter to the grid's data URL. OnInitializedAsync loads the labels,
 * seeds the period from the active company and calls Filter once, so the first fetch already
 * carries the default filters.
 */
#pragma warning disable 1591

namespace EldeLin.Blazor.Shared.AccountingPages.Reports
{
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Syncfusion.Blazor.Data;
    using EldeLin.Blazor.Shared.helper;
    using EldeLin.Blazor.Shared.ViewModels.Accounting;

    /// <summary>
    /// Only authorized users reach this page, and it renders inside AccountsLayout.
    /// </summary>
    [Microsoft.AspNetCore.Authorization.Authorize]
    [Microsoft.AspNetCore.Components.Layout(typeof(global::EldeLin.Blazor.Shared.AccountingPages.AccountsLayout))]
    [global::Microsoft.AspNetCore.Components.RouteAttribute("/BillReport")]
    public class BillReport : global::Microsoft.AspNetCore.Components.ComponentBase
    {
        #pragma warning disable 1998
        /// <summary>
        /// Runs on every render and reads the current state each time. ReportParameters feeds the
        /// date, status and supplier controls and the export and print components, and Parameter
        /// forms the data URL, so a change to either shows up only after the next render. The
        /// integer given with each open or attribute call is that frame's fixed position in the
        /// tree, which the renderer uses to match frames between renders. Keep each position
        /// constant and unique when editing.
        /// </summary>
        protected override void BuildRenderTree(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<global::EldeLin.Blazor.Shared.Components.Utilities.ReportHeader>(0);
            // GetValueOrDefault returns null for a key the dictionary lacks, so a missing label
            // renders as empty text instead of throwing.
            __builder.AddAttribute(1, "Title", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Lang.GetValueOrDefault("Purchases Report")));
            __builder.AddAttribute(2, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                // Export and print get the bare endpoint and the ReportParameters object itself,
                // not the query string held in Parameter.
                __builder2.OpenComponent<global::EldeLin.Blazor.Shared.Components.Utilities.ExcelExport<global::EldeLin.Blazor.Shared.ViewModels.Accounting.Voucher>>(3);
                __builder2.AddAttribute(4, "URL", "api/Bill/ReportBill");
                // GetGrid is a lambda rather than the grid value because grid is still null while
                // the first render runs. The lambda reads the property only when it is called,
                // after the reference capture below has set it.
                __builder2.AddAttribute(5, "GetGrid", () => grid);
                __builder2.AddAttribute(6, "FileName", "Purchases Report");
                __builder2.AddAttribute(7, "MultiPage", true);
                __builder2.AddAttribute(8, "ObjectPatameter", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<object>(ReportParameters));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(9, "\n    ");
                __builder2.OpenComponent<global::EldeLin.Blazor.Shared.Components.Utilities.PrintReportList<global::EldeLin.Blazor.Shared.ViewModels.Accounting.Voucher>>(10);
                __builder2.AddAttribute(11, "URL", "api/Bill/ReportBill");
                __builder2.AddAttribute(12, "GetGrid", () => grid);
                __builder2.AddAttribute(13, "ObjectPatameter", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<object>(ReportParameters));
                __builder2.CloseComponent();
            }
            ));
            __builder.CloseComponent();
            __builder.AddMarkupContent(14, "\n\n");
            // With these Bootstrap classes the grid column comes after the side panel on small
            // screens and before it from the md breakpoint up.
            __builder.OpenElement(15, "div");
            __builder.AddAttribute(16, "class", "row");
            __builder.OpenElement(17, "div");
            __builder.AddAttribute(18, "class", "col-12 col-md-10 order-2 order-md-1");
            // Paging, sorting, filtering, resizing and the column chooser are all switched on
            // here. On mobile-sized screens the adaptive layout draws each row vertically.
            __builder.OpenComponent<global::Syncfusion.Blazor.Grids.SfGrid<global::EldeLin.Blazor.Shared.ViewModels.Accounting.Voucher>>(19);
            __builder.AddAttribute(20, "Width", "auto");
            __builder.AddAttribute(21, "EnableAltRow", true);
            __builder.AddAttribute(22, "AllowResizing", true);
            __builder.AddAttribute(23, "AllowPaging", true);
            __builder.AddAttribute(24, "ShowColumnChooser", true);
            __builder.AddAttribute(25, "AllowSorting", true);
            __builder.AddAttribute(26, "AllowFiltering", true);
            __builder.AddAttribute(27, "Toolbar", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<object>(new string[] {"ColumnChooser"}));
            __builder.AddAttribute(28, "Query", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Syncfusion.Blazor.Data.Query>(GridQuery));
            __builder.AddAttribute(29, "EnableAdaptiveUI", true);
            __builder.AddAttribute(30, "AdaptiveUIMode", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Syncfusion.Blazor.Grids.AdaptiveMode>(global::Syncfusion.Blazor.Grids.AdaptiveMode.Mobile));
            __builder.AddAttribute(31, "RowRenderingMode", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Syncfusion.Blazor.Grids.RowDirection>(global::Syncfusion.Blazor.Grids.RowDirection.Vertical));
            __builder.AddAttribute(32, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                __builder2.OpenComponent<global::Syncfusion.Blazor.Grids.GridFilterSettings>(33);
                __builder2.AddAttribute(34, "Type", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Syncfusion.Blazor.Grids.FilterType>(global::Syncfusion.Blazor.Grids.FilterType.Menu));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(35, "\n            ");
                __builder2.OpenComponent<global::Syncfusion.Blazor.Data.SfDataManager>(36);
                __builder2.AddAttribute(37, "Adaptor", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Syncfusion.Blazor.Adaptors>(global::Syncfusion.Blazor.Adaptors.WebApiAdaptor));
                // WebApiAdaptor sends the grid's data requests to this URL. Parameter is empty
                // until the first Filter call and afterwards starts with '?', so the URL is either
                // the bare endpoint or the endpoint plus the report filters. The URL is rebuilt
                // from Parameter on each render, so a new filter reaches the data manager only
                // after the component re-renders.
                __builder2.AddAttribute(38, "Url", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("api/Bill/ReportBill" + Parameter));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(39, "\n            ");
                __builder2.OpenComponent<global::Syncfusion.Blazor.Grids.GridColumns>(40);
                __builder2.AddAttribute(41, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.OpenComponent<global::Syncfusion.Blazor.Grids.GridColumn>(42);
                    __builder3.AddAttribute(43, "Field", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("VoucherCode"));
                    __builder3.AddAttribute(44, "HeaderText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Lang.GetValueOrDefault("Code")));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(45, "\n                ");
                    __builder3.OpenComponent<global::Syncfusion.Blazor.Grids.GridColumn>(46);
                    __builder3.AddAttribute(47, "Field", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("VoucherDate"));
                    __builder3.AddAttribute(48, "HeaderText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Lang.GetValueOrDefault("Date")));
                    // "d" is the short date pattern of the current culture.
                    __builder3.AddAttribute(49, "Format", "d");
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(50, "\n                ");
                    __builder3.OpenComponent<global::Syncfusion.Blazor.Grids.GridColumn>(51);
                    __builder3.AddAttribute(52, "Field", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("VoucherReference"));
                    __builder3.AddAttribute(53, "HeaderText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Lang.GetValueOrDefault("Reference")));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(54, "\n                ");
                    __builder3.OpenComponent<global::Syncfusion.Blazor.Grids.GridColumn>(55);
                    __builder3.AddAttribute(56, "Field", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("PartnerName"));
                    __builder3.AddAttribute(57, "HeaderText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Lang.GetValueOrDefault("Supplier")));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(58, "\n                ");
                    __builder3.OpenComponent<global::Syncfusion.Blazor.Grids.GridColumn>(59);
                    __builder3.AddAttribute(60, "Field", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("TotalBeforeDiscountAndTax"));
                    __builder3.AddAttribute(61, "HeaderText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Lang.GetValueOrDefault("Total Before Discount and Tax")));
                    // Each amount column uses a template so it can use the row's own precision,
                    // not one fixed format for the whole column.
                    __builder3.AddAttribute(62, "Template", (global::Microsoft.AspNetCore.Components.RenderFragment<System.Object>)((context) => (__builder4) => {
                        var data = context as Voucher;
                        // Formats with the N pattern, which adds group separators, and with the
                        // row's DecimalPlaces. For example, 1234.5 with DecimalPlaces 2 gives
                        // 1,234.50 under an English culture. If the row is not a Voucher, data is
                        // null and the null-conditional skips the whole call, including the format
                        // argument, so the cell stays empty.
                        __builder4.AddContent(63, data?.TotalBeforeDiscountAndTax.ToString($"N{data.DecimalPlaces}"));
                    }
                    ));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(64, "\n                ");
                    __builder3.OpenComponent<global::Syncfusion.Blazor.Grids.GridColumn>(65);
                    __builder3.AddAttribute(66, "Field", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("TotalDiscount"));
                    __builder3.AddAttribute(67, "HeaderText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Lang.GetValueOrDefault("Discount")));
                    __builder3.AddAttribute(68, "Template", (global::Microsoft.AspNetCore.Components.RenderFragment<System.Object>)((context) => (__builder4) => {
                        var data = context as Voucher;
                        // Same per-row precision as the first amount column. With DecimalPlaces 0,
                        // a discount of 12.6 shows as 13.
                        __builder4.AddContent(69, data?.TotalDiscount.ToString($"N{data.DecimalPlaces}"));
                    }
                    ));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(70, "\n                ");
                    __builder3.OpenComponent<global::Syncfusion.Blazor.Grids.GridColumn>(71);
                    __builder3.AddAttribute(72, "Field", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("TotalBeforeTax"));
                    __builder3.AddAttribute(73, "HeaderText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Lang.GetValueOrDefault("Total Before Tax")));
                    __builder3.AddAttribute(74, "Template", (global::Microsoft.AspNetCore.Components.RenderFragment<System.Object>)((context) => (__builder4) => {
                        var data = context as Voucher;
                        __builder4.AddContent(75, data?.TotalBeforeTax.ToString($"N{data.DecimalPlaces}"));
                    }
                    ));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(76, "\n                ");
                    __builder3.OpenComponent<global::Syncfusion.Blazor.Grids.GridColumn>(77);
                    __builder3.AddAttribute(78, "Field", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("Tax"));
                    __builder3.AddAttribute(79, "HeaderText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Lang.GetValueOrDefault("Tax")));
                    __builder3.AddAttribute(80, "Template", (global::Microsoft.AspNetCore.Components.RenderFragment<System.Object>)((context) => (__builder4) => {
                        var data = context as Voucher;
                        __builder4.AddContent(81, data?.Tax.ToString($"N{data.DecimalPlaces}"));
                    }
                    ));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(82, "\n                ");
                    __builder3.OpenComponent<global::Syncfusion.Blazor.Grids.GridColumn>(83);
                    __builder3.AddAttribute(84, "Field", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("Total"));
                    __builder3.AddAttribute(85, "HeaderText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Lang.GetValueOrDefault("Total")));
                    __builder3.AddAttribute(86, "Template", (global::Microsoft.AspNetCore.Components.RenderFragment<System.Object>)((context) => (__builder4) => {
                        var data = context as Voucher;
                        __builder4.AddContent(87, data?.Total.ToString($"N{data.DecimalPlaces}"));
                    }
                    ));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(88, "\n                ");
                    __builder3.OpenComponent<global::Syncfusion.Blazor.Grids.GridColumn>(89);
                    __builder3.AddAttribute(90, "Field", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("StatusName"));
                    __builder3.AddAttribute(91, "HeaderText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Lang.GetValueOrDefault("Status")));
                    // Filtering is turned off for this column only. Its cells show the Status
                    // component, not plain text.
                    __builder3.AddAttribute(92, "AllowFiltering", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(false));
                    __builder3.AddAttribute(93, "Template", (global::Microsoft.AspNetCore.Components.RenderFragment<System.Object>)((context) => (__builder4) => {
                        var data = context as Voucher;
                        __builder4.OpenComponent<global::EldeLin.Blazor.Shared.Components.Utilities.Status>(94);
                        // The status name is looked up in Lang, so the name from the server serves
                        // as a dictionary key. A null row falls back to an empty key.
                        __builder4.AddAttribute(95, "StatusName", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Lang.GetValueOrDefault(data?.StatusName ?? string.Empty)));
                        // A null row passes the byte default of 0 as StatusId.
                        __builder4.AddAttribute(96, "StatusId", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Byte>(data != null ? data.StatusId : default));
                        __builder4.AddAttribute(97, "ModuleCode", "ACC");
                        __builder4.CloseComponent();
                    }
                    ));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(98, "\n                ");
                    __builder3.OpenComponent<global::Syncfusion.Blazor.Grids.GridColumn>(99);
                    __builder3.AddAttribute(100, "Field", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("CostCentreName"));
                    __builder3.AddAttribute(101, "HeaderText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Lang.GetValueOrDefault("Cost Centre")));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(102, "\n                ");
                    __builder3.OpenComponent<global::Syncfusion.Blazor.Grids.GridColumn>(103);
                    __builder3.AddAttribute(104, "Field", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("AmountPaid"));
                    __builder3.AddAttribute(105, "HeaderText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Lang.GetValueOrDefault("Amount Paid")));
                    __builder3.AddAttribute(106, "Template", (global::Microsoft.AspNetCore.Components.RenderFragment<System.Object>)((context) => (__builder4) => {
                        var data = context as Voucher;
                        __builder4.AddContent(107, data?.AmountPaid.ToString($"N{data.DecimalPlaces}"));
                    }
                    ));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(108, "\n                ");
                    __builder3.OpenComponent<global::Syncfusion.Blazor.Grids.GridColumn>(109);
                    __builder3.AddAttribute(110, "Field", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("Remaining"));
                    __builder3.AddAttribute(111, "HeaderText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Lang.GetValueOrDefault("Remaining")));
                    __builder3.AddAttribute(112, "Template", (global::Microsoft.AspNetCore.Components.RenderFragment<System.Object>)((context) => (__builder4) => {
                        var data = context as Voucher;
                        // Remaining gets the same N format with the row's DecimalPlaces as the
                        // other amount columns.
                        __builder4.AddContent(113, data?.Remaining.ToString($"N{data.DecimalPlaces}"));
                    }
                    ));
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(114, "\n            ");
                __builder2.OpenComponent<global::Syncfusion.Blazor.Grids.GridPageSettings>(115);
                // Each page holds 20 rows.
                __builder2.AddAttribute(116, "PageSize", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(20));
                __builder2.CloseComponent();
            }
            ));
            // Sets grid once the grid component exists during rendering. Until then grid is null,
            // which is why OnInitializedAsync and Filter check it before calling Refresh.
            __builder.AddComponentReferenceCapture(117, (__value) => {
                #pragma warning disable 1659
                grid = (global::Syncfusion.Blazor.Grids.SfGrid<global::EldeLin.Blazor.Shared.ViewModels.Accounting.Voucher>)__value;
                #pragma warning restore 1659
            }
            );
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(118, "\n    ");
            // The side panel has three filter groups and a button. Editing a filter only changes
            // ReportParameters; only the button reloads the data.
            __builder.OpenComponent<global::EldeLin.Blazor.Shared.Components.ReportComponents.FilterComponents.SidePanel>(119);
            __builder.AddAttribute(120, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                __builder2.OpenComponent<global::EldeLin.Blazor.Shared.Components.ReportComponents.FilterComponents.ItemSidePanel>(121);
                __builder2.AddAttribute(122, "Title", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Lang.GetValueOrDefault("Period")));
                __builder2.AddAttribute(123, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    // Picking a range writes DateFrom and DateTo at once through the change
                    // callbacks, and the Expression attributes tie the picker to those two
                    // properties. The grid keeps its old rows until Filter is pressed.
                    __builder3.OpenComponent<global::Syncfusion.Blazor.Calendars.SfDateRangePicker<System.DateTime>>(124);
                    // DateFormat stays empty until OnInitializedAsync copies it from the active
                    // company.
                    __builder3.AddAttribute(125, "Format", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(DateFormat));
                    __builder3.AddAttribute(126, "StartDate", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.DateTime>(ReportParameters.DateFrom));
                    __builder3.AddAttribute(127, "StartDateChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<System.DateTime>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.DateTime>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => ReportParameters.DateFrom = __value, ReportParameters.DateFrom))));
                    __builder3.AddAttribute(128, "StartDateExpression", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Linq.Expressions.Expression<global::System.Func<System.DateTime>>>(() => ReportParameters.DateFrom));
                    __builder3.AddAttribute(129, "EndDate", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.DateTime>(ReportParameters.DateTo));
                    __builder3.AddAttribute(130, "EndDateChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<System.DateTime>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.DateTime>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => ReportParameters.DateTo = __value, ReportParameters.DateTo))));
                    __builder3.AddAttribute(131, "EndDateExpression", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Linq.Expressions.Expression<global::System.Func<System.DateTime>>>(() => ReportParameters.DateTo));
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(132, "\n        ");
                __builder2.OpenComponent<global::EldeLin.Blazor.Shared.Components.ReportComponents.FilterComponents.ItemSidePanel>(133);
                __builder2.AddAttribute(134, "Title", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Lang.GetValueOrDefault("Status")));
                __builder2.AddAttribute(135, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.OpenComponent<global::EldeLin.Blazor.Shared.Components.ReportComponents.FilterComponents.StatusMultiSelection>(136);
                    __builder3.AddAttribute(137, "Status", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<System.Byte>>(ReportParameters.StatusId));
                    // The selector hands back a list, and that list replaces
                    // ReportParameters.StatusId.
                    __builder3.AddAttribute(138, "StatusChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<System.Collections.Generic.List<System.Byte>>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Collections.Generic.List<System.Byte>>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => ReportParameters.StatusId = __value, ReportParameters.StatusId))));
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(139, "\n        ");
                __builder2.OpenComponent<global::EldeLin.Blazor.Shared.Components.ReportComponents.FilterComponents.ItemSidePanel>(140);
                __builder2.AddAttribute(141, "Title", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Lang.GetValueOrDefault("Supplier")));
                __builder2.AddAttribute(142, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.OpenComponent<global::EldeLin.Blazor.Shared.Components.ReportComponents.FilterComponents.SupplierMultiSelection>(143);
                    __builder3.AddAttribute(144, "Suppliers", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<System.Int32>>(ReportParameters.SuppliersId));
                    // Same replace-on-change binding as the status list, here for supplier ids.
                    __builder3.AddAttribute(145, "SuppliersChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<System.Collections.Generic.List<System.Int32>>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Collections.Generic.List<System.Int32>>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => ReportParameters.SuppliersId = __value, ReportParameters.SuppliersId))));
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(146, "\n        ");
                __builder2.OpenComponent<global::Syncfusion.Blazor.Buttons.SfButton>(147);
                __builder2.AddAttribute(148, "IsPrimary", true);
                __builder2.AddAttribute(149, "class", "w-100 mt-3");
                // The callback is created with this page as its receiver, so the page re-renders
                // when Filter first yields and again when it completes. Those renders carry the
                // new Parameter into the data manager URL.
                __builder2.AddAttribute(150, "OnClick", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, Filter)));
                __builder2.AddAttribute(151, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.AddContent(152, Lang.GetValueOrDefault("Filter"));
                }
                ));
                __builder2.CloseComponent();
            }
            ));
            __builder.CloseComponent();
            __builder.CloseElement();
        }
        #pragma warning restore 1998
        /// <summary>
        /// Holds the grid reference that the render tree sets. Export and print reach it through
        /// their GetGrid lambdas.
        /// </summary>
        public global::Syncfusion.Blazor.Grids.SfGrid<EldeLin.Blazor.Shared.ViewModels.Accounting.Voucher> grid { get; set; }
        [global::Microsoft.AspNetCore.Components.InjectAttribute] public EldeLin.Blazor.Shared.Services.Contracts.IDictionaryService Dictionary { get; set; }
        [global::Microsoft.AspNetCore.Components.InjectAttribute] public EldeLin.Blazor.Shared.AuthProvider.SharedAuthService SharedAuthService { get; set; }
        /// <summary>
        /// Starts empty, so every label lookup returns null until OnInitializedAsync replaces it
        /// with the loaded dictionary.
        /// </summary>
        public Dictionary<string, string> Lang { get; set; } = new Dictionary<string, string>();
        public Query GridQuery { get; set; }
        /// <summary>
        /// The one parameter object behind the filter controls, the export and print components and
        /// getParameters. All of them read the same instance, so a control's edit is visible to the
        /// others at once.
        /// </summary>
        public ViewModels.InventoryQuavoto.Reports.InventoryReportParameters ReportParameters { get; set; } = new ViewModels.InventoryQuavoto.Reports.InventoryReportParameters();
        public string DateFormat { get; set; } = string.Empty;
        /// <summary>
        /// Empty means the grid loads from the bare endpoint. Only Filter assigns it.
        /// </summary>
        public string Parameter { get; set; } = string.Empty;
        [global::Microsoft.AspNetCore.Components.InjectAttribute] public EldeLin.Blazor.Shared.Services.AccountingServices.AccDashboardService AccDashboardService { get; set; }
        /// <summary>
        /// Order matters here. The period must be seeded before Filter runs so that the first query
        /// string carries the company's dates. Blazor renders once while the dictionary load is
        /// awaited, so that first render shows empty labels and the bare endpoint.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            Lang = await Dictionary.GetDictionary(1362);
            // The picker's display format, start date and end date all come from the active
            // company on SharedAuthService.
            DateFormat = SharedAuthService.ActiveCompany.DateFormat;
            ReportParameters.DateFrom = SharedAuthService.ActiveCompany.StartDate;
            ReportParameters.DateTo = SharedAuthService.ActiveCompany.EndDate;
            // On first initialization the reference capture has not run yet, so grid is null and
            // this refresh is skipped.
            if (grid != null)
            {
                await grid.Refresh();
            }
            // Builds Parameter from the seeded dates and the empty selections before the grid
            // first asks for data.
            await Filter();
        }
        /// <summary>
        /// Rebuilds the query string from the current ReportParameters, then reloads the grid if it
        /// already exists. It is called once from OnInitializedAsync and then by each click of the
        /// Filter button.
        /// </summary>
        public async Task Filter()
        {
            // Must run before the refreshes so that the parameters are already updated when the
            // page re-renders.
            Parameter = getParameters(ReportParameters);
            if (grid != null)
            {
                await grid.Refresh();
                await grid.Refresh();
            }
        }
        /// <summary>
        /// Turns every public property of the object into a query string using reflection. For an
        /// object with A = 5 and Ids = [1, 2], the result is ?A=5&amp;Ids=1&amp;Ids=2. An object
        /// with no properties gives an empty string.
        /// </summary>
        private string getParameters(object ObjectParameter)
        {
            var result = string.Empty;
            foreach (var item in ObjectParameter.GetType().GetProperties())
            {
                // An empty result marks the first property. Every pass appends a separator,
                // so after the first item result is never empty again.
                if (result == string.Empty)
                {
                    // Only the first property gets the leading '?', so the result can be appended
                    // straight to the endpoint.
                    result += "?";
                }
                else
                {
                    // An empty list still adds its separator and then nothing. For example, A = 5
                    // followed by Ids = [] gives ?A=5&.
                    result += "&";
                }
                // Each value is formatted with its default ToString under the current culture and
                // URL-encoded. A null value gives "Name=" with nothing after the equals sign.
                // A list gives one "Name=value" pair per element.
                var value = item.GetValue(ObjectParameter, null);
                // Strings are IEnumerable too, so they are excluded here. Otherwise a string would
                // be split into one pair per character.
                if (value is System.Collections.IEnumerable list && !(value is string))
                {
                    var values = new List<string>();
                    foreach (var entry in list)
                    {
                        // Each element repeats the property name, and each one is escaped on its
                        // own.
                        values.Add($"{item.Name}={Uri.EscapeDataString($"{entry}")}");
                    }
                    // Joining with '&' adds separators between elements only, because the loop has
                    // already written the separator before this property.
                    result += string.Join("&", values);
                }
                else
                {
                    // EscapeDataString encodes characters such as spaces, slashes and colons, so a
                    // formatted DateTime stays a single query value.
                    result += $"{item.Name}={Uri.EscapeDataString($"{value}")}";
                }
            }
            // Returns an empty string only when the object has no public properties.
            return result;
        }
    }
}
#pragma warning restore 1591
