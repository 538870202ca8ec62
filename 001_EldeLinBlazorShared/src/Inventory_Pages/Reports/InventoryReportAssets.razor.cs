#pragma warning disable 1591

namespace EldeLin.Blazor.Shared.Inventory_Pages.Reports
{
    using System;
    using System.Collections.Generic;
    using System.Linq.Expressions;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Authorization;
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Rendering;
    using Microsoft.AspNetCore.Components.Web;
    using Syncfusion.Blazor;
    using Syncfusion.Blazor.Buttons;
    using Syncfusion.Blazor.Calendars;
    using Syncfusion.Blazor.Data;
    using Syncfusion.Blazor.DropDowns;
    using Syncfusion.Blazor.Grids;
    using Syncfusion.Blazor.Inputs;
    using Syncfusion.Blazor.Navigations;
    using EldeLin.Blazor.Shared.Components;
    using EldeLin.Blazor.Shared.helper;
    using EldeLin.Blazor.Shared.ViewModels;
    using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports;
    using EldeLin.Blazor.Shared.Inventory_Pages.Reports;
    using EldeLin.Blazor.Shared.FixedAssets;
    
    /// <summary>
    /// The page answers the /AssetMovements route, requires an authorized user through
    /// AuthorizeAttribute, and renders inside FixedAssetsLayout.
    /// </summary>
    [Microsoft.AspNetCore.Components.RouteAttribute("/AssetMovements")]
    [Microsoft.AspNetCore.Authorization.AuthorizeAttribute]
    [Microsoft.AspNetCore.Components.LayoutAttribute(typeof(EldeLin.Blazor.Shared.FixedAssets.FixedAssetsLayout))]
    public class InventoryReportAssets : InventoryReportAssetsBase
    {
        /// <summary>
        /// This is the CSS isolation scope attribute. It is added to every plain HTML element built
        /// here so that scoped styles match them; Syfusion components are not given it, and neither
        /// are any elements they render internally.
        /// </summary>
        private const string ScopeAttribute = "b-nj3iyufabn";

        [Inject]
        private NavigationManager NavigationManager { get; set; }

        /// <summary>
        /// Every builder call uses a hard-coded sequence number that stays the same across renders,
        /// so Blazor's diff can pair old and new frames. Computing these numbers at runtime, or
        /// reusing one for a different element, would break that matching and cause needless
        /// rebuilds or wrong updates.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfBreadcrumb>(0);
            builder.CloseComponent();
            builder.AddMarkupContent(1, "\n");

            // The three numeric attributes are passed through unchanged; their meaning belongs to
            // ScreenExplantionComp.
            builder.OpenComponent<ScreenExplantionComp>(2);
            builder.AddAttribute(3, "Screenid", 150);
            builder.AddAttribute(4, "Customid", (int?)286);
            builder.AddAttribute(5, "CallerId", 6);
            builder.CloseComponent();
            builder.AddMarkupContent(6, "\n");

            builder.OpenElement(7, "h1");
            builder.AddAttribute(8, ScopeAttribute);
            builder.AddContent(9, TranslateTxt("Assets Inventory Report"));
            builder.CloseElement();
            builder.AddMarkupContent(10, "\n");

            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "row");
            builder.AddAttribute(13, ScopeAttribute);

            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "class", "col-10");
            builder.AddAttribute(16, ScopeAttribute);
            // When Render is false, the col-10 div is still emitted but stays empty, so the side
            // bar keeps its place in the row. The grid, its data requests and the grid reference
            // are created only once Render becomes true.
            if (Render)
            {
                BuildGrid(builder);
            }
            builder.CloseElement();
            builder.AddMarkupContent(123, "\n    ");

            builder.OpenElement(124, "div");
            builder.AddAttribute(125, "class", "col-2 side-bar");
            builder.AddAttribute(126, ScopeAttribute);
            BuildSearchPanel(builder);
            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// The grid shows 20 rows per page, with sorting, resizing, alternate row shading and a
        /// toolbar that holds only the column chooser. Its rows come from the server rather than
        /// from an in-memory list.
        /// </summary>
        private void BuildGrid(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfGrid<AssetInventoryReportView>>(17);
            builder.AddAttribute(18, "Width", "auto");
            builder.AddAttribute(19, "EnableAltRow", true);
            builder.AddAttribute(20, "AllowSorting", true);
            builder.AddAttribute(21, "AllowResizing", true);
            builder.AddAttribute(22, "AllowPaging", true);
            builder.AddAttribute(23, "ShowColumnChooser", true);
            builder.AddAttribute(24, "Toolbar", new string[] { "ColumnChooser" });
            // Inside the grid, the event hookup, the data manager, the page settings and the
            // columns are each declared as child components. The grid reads its configuration from
            // these children rather than from attributes on the grid itself.
            builder.AddAttribute(25, "ChildContent", (RenderFragment)(gridContent =>
            {
                gridContent.OpenComponent<GridEvents<AssetInventoryReportView>>(26);
                // Because EventCallback is created with this as receiver, the page re-renders
                // after RecordDoubleClickHandler runs.
                gridContent.AddAttribute(27, "OnRecordDoubleClick",
                    EventCallback.Factory.Create<RecordDoubleClickEventArgs<AssetInventoryReportView>>(this,
                        new Action<RecordDoubleClickEventArgs<AssetInventoryReportView>>(RecordDoubleClickHandler)));
                gridContent.CloseComponent();
                gridContent.AddMarkupContent(28, "\n                ");

                // With Adaptors.CustomAdaptor, the data manager hands paging and sorting requests
                // to the child CustomAdapterV2, which calls the given URL. UseExternalSearchString
                // asks that adaptor to use a search string supplied from outside the grid.
                gridContent.OpenComponent<SfDataManager>(29);
                gridContent.AddAttribute(30, "Adaptor", Adaptors.CustomAdaptor);
                gridContent.AddAttribute(31, "ChildContent", (RenderFragment)(managerContent =>
                {
                    managerContent.OpenComponent<CustomAdapterV2<AssetInventoryReportView>>(32);
                    managerContent.AddAttribute(33, "UseExternalSearchString", true);
                    // The same ReportParameters instance that the search panel edits is passed
                    // here. A value typed into the panel is therefore the one used on the next
                    // grid request.
                    managerContent.AddAttribute(34, "ObjectPatameter", ReportParameters);
                    managerContent.AddAttribute(35, "URl", "api/ReportsAssets/InventoryReportAssetsV2");
                    managerContent.CloseComponent();
                }));
                gridContent.CloseComponent();
                gridContent.AddMarkupContent(36, "\n                ");

                // Paging sends 20 rows per request, since the adaptor fetches from the server
                // rather than slicing local data.
                gridContent.OpenComponent<GridPageSettings>(37);
                gridContent.AddAttribute(38, "PageSize", 20);
                gridContent.CloseComponent();
                gridContent.AddMarkupContent(39, "\n                ");

                gridContent.OpenComponent<GridColumns>(40);
                gridContent.AddAttribute(41, "ChildContent", (RenderFragment)BuildColumns);
                gridContent.CloseComponent();
            }));
            // The captured reference is stored in grid, so other members can call grid methods
            // only after the first render that includes the grid. If Render has never been true,
            // grid is not assigned here.
            builder.AddComponentReferenceCapture(122, value => grid = (SfGrid<AssetInventoryReportView>)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Columns appear in the order declared. The Field strings must match
        /// AssetInventoryReportView property names exactly, or the cells stay empty and sorting on
        /// that column fails.
        /// </summary>
        private void BuildColumns(RenderTreeBuilder columns)
        {
            columns.OpenComponent<GridColumn>(42);
            columns.AddAttribute(43, "Field", "Category");
            columns.AddAttribute(44, "HeaderText", TranslateTxt("Category"));
            columns.AddAttribute(45, "Width", "110px");
            columns.CloseComponent();
            columns.AddMarkupContent(46, "\n                    ");

            columns.OpenComponent<GridColumn>(47);
            columns.AddAttribute(48, "Field", "ProductName");
            columns.AddAttribute(49, "HeaderText", TranslateTxt("Product"));
            columns.AddAttribute(50, "Width", "200px");
            columns.CloseComponent();
            columns.AddMarkupContent(51, "\n                     ");

            columns.OpenComponent<GridColumn>(52);
            // The header shows the translated label. Its HeaderText uses 188, the next unused number.
            columns.AddAttribute(53, "Field", "Unit");
            columns.AddAttribute(188, "HeaderText", TranslateTxt("Unit"));
            columns.AddAttribute(54, "Width", "80px");
            columns.CloseComponent();
            columns.AddMarkupContent(55, "\n                    ");

            // Stock has no Field of its own. It is a stacked header spanning four child columns,
            // Opening, In, Out and Closing, each 90px wide.
            columns.OpenComponent<GridColumn>(56);
            columns.AddAttribute(57, "HeaderText", TranslateTxt("Stock"));
            columns.AddAttribute(58, "TextAlign", Syncfusion.Blazor.Grids.TextAlign.Center);
            columns.AddAttribute(59, "ChildContent", (RenderFragment)(stockContent =>
            {
                stockContent.OpenComponent<GridColumns>(60);
                stockContent.AddAttribute(61, "ChildContent", (RenderFragment)(stockColumns =>
                {
                    stockColumns.OpenComponent<GridColumn>(62);
                    stockColumns.AddAttribute(63, "Field", "Opening");
                    stockColumns.AddAttribute(64, "HeaderText", TranslateTxt("Opening"));
                    stockColumns.AddAttribute(65, "Width", "90px");
                    stockColumns.CloseComponent();
                    stockColumns.AddMarkupContent(66, "\n                             ");

                    stockColumns.OpenComponent<GridColumn>(67);
                    stockColumns.AddAttribute(68, "Field", "In");
                    stockColumns.AddAttribute(69, "HeaderText", TranslateTxt("In"));
                    stockColumns.AddAttribute(70, "Width", "90px");
                    stockColumns.CloseComponent();
                    stockColumns.AddMarkupContent(71, "\n                             ");

                    stockColumns.OpenComponent<GridColumn>(72);
                    stockColumns.AddAttribute(73, "Field", "Out");
                    stockColumns.AddAttribute(74, "HeaderText", TranslateTxt("Out"));
                    stockColumns.AddAttribute(75, "Width", "90px");
                    stockColumns.CloseComponent();
                    stockColumns.AddMarkupContent(76, "\n                             ");

                    stockColumns.OpenComponent<GridColumn>(77);
                    stockColumns.AddAttribute(78, "Field", "Closing");
                    stockColumns.AddAttribute(79, "HeaderText", TranslateTxt("Closing"));
                    stockColumns.AddAttribute(80, "Width", "90px");
                    stockColumns.CloseComponent();
                }));
                stockContent.CloseComponent();
            }));
            columns.CloseComponent();
            columns.AddMarkupContent(81, "\n                    ");

            columns.OpenComponent<GridColumn>(82);
            columns.AddAttribute(83, "Field", "UnitCost");
            columns.AddAttribute(84, "HeaderText", TranslateTxt("Cost"));
            columns.AddAttribute(85, "Width", "90px");
            // The cost cell is drawn by a template instead of the default formatter, so each row
            // can use its own format and currency name.
            columns.AddAttribute(86, "Template", (RenderFragment<object>)(context => cell =>
            {
                // The grid passes each row as object, and the as cast gives null for any other
                // type. The template dereferences row directly, so it expects every item to be an
                // AssetInventoryReportView.
                var row = context as AssetInventoryReportView;
                cell.OpenElement(87, "span");
                cell.AddAttribute(88, ScopeAttribute);
                // UnitCost is formatted with the row's own CurrencyFormat, followed by a space and
                // the currency name. For example, with format N2 and value 1234.5 under an en-US
                // culture, the cell reads 1,234.50 and then the CurrencyName.
                cell.AddContent(89, row.UnitCost.ToString(row.CurrencyFormat));
                cell.AddContent(90, " ");
                cell.AddContent(91, row.CurrencyName);
                cell.CloseElement();
            }));
            columns.CloseComponent();
            columns.AddMarkupContent(92, "\n                    ");

            columns.OpenComponent<GridColumn>(93);
            columns.AddAttribute(94, "Field", "TotalCost");
            columns.AddAttribute(95, "HeaderText", TranslateTxt("Total Cost"));
            columns.AddAttribute(96, "Width", "100px");
            columns.AddAttribute(97, "Template", (RenderFragment<object>)(context => cell =>
            {
                var row = context as AssetInventoryReportView;
                cell.OpenElement(98, "span");
                cell.AddAttribute(99, ScopeAttribute);
                cell.AddContent(100, row.TotalCost.ToString(row.CurrencyFormat));
                cell.AddContent(101, " ");
                cell.AddContent(102, row.CurrencyName);
                cell.CloseElement();
            }));
            columns.CloseComponent();
            columns.AddMarkupContent(103, "\n                    ");

            // Reference and TransactionDate are declared with Visible set to false. Because the
            // grid shows the column chooser, a user can still switch these two columns on from the
            // toolbar.
            columns.OpenComponent<GridColumn>(104);
            columns.AddAttribute(105, "Field", "Reference");
            columns.AddAttribute(106, "Visible", false);
            columns.CloseComponent();
            columns.AddMarkupContent(107, "\n                    ");

            columns.OpenComponent<GridColumn>(108);
            columns.AddAttribute(109, "Field", "SupplierName");
            columns.AddAttribute(110, "HeaderText", TranslateTxt("Supplier"));
            columns.AddAttribute(111, "Width", "150px");
            columns.CloseComponent();
            columns.AddMarkupContent(112, "\n                    ");

            columns.OpenComponent<GridColumn>(113);
            columns.AddAttribute(114, "Field", "TransactionDate");
            columns.AddAttribute(115, "HeaderText", TranslateTxt("Date"));
            columns.AddAttribute(116, "Visible", false);
            columns.CloseComponent();
            columns.AddMarkupContent(117, "\n                    ");

            columns.OpenComponent<GridColumn>(118);
            columns.AddAttribute(119, "Field", "LocationName");
            columns.AddAttribute(120, "HeaderText", TranslateTxt("Location"));
            columns.AddAttribute(121, "Width", "160px");
            columns.CloseComponent();
        }

        /// <summary>
        /// Each input in the panel binds two ways to a ReportParameters member: a Value, a
        /// ValueChanged callback that assigns the member, and, where present, a ValueExpression
        /// naming the bound member. Changing an input only updates ReportParameters and re-renders
        /// the page; the Filter button starts the search.
        /// </summary>
        private void BuildSearchPanel(RenderTreeBuilder builder)
        {
            builder.OpenElement(127, "h4");
            builder.AddAttribute(128, ScopeAttribute);
            builder.AddContent(129, TranslateTxt("Search by"));
            builder.CloseElement();
            builder.AddMarkupContent(130, "\n        ");

            // The numeric box accepts int?, so clearing it sets AssetId back to null rather than
            // 0.
            builder.OpenComponent<SfNumericTextBox<int?>>(131);
            builder.AddAttribute(132, "Placeholder", "AssetId");
            builder.AddAttribute(133, "Value", ReportParameters.AssetId);
            builder.AddAttribute(134, "ValueChanged",
                EventCallback.Factory.Create<int?>(this, new Action<int?>(value => ReportParameters.AssetId = value)));
            // The ValueExpression tells the component which property it is bound to, alongside the
            // Value/ValueChanged pair.
            builder.AddAttribute(135, "ValueExpression", (Expression<Func<int?>>)(() => ReportParameters.AssetId));
            builder.CloseComponent();
            builder.AddMarkupContent(136, "\n        ");

            builder.OpenElement(137, "h4");
            builder.AddAttribute(138, ScopeAttribute);
            builder.AddContent(139, TranslateTxt("Category"));
            builder.CloseElement();
            builder.AddContent(140, " ");
            builder.OpenComponent<SearchAssetCategoreis>(141);
            // GetValueOrDefault turns a null CategoryId into 0 before passing it on. Only the
            // value is passed here; no change callback is wired, so this block does not write a
            // category back to ReportParameters.
            builder.AddAttribute(142, "SelectedCategoryId", ReportParameters.CategoryId.GetValueOrDefault());
            builder.CloseComponent();
            builder.AddMarkupContent(143, "\n        ");

            builder.OpenElement(144, "h4");
            builder.AddAttribute(145, ScopeAttribute);
            builder.AddContent(146, TranslateTxt("Location"));
            builder.CloseElement();
            builder.AddMarkupContent(147, "\n        ");

            // The location list is filled from UserLocations. The value is short? so that no
            // selection maps to a null LocationId.
            builder.OpenComponent<SfDropDownList<short?, UserLocationAccessView>>(148);
            builder.AddAttribute(149, "DataSource", UserLocations);
            builder.AddAttribute(150, "Value", ReportParameters.LocationId);
            builder.AddAttribute(151, "ValueChanged",
                EventCallback.Factory.Create<short?>(this, new Action<short?>(value => ReportParameters.LocationId = value)));
            builder.AddAttribute(152, "ValueExpression", (Expression<Func<short?>>)(() => ReportParameters.LocationId));
            builder.AddAttribute(153, "ChildContent", (RenderFragment)(dropDownContent =>
            {
                dropDownContent.OpenComponent<DropDownListEvents<short?, UserLocationAccessView>>(154);
                // Besides the two-way binding, every change of selection also calls
                // changesInLocation with Syncfusion's change arguments. That call is an extra
                // event alongside the binding, so both the property update and the handler run.
                dropDownContent.AddAttribute(155, "ValueChange",
                    EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.ChangeEventArgs<short?, UserLocationAccessView>>(this,
                        new Action<Syncfusion.Blazor.DropDowns.ChangeEventArgs<short?, UserLocationAccessView>>(changesInLocation)));
                dropDownContent.CloseComponent();
                dropDownContent.AddMarkupContent(156, "\n            ");

                // The field settings map each UserLocationAccessView to its LocationName for
                // display and its LocationId for the value. These names must match that view's
                // properties.
                dropDownContent.OpenComponent<DropDownListFieldSettings>(157);
                dropDownContent.AddAttribute(158, "Text", "LocationName");
                dropDownContent.AddAttribute(159, "Value", "LocationId");
                dropDownContent.CloseComponent();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(160, "\n        ");

            builder.OpenElement(161, "h4");
            builder.AddAttribute(162, ScopeAttribute);
            builder.AddContent(163, TranslateTxt("Supplier"));
            builder.CloseElement();
            builder.AddContent(164, " ");
            builder.OpenComponent<SearchSuppliers>(165);
            // The supplier picker is bound through its own SupplierIdValue and
            // SupplierIdValueChanged parameter pair. It sets SupplierId, which is null when no
            // supplier is chosen.
            builder.AddAttribute(166, "SupplierIdValue", ReportParameters.SupplierId);
            builder.AddAttribute(167, "SupplierIdValueChanged",
                EventCallback.Factory.Create<int?>(this, new Action<int?>(value => ReportParameters.SupplierId = value)));
            builder.CloseComponent();
            builder.AddMarkupContent(168, "\n        ");

            builder.OpenElement(169, "h4");
            builder.AddAttribute(170, ScopeAttribute);
            builder.AddContent(171, TranslateTxt("Period"));
            builder.CloseElement();
            builder.AddMarkupContent(172, "\n        ");

            // The range picker writes its start and end dates into DateFrom and DateTo as separate
            // non-nullable DateTime values, shown in DateFormat. Each end of the range is bound on
            // its own.
            builder.OpenComponent<SfDateRangePicker<DateTime>>(173);
            builder.AddAttribute(174, "Format", DateFormat);
            builder.AddAttribute(175, "StartDate", ReportParameters.DateFrom);
            builder.AddAttribute(176, "StartDateChanged",
                EventCallback.Factory.Create<DateTime>(this, new Action<DateTime>(value => ReportParameters.DateFrom = value)));
            builder.AddAttribute(177, "StartDateExpression", (Expression<Func<DateTime>>)(() => ReportParameters.DateFrom));
            builder.AddAttribute(178, "EndDate", ReportParameters.DateTo);
            builder.AddAttribute(179, "EndDateChanged",
                EventCallback.Factory.Create<DateTime>(this, new Action<DateTime>(value => ReportParameters.DateTo = value)));
            builder.AddAttribute(180, "EndDateExpression", (Expression<Func<DateTime>>)(() => ReportParameters.DateTo));
            builder.CloseComponent();
            builder.AddMarkupContent(181, "\n        ");

            builder.OpenComponent<SfButton>(182);
            builder.AddAttribute(183, "IsPrimary", true);
            builder.AddAttribute(184, "class", "w-100 mt-3");
            // Filter is wrapped as a Func<Task>, so the button awaits it and the page re-renders
            // after it finishes. The MouseEventArgs are not passed on to Filter.
            builder.AddAttribute(185, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(Filter)));
            builder.AddAttribute(186, "ChildContent", (RenderFragment)(buttonContent =>
            {
                buttonContent.AddContent(187, "Filter");
            }));
            builder.CloseComponent();
        }
    }
}
#pragma warning restore 1591
