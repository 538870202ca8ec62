/*
 * Renders a most-active-product report page as a hand-built Blazor render tree. The page has a
 * loading spinner, a header with print and Excel export, a side panel of filter inputs and a paged
 * Syncfusion grid. Each filter input writes straight into ReportParameters, which is also handed
 * to the print, export and grid adaptor components, so all of them query ReportUrl with the
 * current filter values. The grid's adaptor reports loading through IsLoadingChanged; the
 * resulting IsLoading value drives both the spinner and the Filter button's disabled state.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.DropDowns;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.Grids;
using Microsoft.Extensions.Logging;
using Microsoft.AspNetCore.Components.Forms;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.Inputs;
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.Components.ReportComponents.FilterComponents;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Reports.ReportComponets
{
    /// <summary>
    /// Builds its markup in code rather than from a template; ReportParameters, PDictionary,
    /// IsLoading, Render, Grid, DateFormat and Filter all come from MostActiveProductReportBase.
    /// </summary>
    public class MostActiveProductReport : MostActiveProductReportBase
    {
        /// <summary>
        /// One endpoint is shared by the print button, the Excel export and the grid adaptor, so
        /// all three report on the same data.
        /// </summary>
        private const string ReportUrl = "api/InventoryReports/MostActiveProductReport";

        [Inject] private NavigationManager NavigationManager { get; set; }

        /// <summary>
        /// Sequence numbers must stay fixed for each call site so Blazor's diff can match frames
        /// between renders; new markup should take unused numbers rather than renumber existing
        /// ones.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // A local function, so each label is looked up in whatever PDictionary holds at render
            // time.
            string Translate(string key) => DictionaryExtension.GetValueOrDefault(PDictionary, key);

            // The spinner sits outside the PDictionary check, so it can show before translations
            // are available.
            builder.OpenComponent<SfSpinner>(0);
            builder.AddAttribute(1, "CssClass", "loading");
            builder.AddAttribute(2, "Visible", IsLoading);
            // Two-way binding lets the spinner write its visibility back into IsLoading.
            builder.AddAttribute(3, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => IsLoading = value));
            builder.CloseComponent();

            // Everything else waits for the dictionary, because every heading and label goes
            // through Translate.
            if (PDictionary != null)
            {
                builder.OpenComponent<ReportHeader>(4);
                builder.AddAttribute(5, "Title", Translate("Most Active Product Report"));
                builder.AddAttribute(6, "ChildContent", (RenderFragment)(header =>
                {
                    header.OpenComponent<EldeLin.Blazor.Shared.Components.PrintReport>(7);
                    header.AddAttribute(8, "URL", ReportUrl);
                    // Print gets the same ReportParameters value the filters edit, so it reflects
                    // the filters as they stand when it runs.
                    header.AddAttribute(9, "ObjectPatameter", ReportParameters);
                    header.CloseComponent();

                    header.OpenComponent<ExcelExport<MostActiveProductReportView>>(11);
                    header.AddAttribute(12, "URL", ReportUrl);
                    header.AddAttribute(13, "ObjectPatameter", ReportParameters);
                    header.AddAttribute(14, "FileName", "MostActiveProductReport");
                    // Grid is passed as a Func rather than a value because it is only assigned by
                    // the reference capture after the grid renders, and stays unset while Render
                    // is false; the lambda reads it when the export component calls it.
                    header.AddAttribute(15, "GetGrid", new Func<SfGrid<MostActiveProductReportView>>(() => Grid));
                    header.CloseComponent();
                }));
                builder.CloseComponent();

                builder.OpenElement(16, "div");
                builder.AddAttribute(17, "class", "row");

                builder.OpenComponent<SidePanel>(19);
                builder.AddAttribute(20, "ChildContent", (RenderFragment)(panel =>
                {
                    panel.OpenComponent<InputField>(21);
                    panel.AddAttribute(22, "Title", Translate("Search by"));
                    panel.AddAttribute(23, "ChildContent", (RenderFragment)(field =>
                    {
                        field.OpenComponent<SfTextBox>(24);
                        field.AddAttribute(25, "Placeholder", Translate("barcode, SKU, Supplier Code"));
                        field.AddAttribute(26, "Value", ReportParameters.SKU);
                        field.AddAttribute(27, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ReportParameters.SKU = value));
                        // Value, ValueChanged and ValueExpression together are the expanded form
                        // of @bind-Value; the expression identifies the bound field to form
                        // validation.
                        field.AddAttribute(28, "ValueExpression", (Expression<Func<string>>)(() => ReportParameters.SKU));
                        field.CloseComponent();
                    }));
                    panel.CloseComponent();

                    panel.OpenComponent<InputField>(30);
                    panel.AddAttribute(31, "Title", Translate("Tag"));
                    panel.AddAttribute(32, "ChildContent", (RenderFragment)(field =>
                    {
                        field.OpenComponent<TagMultiSelection>(33);
                        field.AddAttribute(34, "Tags", ReportParameters.TagsId);
                        // The callback replaces the whole TagsId list with the one the selector
                        // emits.
                        field.AddAttribute(35, "TagsChanged", EventCallback.Factory.Create<List<int>>(this, value => ReportParameters.TagsId = value));
                        field.CloseComponent();
                    }));
                    panel.CloseComponent();

                    panel.OpenComponent<InputField>(37);
                    panel.AddAttribute(38, "Title", Translate("Location"));
                    panel.AddAttribute(39, "ChildContent", (RenderFragment)(field =>
                    {
                        field.OpenComponent<LocationSelector>(40);
                        field.AddAttribute(41, "LocationId", ReportParameters.LocationId);
                        field.AddAttribute(42, "LocationIdChanged", EventCallback.Factory.Create<short?>(this, value => ReportParameters.LocationId = value));
                        field.CloseComponent();
                    }));
                    panel.CloseComponent();

                    panel.OpenComponent<InputField>(44);
                    panel.AddAttribute(45, "Title", Translate("Period"));
                    panel.AddAttribute(46, "ChildContent", (RenderFragment)(field =>
                    {
                        field.OpenComponent<SfDateRangePicker<DateTime>>(47);
                        // DateFormat applies to both ends of the range.
                        field.AddAttribute(48, "Format", DateFormat);
                        field.AddAttribute(49, "StartDate", ReportParameters.DateFrom);
                        // Start and end dates come back through separate callbacks, so DateFrom
                        // and DateTo are updated independently.
                        field.AddAttribute(50, "StartDateChanged", EventCallback.Factory.Create<DateTime>(this, value => ReportParameters.DateFrom = value));
                        field.AddAttribute(51, "StartDateExpression", (Expression<Func<DateTime>>)(() => ReportParameters.DateFrom));
                        field.AddAttribute(52, "EndDate", ReportParameters.DateTo);
                        field.AddAttribute(53, "EndDateChanged", EventCallback.Factory.Create<DateTime>(this, value => ReportParameters.DateTo = value));
                        field.AddAttribute(54, "EndDateExpression", (Expression<Func<DateTime>>)(() => ReportParameters.DateTo));
                        field.CloseComponent();
                    }));
                    panel.CloseComponent();

                    panel.OpenComponent<SfButton>(56);
                    panel.AddAttribute(57, "IsPrimary", true);
                    panel.AddAttribute(58, "class", "w-100 mt-3");
                    // Wrapping Filter in Func<Task> makes the callback await it and re-render the
                    // component after it completes.
                    panel.AddAttribute(59, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(Filter)));
                    // Bound to IsLoading, so the button cannot be clicked again while the adaptor
                    // reports a load in progress.
                    panel.AddAttribute(60, "Disabled", IsLoading);
                    panel.AddAttribute(61, "ChildContent", (RenderFragment)(button =>
                    {
                        button.AddContent(62, Translate("Filter"));
                    }));
                    panel.CloseComponent();
                }));
                builder.CloseComponent();

                builder.OpenElement(64, "div");
                // The column div is emitted even when Render is false, so the row layout keeps its
                // grid column.
                builder.AddAttribute(65, "class", "col-12 col-md-10 order-2 order-md-1");
                // Grid and adaptor are only created while Render is true; toggling it off and on
                // discards and rebuilds them.
                if (Render)
                {
                    builder.OpenComponent<SfGrid<MostActiveProductReportView>>(67);
                    builder.AddAttribute(68, "Width", "auto");
                    builder.AddAttribute(69, "EnableAltRow", true);
                    builder.AddAttribute(70, "AllowResizing", true);
                    builder.AddAttribute(71, "AllowPaging", true);
                    builder.AddAttribute(72, "ShowColumnChooser", true);
                    builder.AddAttribute(73, "AllowSorting", true);
                    builder.AddAttribute(74, "Toolbar", new string[] { "ColumnChooser" });
                    builder.AddAttribute(75, "EnableAdaptiveUI", true);
                    builder.AddAttribute(76, "AdaptiveUIMode", AdaptiveMode.Mobile);
                    builder.AddAttribute(77, "RowRenderingMode", RowDirection.Vertical);
                    builder.AddAttribute(78, "ChildContent", (RenderFragment)(grid =>
                    {
                        grid.OpenComponent<SfDataManager>(79);
                        // CustomAdaptor tells SfDataManager to fetch through the child adaptor
                        // component rather than a remote URL.
                        grid.AddAttribute(80, "Adaptor", Syncfusion.Blazor.Adaptors.CustomAdaptor);
                        grid.AddAttribute(81, "ChildContent", (RenderFragment)(dataManager =>
                        {
                            dataManager.OpenComponent<CustomAdapterV2<MostActiveProductReportView>>(82);
                            dataManager.AddAttribute(83, "ObjectPatameter", ReportParameters);
                            dataManager.AddAttribute(84, "URl", ReportUrl);
                            // The adaptor raises this at the start and end of each fetch, keeping
                            // the spinner and the Filter button in step with grid loads.
                            dataManager.AddAttribute(85, "IsLoadingChanged", EventCallback.Factory.Create<bool>(this, loading => IsLoading = loading));
                            dataManager.CloseComponent();
                        }));
                        grid.CloseComponent();

                        grid.OpenComponent<GridPageSettings>(87);
                        // The grid opens with 20 rows per page and shows 5 page links; users can
                        // switch between 5, 10, 20 and 50 rows.
                        grid.AddAttribute(88, "PageCount", 5);
                        grid.AddAttribute(89, "PageSize", 20);
                        grid.AddAttribute(90, "PageSizes", new string[] { "5", "10", "20", "50" });
                        grid.CloseComponent();

                        grid.OpenComponent<GridColumns>(92);
                        grid.AddAttribute(93, "ChildContent", (RenderFragment)(columns =>
                        {
                            columns.OpenComponent<GridColumn>(94);
                            columns.AddAttribute(95, "Field", "SKU");
                            columns.AddAttribute(96, "HeaderText", Translate("SKU"));
                            columns.CloseComponent();

                            columns.OpenComponent<GridColumn>(98);
                            columns.AddAttribute(99, "Field", "ProductName");
                            columns.AddAttribute(100, "HeaderText", Translate("Product Name"));
                            columns.CloseComponent();

                            columns.OpenComponent<GridColumn>(102);
                            columns.AddAttribute(103, "Field", "Qty");
                            columns.AddAttribute(104, "HeaderText", Translate("Qty"));
                            columns.CloseComponent();

                            columns.OpenComponent<GridColumn>(106);
                            columns.AddAttribute(107, "Field", "Unit");
                            columns.AddAttribute(108, "HeaderText", Translate("Unit"));
                            columns.CloseComponent();

                            columns.OpenComponent<GridColumn>(110);
                            columns.AddAttribute(111, "Field", "Price");
                            columns.AddAttribute(112, "HeaderText", Translate("Price"));
                            // The template context arrives as object; the 'as' cast yields null
                            // for anything else, leaving an empty price instead of throwing.
                            columns.AddAttribute(113, "Template", (RenderFragment<object>)(context => cell =>
                            {
                                var row = context as MostActiveProductReportView;
                                cell.OpenElement(114, "span");
                                // The price is formatted with each row's own CurrencyFormat, so
                                // rows in different currencies can use different formats. For
                                // example, 1234.5 with "N2" and currency name EUR shows "1,234.50
                                // EUR" in an en-US culture.
                                cell.AddContent(116, row != null ? row.Price.ToString(row.CurrencyFormat) : null);
                                cell.AddContent(117, " ");
                                cell.AddContent(118, row?.CurrencyName);
                                cell.CloseElement();
                            }));
                            columns.CloseComponent();

                            columns.OpenComponent<GridColumn>(120);
                            columns.AddAttribute(121, "Field", "Rate");
                            columns.AddAttribute(122, "HeaderText", Translate("Rate"));
                            columns.AddAttribute(123, "Template", (RenderFragment<object>)(context => cell =>
                            {
                                var row = context as MostActiveProductReportView;
                                cell.OpenElement(124, "span");
                                // "N2" plus a literal "%" shows the stored number as is. For
                                // example, 12.5 displays "12.50%"; unlike the "P" format, nothing
                                // is multiplied by 100.
                                cell.AddContent(126, row != null ? row.Rate.ToString("N2") : null);
                                cell.AddContent(127, "%");
                                cell.CloseElement();
                            }));
                            columns.CloseComponent();
                        }));
                        grid.CloseComponent();
                    }));
                    // Assigns Grid once the grid component exists; Blazor requires the capture
                    // after all attributes and before CloseComponent.
                    builder.AddComponentReferenceCapture(128, component => Grid = (SfGrid<MostActiveProductReportView>)component);
                    builder.CloseComponent();
                }
                // Closes the grid column div.
                builder.CloseElement();
                // Closes the row div opened for the side panel and grid.
                builder.CloseElement();
            }

            // Emitted outside the dictionary check; the absolute position lets the spinner overlay
            // the page instead of pushing the layout down.
            builder.AddMarkupContent(129, "<style>\n    .loading {\n        position: absolute;\n    }\n</style>");
        }
    }
}
