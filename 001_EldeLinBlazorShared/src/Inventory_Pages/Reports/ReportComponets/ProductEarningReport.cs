/*
 * Builds a product earning report page by writing the Blazor render tree by hand: a loading
 * spinner, a header with print and Excel export actions, a paged data grid, a side panel of
 * filters and a product history modal. ReportParameters is the state shared by all of them. The
 * filter controls write into it, and the print, export and grid data adaptor components all
 * receive that same object and the same report URL. IsLoading is set by the spinner and by the
 * adaptor's callback, and it disables the Filter button. Nothing past the spinner renders until
 * PDictionary is set, and the grid renders only while Render is true.
 */
using EldeLin.Blazor.Shared.Components.ReportComponents.FilterComponents;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using EldeLin.Blazor.Shared.helper;
using Syncfusion.PdfExport;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Components.Utilities;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Spinner;
using System;
using System.Collections.Generic;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Reports.ReportComponets
{
    public class ProductEarningReport : ProductEarningReportBase
    {
        #region Services
        [Inject] NavigationManager NavigationManager { get; set; }
        #endregion

        /// <summary>
        /// The print, Excel export and grid adaptor components all take this one endpoint, so what
        /// is printed, exported and shown comes from the same query.
        /// </summary>
        private const string ReportUrl = "api/InventoryReports/ProductEarningReport";

        /// <summary>
        /// Every visible label goes through this lookup on PDictionary, using the English text as
        /// the key.
        /// </summary>
        private string Text(string key) => DictionaryExtension.GetValueOrDefault(PDictionary, key);

        /// <summary>
        /// Re-evaluated on each access from the active company; for example, DecimalPlaces 2 gives
        /// "N2", so 1500 shows as 1,500.00 under an en-US culture.
        /// </summary>
        private string MoneyFormat => $"N{SharedAuthService.ActiveCompany.DecimalPlaces}";

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The spinner is emitted before the PDictionary check, so loading can still be shown
            // while the texts are not yet available.
            builder.OpenComponent<SfSpinner>(0);
            builder.AddAttribute(1, "CssClass", "loading");
            builder.AddAttribute(2, "Visible", IsLoading);
            builder.AddAttribute(3, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => IsLoading = value));
            builder.CloseComponent();

            // The header, grid, filters and modal all take labels from PDictionary, so rendering
            // stops here until it exists.
            if (PDictionary == null)
                return;

            builder.OpenComponent<ReportHeader>(4);
            builder.AddAttribute(5, "Title", Text("Product Earning Report"));
            builder.AddAttribute(6, "ChildContent", (RenderFragment)RenderHeaderActions);
            builder.CloseComponent();

            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "row");

            builder.OpenElement(9, "div");
            // On small screens order-2 places the grid after the side panel; from md up it comes
            // first and takes 10 of 12 columns.
            builder.AddAttribute(10, "class", "col-12 col-md-10 order-2 order-md-1");
            // While Render is false the column div stays empty and no grid or data request is
            // created.
            if (Render)
            {
                builder.OpenComponent<SfGrid<ProductEarningReportView>>(11);
                builder.AddAttribute(12, "Width", "auto");
                builder.AddAttribute(13, "EnableAltRow", true);
                builder.AddAttribute(14, "AllowResizing", true);
                builder.AddAttribute(15, "AllowPaging", true);
                builder.AddAttribute(16, "ShowColumnChooser", true);
                builder.AddAttribute(17, "AllowSorting", true);
                builder.AddAttribute(18, "Toolbar", new string[] { "ColumnChooser" });
                builder.AddAttribute(19, "EnableAdaptiveUI", true);
                builder.AddAttribute(20, "AdaptiveUIMode", AdaptiveMode.Mobile);
                // On mobile-sized screens each record's cells are stacked vertically instead of in
                // one horizontal row.
                builder.AddAttribute(21, "RowRenderingMode", RowDirection.Vertical);
                builder.AddAttribute(22, "ChildContent", (RenderFragment)RenderGridContent);
                // Grid is captured here so the Excel export in the header can reach the rendered
                // grid.
                builder.AddComponentReferenceCapture(23, reference => Grid = (SfGrid<ProductEarningReportView>)reference);
                builder.CloseComponent();
            }
            builder.CloseElement();

            builder.OpenComponent<SidePanel>(24);
            builder.AddAttribute(25, "ChildContent", (RenderFragment)RenderFilters);
            builder.CloseComponent();

            builder.CloseElement();

            // The modal sits outside the row layout, and its reference is kept in
            // ProductHistoryModal for the base class to use.
            builder.OpenComponent<ProductHistoryComponentV2<ViewModels.InventoryQuavoto.ProductForSearch>>(26);
            builder.AddAttribute(27, "OnProductSelected", EventCallback.Factory.Create(this, ProductHistoryClosed));
            builder.AddComponentReferenceCapture(28, reference => ProductHistoryModal = (ProductHistoryComponentV2<ViewModels.InventoryQuavoto.ProductForSearch>)reference);
            builder.CloseComponent();
        }

        private void RenderHeaderActions(RenderTreeBuilder builder)
        {
            builder.OpenComponent<PrintReport>(0);
            builder.AddAttribute(1, "ObjectPatameter", ReportParameters);
            builder.AddAttribute(2, "URL", ReportUrl);
            builder.CloseComponent();

            builder.OpenComponent<ExcelExport<ProductEarningReportView>>(3);
            builder.AddAttribute(4, "URL", ReportUrl);
            builder.AddAttribute(5, "ObjectPatameter", ReportParameters);
            builder.AddAttribute(6, "FileName", "ProductEarningReport");
            // A delegate is passed rather than Grid itself: on the first render the header is
            // built before the grid's reference is captured, so the export reads Grid only when it
            // runs.
            builder.AddAttribute(7, "GetGrid", new Func<SfGrid<ProductEarningReportView>>(() => Grid));
            builder.CloseComponent();
        }

        private void RenderGridContent(RenderTreeBuilder builder)
        {
            // The grid fetches data through a custom adaptor; CustomAdapterV2 receives the report
            // parameters and URL and reports its loading state back into IsLoading.
            builder.OpenComponent<SfDataManager>(0);
            builder.AddAttribute(1, "Adaptor", Adaptors.CustomAdaptor);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(adaptorBuilder =>
            {
                adaptorBuilder.OpenComponent<CustomAdapterV2<ProductEarningReportView>>(0);
                adaptorBuilder.AddAttribute(1, "ObjectPatameter", ReportParameters);
                adaptorBuilder.AddAttribute(2, "URl", ReportUrl);
                adaptorBuilder.AddAttribute(3, "IsLoadingChanged", EventCallback.Factory.Create<bool>(this, e => IsLoading = e));
                adaptorBuilder.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenComponent<GridPageSettings>(3);
            // The pager shows 5 page numbers at a time; rows default to 20 per page, and the user
            // can choose from the listed sizes.
            builder.AddAttribute(4, "PageCount", 5);
            builder.AddAttribute(5, "PageSize", 20);
            builder.AddAttribute(6, "PageSizes", new string[] { "5", "10", "20", "50" });
            builder.CloseComponent();

            builder.OpenComponent<GridColumns>(7);
            builder.AddAttribute(8, "ChildContent", (RenderFragment)RenderColumns);
            builder.CloseComponent();
        }

        private void RenderColumns(RenderTreeBuilder builder)
        {
            // Each field string must match a ProductEarningReportView property name exactly as it
            // is spelled there, since the grid binds and sorts by it.
            AddColumn(builder, "SKU", Text("SKU"));
            AddColumn(builder, "ProductName", Text("Product Name"));
            AddColumn(builder, "Unit", Text("Unit"));
            AddColumn(builder, "Qty", Text("Qty Sold"));
            AddColumn(builder, "Sales", Text("Sales"), template: MoneyTemplate(row => row.Sales.ToString(MoneyFormat)));
            AddColumn(builder, "CostOfSales", Text("Cost Of Sales"), template: MoneyTemplate(row => row.CostOfSales.ToString(MoneyFormat)));
            // Profit and the cost and sale percentage columns have sorting turned off; the other
            // value columns keep the grid default.
            AddColumn(builder, "Profit", Text("Profit"), allowSorting: false, template: MoneyTemplate(row => row.Profit.ToString(MoneyFormat)));
            AddColumn(builder, "CostProfitPercentage", Text("% Cost Profit"), allowSorting: false, template: PercentTemplate(row => row.CostProfitPercentage.ToString("N2"), "%"));
            AddColumn(builder, "SaleProfitPercentage", Text("% Sale Profit"), allowSorting: false, template: PercentTemplate(row => row.SaleProfitPercentage.ToString("N2"), "%"));
            AddColumn(builder, "TotalProfitPercantage", Text("% Total Profit"), template: PercentTemplate(row => row.TotalProfitPercantage.ToString("N2"), "%"));
            AddColumn(builder, "Tax", Text("Tax"), template: MoneyTemplate(row => row.Tax.ToString(MoneyFormat)));
            // Hidden at first but still offered in the column chooser; its suffix is null, so no
            // percent sign is appended.
            AddColumn(builder, "ProductMovementPercantage", Text("% Product Movement"), visible: false, template: PercentTemplate(row => row.ProductMovementPercantage.ToString("N2"), null));

            // An unbound column of 40 pixels that holds only the history button and is left out of
            // the column chooser.
            builder.OpenComponent<GridColumn>(10);
            builder.AddAttribute(11, "AllowEditing", false);
            builder.AddAttribute(12, "MinWidth", "40");
            builder.AddAttribute(13, "Width", "40");
            builder.AddAttribute(14, "ShowInColumnChooser", false);
            builder.AddAttribute(15, "Template", HistoryButtonTemplate);
            builder.CloseComponent();
        }

        /// <summary>
        /// Adds one bound column; AllowSorting, Visible and Template are written only when they
        /// differ from the defaults, so otherwise the grid's own defaults apply. Every call reuses
        /// sequence numbers 0 to 5 under the same parent, and the columns are always emitted in the
        /// same order.
        /// </summary>
        private static void AddColumn(RenderTreeBuilder builder, string field, string headerText, bool allowSorting = true, bool visible = true, RenderFragment<object> template = null)
        {
            builder.OpenComponent<GridColumn>(0);
            builder.AddAttribute(1, "Field", field);
            if (!allowSorting)
                builder.AddAttribute(2, "AllowSorting", false);
            builder.AddAttribute(3, "HeaderText", headerText);
            if (!visible)
                builder.AddAttribute(4, "Visible", false);
            if (template != null)
                builder.AddAttribute(5, "Template", template);
            builder.CloseComponent();
        }

        /// <summary>
        /// The template's context arrives as object and is cast back to a row; if it is not a row,
        /// the span holds just a space and the currency name. For example, Sales 1500 with two
        /// decimal places renders as 1,500.00, a space and the currency name.
        /// </summary>
        private RenderFragment<object> MoneyTemplate(Func<ProductEarningReportView, string> format) => context => builder =>
        {
            var row = context as ProductEarningReportView;
            builder.OpenElement(0, "span");
            builder.AddContent(1, row != null ? format(row) : null);
            builder.AddContent(2, " ");
            builder.AddContent(3, SharedAuthService.ActiveCompany.CurrencyName);
            builder.CloseElement();
        };

        /// <summary>
        /// Static because it reads no instance state; a row value of 12.5 with suffix "%" renders
        /// as 12.50%.
        /// </summary>
        private static RenderFragment<object> PercentTemplate(Func<ProductEarningReportView, string> format, string suffix) => context => builder =>
        {
            var row = context as ProductEarningReportView;
            builder.OpenElement(0, "span");
            builder.AddContent(1, row != null ? format(row) : null);
            if (suffix != null)
                builder.AddContent(2, suffix);
            builder.CloseElement();
        };

        private RenderFragment<object> HistoryButtonTemplate => context => builder =>
        {
            var detail = context as ProductEarningReportView;
            builder.OpenElement(0, "button");
            // A null or non-row context passes product id 0 to ShowProductHistory.
            builder.AddAttribute(1, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ShowProductHistory(detail?.ProductId ?? 0)));
            builder.AddAttribute(2, "class", "fa-solid fa-clock-rotate-left");
            builder.AddAttribute(3, "style", "border: none;");
            builder.CloseElement();
        };

        /// <summary>
        /// Each filter control writes its selection straight into ReportParameters through its
        /// Changed callback, and a list of display texts is kept beside each id list.
        /// </summary>
        private void RenderFilters(RenderTreeBuilder builder)
        {
            builder.OpenComponent<InputField>(0);
            builder.AddAttribute(1, "Title", Text("Products"));
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(productsBuilder =>
            {
                productsBuilder.OpenComponent<ProductMultiSelection>(0);
                // Products are held as int ids, while locations below use short ids, matching the
                // callback types.
                productsBuilder.AddAttribute(1, "Products", ReportParameters.ProductsId);
                productsBuilder.AddAttribute(2, "ProductsChanged", EventCallback.Factory.Create<List<int>>(this, value => ReportParameters.ProductsId = value));
                productsBuilder.AddAttribute(3, "ProductsDisplay", ReportParameters.ProductsIdDisplay);
                productsBuilder.AddAttribute(4, "ProductsDisplayChanged", EventCallback.Factory.Create<List<string>>(this, value => ReportParameters.ProductsIdDisplay = value));
                productsBuilder.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenComponent<InputField>(3);
            builder.AddAttribute(4, "Title", Text("Location"));
            builder.AddAttribute(5, "ChildContent", (RenderFragment)(locationsBuilder =>
            {
                locationsBuilder.OpenComponent<LocationMultiSelection>(0);
                locationsBuilder.AddAttribute(1, "Locations", ReportParameters.LocationsId);
                locationsBuilder.AddAttribute(2, "LocationsChanged", EventCallback.Factory.Create<List<short>>(this, value => ReportParameters.LocationsId = value));
                locationsBuilder.AddAttribute(3, "LocationsDisplay", ReportParameters.LocationsIdDisplay);
                locationsBuilder.AddAttribute(4, "LocationsDisplayChanged", EventCallback.Factory.Create<List<string>>(this, value => ReportParameters.LocationsIdDisplay = value));
                locationsBuilder.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenComponent<InputField>(6);
            builder.AddAttribute(7, "Title", Text("Period"));
            builder.AddAttribute(8, "ChildContent", (RenderFragment)(periodBuilder =>
            {
                periodBuilder.OpenComponent<SfDateRangePicker<DateTime>>(0);
                periodBuilder.AddAttribute(1, "Format", DateFormat);
                periodBuilder.AddAttribute(2, "StartDate", ReportParameters.DateFrom);
                periodBuilder.AddAttribute(3, "StartDateChanged", EventCallback.Factory.Create<DateTime>(this, value => ReportParameters.DateFrom = value));
                // The expression attributes identify the bound DateFrom and DateTo members, as
                // Blazor's bind pattern does for inputs that take part in form validation.
                periodBuilder.AddAttribute(4, "StartDateExpression", (System.Linq.Expressions.Expression<Func<DateTime>>)(() => ReportParameters.DateFrom));
                periodBuilder.AddAttribute(5, "EndDate", ReportParameters.DateTo);
                periodBuilder.AddAttribute(6, "EndDateChanged", EventCallback.Factory.Create<DateTime>(this, value => ReportParameters.DateTo = value));
                periodBuilder.AddAttribute(7, "EndDateExpression", (System.Linq.Expressions.Expression<Func<DateTime>>)(() => ReportParameters.DateTo));
                periodBuilder.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenComponent<SfButton>(9);
            builder.AddAttribute(10, "IsPrimary", true);
            builder.AddAttribute(11, "class", "w-100 mt-3");
            // Filter runs with the current ReportParameters once the user has finished choosing
            // values.
            builder.AddAttribute(12, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Filter));
            // While data is loading the button is disabled, so a new query cannot be started
            // during a running one.
            builder.AddAttribute(13, "Disabled", IsLoading);
            builder.AddAttribute(14, "ChildContent", (RenderFragment)(buttonBuilder => buttonBuilder.AddContent(0, Text("Filter"))));
            builder.CloseComponent();
        }
    }
}
