/*
 * Renders a live sales page for point-of-sale shifts. The user picks an active shift, loads
 * per-category sales and returns for it, and can double-click a category to see per-product
 * figures in a modal dialog. OnInitializedAsync loads the shift list, the company currency format
 * and the label dictionary, then sets IsRender so the page body can be built. BuildRenderTree
 * builds the page by hand through BuildPage and its card, grid and dialog helpers, which only read
 * fields. RetrieveListOfsales fills CategorySalesData and the two total strings for
 * SelectShiftValue, and RetrieveListOfCategoriesProducts fills MoreSalesGridData for that shift
 * and the clicked category row before opening the dialog.
 */
namespace EldeLin.Blazor.Shared.PointofSales
{
    using Blazor.Shared.helper;
    using Blazor.Shared.Services.Contracts;
    using Blazor.Shared.Services.POSServices;
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Rendering;
    using EldeLin.Blazor.Shared.Components;
    using EldeLin.Blazor.Shared.Components.Layouts;
    using EldeLin.Blazor.Shared.Components.Utilities;
    using EldeLin.Blazor.Shared.helper;
    using EldeLin.Blazor.Shared.ViewModels.POS;
    using Microsoft.AspNetCore.Authorization;
    using Syncfusion.Blazor.Cards;
    using Syncfusion.Blazor.DropDowns;
    using Syncfusion.Blazor.Grids;
    using Syncfusion.Blazor.Navigations;
    using Syncfusion.Blazor.Popups;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Threading.Tasks;
    using GridTextAlign = Syncfusion.Blazor.Grids.TextAlign;
    using MouseEventArgs = Microsoft.AspNetCore.Components.Web.MouseEventArgs;

    /// <summary>
    /// Only authenticated users can reach the page. It is served at /PosLiveSales inside
    /// PointofSalesLayout.
    /// </summary>
    [Authorize]
    [Layout(typeof(PointofSalesLayout))]
    [Route("/PosLiveSales")]
    public class PosLiveSales : ComponentBase
    {
        /// <summary>
        /// Raw stylesheet that BuildRenderTree appends after the page content. The builders below
        /// use its title, button, download-button, sales-table, sales-card and description classes,
        /// plus the tg table classes: tg-ein6 for the totals header, tg-r7kh for the label cells
        /// and tg-baqh for the value cells.
        /// </summary>
        private const string PageStyle = "<style>\n    .shift-title {\n        padding: 0 0 0.5rem 0;\n        font-weight: bold;\n        font-size: 1.6rem;\n    }\n\n    .blue-button {\n        background-color: #2699FB;\n        color: white;\n        border: none;\n        font-size: 1.2rem;\n        padding: 0.8rem 0.8rem;\n        box-shadow: 0px 3px 6px #00000029;\n        border-radius: 0.6rem;\n        font-weight: bold;\n        text-decoration: none;\n    }\n\n        .blue-button:hover {\n            background-color: #0062b5;\n            color: white !important\n        }\n\n    .e-card .e-card-header .e-card-header-caption .e-card-header-title {\n        font-size: 1.7rem;\n        font-weight: normal;\n        line-height: 1.5;\n        font-weight: bold;\n    }\n\n    .button {\n        background-color: #ffcc00;\n        color: black;\n        border: none;\n        font-size: 2rem;\n        padding: 0.8rem 0.8rem;\n        box-shadow: 0px 3px 6px #00000029;\n        border-radius: 0.6rem;\n        font-weight: bold;\n        text-decoration: none;\n    }\n\n\n    .download-button {\n        background-color: forestgreen;\n        color: white;\n        font-size: 1.7rem;\n    }\n\n    .e-card .e-card-actions button, .e-card .e-card-actions a {\n        border: none;\n        font-size: 2rem;\n        padding: 0.8rem 0.8rem;\n        box-shadow: 0px 3px 6px #00000029;\n        border-radius: 0.6rem;\n        font-weight: bold;\n        text-decoration: none;\n        background-color: forestgreen;\n        color: white;\n        font-size: 1.7rem;\n    }\n\n    .title {\n        font-weight: bold;\n        color: #606060;\n    }\n\n    .sales-table {\n        width: 30rem;\n        margin-left: 12px;\n    }\n\n    .sales-card {\n        height: 16rem;\n        display: flex;\n        align-items: center;\n        justify-content: center;\n        background: white;\n    }\n\n    .tg {\n        border-collapse: collapse;\n        border-spacing: 0;\n    }\n\n        .tg td {\n            border-color: black;\n            border-style: solid;\n            border-width: 1px;\n            font-family: Arial, sans-serif;\n            font-size: 14px;\n            overflow: hidden;\n            padding: 10px 5px;\n            word-break: normal;\n        }\n\n        .tg th {\n            border-color: black;\n            border-style: solid;\n            border-width: 1px;\n            font-family: Arial, sans-serif;\n            font-size: 14px;\n            font-weight: normal;\n            overflow: hidden;\n            padding: 10px 5px;\n            word-break: normal;\n        }\n\n        .tg .tg-baqh {\n            text-align: center;\n            vertical-align: top\n        }\n\n        .tg .tg-ein6 {\n            background-color: #fce5f0;\n            font-weight: bold;\n            text-align: center;\n            vertical-align: top\n        }\n\n        .tg .tg-r7kh {\n            background-color: #fce5f0;\n            text-align: center;\n            vertical-align: top\n        }\n\n    .center-screen {\n        display: flex;\n        justify-content: center;\n        align-items: center;\n        text-align: center;\n        min-height: 60vh;\n        font-size: 1.75rem;\n        font-weight: bold;\n    }\n\n    .e-ddl.e-input-group .e-input-value, .e-ddl.e-input-group .e-input-value:focus {\n        padding: 6px !important;\n    }\n\n    .description {\n        font-size: 1.4rem;\n        color: #606060;\n        text-align: right;\n    }\n</style>";

        /// <summary>
        /// The More Details button navigates through this injected instance.
        /// </summary>
        [Inject] private NavigationManager Navigation { get; set; }
        /// <summary>
        /// Only ListOfCategoriesProducts touches this list, and only to reset it when it or
        /// ActiveShifts is null.
        /// </summary>
        public List<ProductCategoryView> ProductCategories { get; set; } = new List<ProductCategoryView>();
        /// <summary>
        /// Data source of the shift drop-down, filled by ListOfCategoriesProducts.
        /// </summary>
        public List<ShiftFundsView> ActiveShifts { get; set; } = new List<ShiftFundsView>();
        /// <summary>
        /// Id of the chosen shift, written by the drop-down's ValueChanged callback. Every check in
        /// this class tests for a value greater than zero, so the initial -1, or any zero or
        /// negative value, counts as no shift chosen.
        /// </summary>
        public int SelectShiftValue { get; set; } = -1;
        /// <summary>
        /// Starts as a bare instance that is not part of the render tree. The reference capture in
        /// BuildProductsDialog swaps in the grid actually rendered inside the dialog.
        /// </summary>
        public SfGrid<PosLiveSalesView> SalesGrid { get; set; } = new SfGrid<PosLiveSalesView>();
        public string ProductsURL { get; set; } = string.Empty;
        /// <summary>
        /// Category rows for the main grid. PosLivesalesView and PosLiveSalesView differ only by
        /// letter case, so they are two distinct types: this one holds category rows and the other
        /// holds product rows.
        /// </summary>
        public List<PosLivesalesView> CategorySalesData { get; set; } = new List<PosLivesalesView>();
        /// <summary>
        /// Holds a placeholder until BuildCategorySalesGrid first renders the grid and its
        /// reference capture replaces it.
        /// </summary>
        public SfGrid<PosLivesalesView> CategorySalesGrid { get; set; } = new SfGrid<PosLivesalesView>();
        /// <summary>
        /// DecimalPlacesString is used as the numeric format string for every amount on the page,
        /// and CurrencyName is appended after a space. Until OnInitializedAsync replaces it, this
        /// default instance is in place.
        /// </summary>
        public CompanyCurrencyView CurrencyFormat { get; set; } = new CompanyCurrencyView();

        /// <summary>
        /// Gates both the totals card and the category grid. Once RetrieveListOfsales sets it true,
        /// nothing in this class sets it back to false.
        /// </summary>
        public bool ShowProducts { get; set; }

        /// <summary>
        /// Labels keyed by their English text. Most builders read it with the indexer, which throws
        /// KeyNotFoundException for a missing key. The breadcrumb and title go through
        /// DictionaryExtension.GetValueOrDefault instead.
        /// </summary>
        public Dictionary<string, string> langDictionary { get; set; } = new Dictionary<string, string>();

        /// <summary>
        /// Product rows for the dialog grid, replaced on each category double-click.
        /// </summary>
        public List<PosLiveSalesView> MoreSalesGridData { get; set; } = new List<PosLiveSalesView>();

        /// <summary>
        /// Bound to the dialog's Visible parameter. RetrieveListOfCategoriesProducts sets it true;
        /// the Close button and the dialog's own VisibleChanged callback set it false.
        /// </summary>
        public bool ShowProductsDialogBox { get; set; }

        /// <summary>
        /// Preformatted sum of the Sales column for the last successful retrieval. It is empty
        /// until then.
        /// </summary>
        public string TotalSales { get; set; } = string.Empty;

        /// <summary>
        /// Preformatted sum of the Returns column. It is filled together with TotalSales.
        /// </summary>
        public string TotalReturns { get; set; } = string.Empty;
        /// <summary>
        /// Stays false until all three loads in OnInitializedAsync have finished. BuildRenderTree
        /// checks it before building the page body.
        /// </summary>
        public bool IsRender { get; set; }

        [Inject] public NavigationManager NavigationManager { get; set; }
        /// <summary>
        /// Supplies the active shifts, the company currency, the per-category sales and the
        /// per-product details.
        /// </summary>
        [Inject] public PosLiveSalesService posLiveSalesService { get; set; }
        [Inject] public IDictionaryService dictionaryService { get; set; }
        [Inject] public LanguageHelper _languageHelper { get; set; }
        [Inject] public IAuthService authService1 { get; set; }
        /// <summary>
        /// Blazor renders once when this method first awaits an incomplete task and again when it
        /// completes. During that first render IsRender is still false, so BuildPage, whose indexer
        /// lookups need the loaded langDictionary and CurrencyFormat, is skipped. Setting IsRender
        /// only after the dictionary load is what keeps those lookups from running against the
        /// empty initial dictionary.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {

            await ListOfCategoriesProducts();
            CurrencyFormat = await posLiveSalesService.GetCompanyCurrrency();
            // Requests the dictionary with the same screen number that BuildRenderTree passes as
            // Screenid.
            langDictionary = await dictionaryService.GetDictionary(253);
            IsRender = true;
        }
        /// <summary>
        /// Fetches only the active shifts, despite also guarding ProductCategories. The results are
        /// appended to the existing list rather than replacing it, so a second call would list
        /// every shift twice. In this class only OnInitializedAsync calls it.
        /// </summary>
        public async Task ListOfCategoriesProducts()
        {
            // If either list is null, both are replaced with empty lists, so a list that was not
            // null also loses its contents.
            if (ProductCategories == null || this.ActiveShifts == null)
            {
                this.ProductCategories = new List<ProductCategoryView>();
                this.ActiveShifts = new List<ShiftFundsView>();

            }

            // This local shadows the property, so the next line needs this. to append to the
            // property.
            var ActiveShifts = await posLiveSalesService.GetActiveShifts();

            this.ActiveShifts.AddRange(ActiveShifts);
        }
        /// <summary>
        /// Bound to both the top Refresh button and the Retrieve button in the shift card's footer.
        /// Both callbacks are created with this component as receiver, so Blazor re-renders the
        /// page after the returned task completes. That render is what shows the totals card and
        /// the grid.
        /// </summary>
        public async Task RetrieveListOfsales()
        {
            // Guards against the grid reference having been set to null, so the Refresh call below
            // has an instance to work on.
            if (this.CategorySalesGrid == null)
            {
                this.CategorySalesGrid = new SfGrid<PosLivesalesView>(); // Initialize if null
            }
            try
            {
                // Only a positive shift id is sent to the service. With -1 or 0 the whole block is
                // skipped, but ShowProducts is still set true below, so the totals card and grid
                // appear with whatever values the fields already held.
                if (SelectShiftValue > 0)
                {
                    var Products = await posLiveSalesService.GetSales(SelectShiftValue);

                    // A fresh list rather than clearing the old one, so the grid's DataSource
                    // parameter receives a new reference on the next render.
                    this.CategorySalesData = new List<PosLivesalesView>();

                    this.CategorySalesData.AddRange(Products);

                    // Both totals use the currency's format string. For example, rows with Sales
                    // of 120.5 and 79.5 sum to 200, which a format string of "N2" turns into
                    // "200.00". An empty result sums to 0 and shows as a formatted zero.
                    TotalSales = Products.Sum(v => v.Sales).ToString(CurrencyFormat.DecimalPlacesString);
                    TotalReturns = Products.Sum(v => v.Returns).ToString(CurrencyFormat.DecimalPlacesString);

                    // Until the category grid has been rendered once, CategorySalesGrid is still
                    // the unrendered placeholder. Any exception from refreshing it lands in the
                    // catch below.
                    if (this.CategorySalesGrid != null)
                    {
                        await this.CategorySalesGrid.Refresh();
                    }
                    await this.CategorySalesGrid.Refresh();

                    ShowProducts = true;
                }
            }
            catch (Exception)
            {

            }

            // Runs whether or not the try block succeeded. An exception from GetSales, the sums or
            // Refresh is swallowed, and the section is still shown with the previous data.
            this.ShowProducts = true;
        }
        /// <summary>
        /// Handles a double-click on a category row. RowData.Id comes from the hidden primary key
        /// column, and together with SelectShiftValue it selects the product details. The service
        /// call sits outside the try, so a failure there propagates out of the handler and the
        /// dialog stays closed.
        /// </summary>
        public async Task RetrieveListOfCategoriesProducts(RecordDoubleClickEventArgs<PosLivesalesView> recordClickEventArgs)
        {
            MoreSalesGridData = await posLiveSalesService.GetLiveSalesDetails(SelectShiftValue, recordClickEventArgs.RowData.Id);


            // Queues a render so the dialog grid receives the new MoreSalesGridData as its
            // DataSource before Refresh is called.
            StateHasChanged();
            try
            {
                if (this.SalesGrid == null)
                {
                    this.SalesGrid = new SfGrid<PosLiveSalesView>(); // Initialize if null
                }


                // SalesGrid is the placeholder until the dialog grid has rendered and been
                // captured. Any exception here is swallowed and the dialog still opens.
                await this.SalesGrid.Refresh();
            }
            catch (Exception)
            {

            }
            // The page re-renders after this handler's task completes, and that render passes
            // Visible true to the dialog.
            this.ShowProductsDialogBox = true;
        }

        /// <summary>
        /// Each integer passed to the builder is a sequence number that Blazor's diffing uses to
        /// match frames between renders. A call site must keep the same number, and numbers must
        /// stay unique within one builder, or updates can hit the wrong frame. The Perm child
        /// content receives a dictionary named perms, which the page does not read.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<ScreenExplantionComp>(0);
            builder.AddAttribute(1, "Screenid", 253);
            builder.AddAttribute(2, "Customid", (int?)335);
            builder.AddAttribute(3, "CallerId", 5);
            builder.CloseComponent();
            builder.AddMarkupContent(4, "\n");
            builder.OpenComponent<Perm>(5);
            builder.AddAttribute(6, "Redirect", true);
            builder.AddAttribute(7, "RedirectRoute", "/");
            builder.AddAttribute(8, "ScreenCode", "RGTXB");
            builder.AddAttribute(9, "ChildContent", (RenderFragment<Dictionary<string, string>>)(perms => content =>
            {
                // Until the loads finish, the Perm content renders nothing.
                if (IsRender)
                {
                    BuildPage(content);
                }
            }));
            builder.CloseComponent();
            // Appended after Perm closes, so the styles are emitted on every render, including
            // before IsRender is true.
            builder.AddMarkupContent(296, PageStyle);
        }

        /// <summary>
        /// Called only from Perm's child content. It lays out a section with a header row
        /// (breadcrumb, title and the two buttons), a description line, a row of cards, and the
        /// category grid once ShowProducts is set. The dialog follows after the section.
        /// </summary>
        private void BuildPage(RenderTreeBuilder builder)
        {
            builder.OpenElement(10, "section");
            builder.AddAttribute(11, "class", "d-flex flex-column gap-3");

            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "class", " d-flex justify-content-between");
            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "class", "d-flex flex-column gap-1");
            builder.OpenComponent<SfBreadcrumb>(16);
            builder.AddAttribute(17, "OverflowMode", BreadcrumbOverflowMode.None);
            builder.AddAttribute(18, "ChildContent", (RenderFragment)(crumbs =>
            {
                crumbs.OpenComponent<BreadcrumbItems>(19);
                crumbs.AddAttribute(20, "ChildContent", (RenderFragment)(items =>
                {
                    items.OpenComponent<BreadcrumbItem>(21);
                    // The Home crumb uses a fixed Arabic label when the language is right-to-left
                    // and "Home" otherwise. The second crumb's text comes from langDictionary.
                    items.AddAttribute(22, "Text", _languageHelper.IsRTL ? "الصفحة الرئسية" : "Home");
                    items.AddAttribute(23, "IconCss", "e-icons e-home");
                    items.AddAttribute(24, "Url", "/");
                    items.CloseComponent();
                    items.OpenComponent<BreadcrumbItem>(26);
                    items.AddAttribute(27, "Text", DictionaryExtension.GetValueOrDefault(langDictionary, "Point-of-Sales Live Sales"));
                    items.AddAttribute(28, "Url", "./PosLiveSales");
                    items.CloseComponent();
                }));
                crumbs.CloseComponent();
            }));
            builder.CloseComponent();
            builder.OpenComponent<Title>(30);
            builder.AddAttribute(31, "ChildContent", (RenderFragment)(title =>
            {
                title.OpenElement(32, "h1");
                title.AddAttribute(33, "class", "title");
                title.AddContent(34, DictionaryExtension.GetValueOrDefault(langDictionary, "Point-of-Sales Live Sales"));
                title.CloseElement();
            }));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(36, "div");
            builder.AddAttribute(37, "class", "d-flex justify-content-between gap-3");
            builder.OpenElement(38, "button");
            builder.AddAttribute(39, "class", "button download-button");
            builder.AddAttribute(40, "style", "height: 4rem; padding: 1px 14px;");
            // Runs the same handler as the card's Retrieve button, but this button is shown even
            // when no shift is selected.
            builder.AddAttribute(41, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, RetrieveListOfsales));
            builder.AddMarkupContent(42, "<i class=\"fa-solid fa-refresh \" aria-hidden=\"true\" style=\"padding: 0 8px 0 1px;\"></i> ");
            builder.AddContent(43, langDictionary["Refresh"]);
            builder.CloseElement();
            builder.OpenElement(45, "button");
            builder.AddAttribute(46, "class", "button download-button");
            builder.AddAttribute(47, "style", "background: #ffcc00; color: black; height: 4rem; padding: 1px 14px;");
            // Navigates with forceLoad and replace both false, which is client-side navigation
            // that adds a history entry. The relative URI resolves against the app's base URI.
            builder.AddAttribute(48, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Navigation.NavigateTo("PosLiveSalesDetails", false, false)));
            builder.AddMarkupContent(49, "<i class=\"fa-solid fa-info\" aria-hidden=\"true\" style=\"padding: 0 8px 0 1px;\"></i> ");
            builder.AddContent(50, langDictionary["More Details"]);
            builder.CloseElement();
            builder.AddMarkupContent(51, ".\n                ");
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(53, "div");
            builder.AddAttribute(54, "class", " d-flex justify-content-between");
            builder.OpenElement(55, "h3");
            builder.AddAttribute(56, "class", "title");
            builder.AddAttribute(57, "style", "font-weight: normal;");
            builder.AddContent(58, langDictionary["The following provides a convenient and efficient way to lookup live sales by category."]);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(60, "div");
            builder.AddAttribute(61, "class", "d-flex justify-content-between");
            builder.AddAttribute(62, "style", "padding-top: 2.5rem;");
            // The shift card is always shown. The totals card joins it in the same row once
            // ShowProducts is true.
            BuildShiftCard(builder);
            if (ShowProducts)
            {
                BuildTotalsCard(builder);
            }
            builder.CloseElement();

            if (ShowProducts)
            {
                BuildCategorySalesGrid(builder);
            }
            builder.CloseElement();

            // Built on every render, outside the section. Whether it is shown depends only on
            // ShowProductsDialogBox.
            BuildProductsDialog(builder);
        }

        /// <summary>
        /// Card holding the shift drop-down. Its footer shows the Retrieve button only after a
        /// shift has been chosen.
        /// </summary>
        private void BuildShiftCard(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfCard>(63);
            builder.AddAttribute(64, "ID", "BasicCard");
            builder.AddAttribute(65, "ChildContent", (RenderFragment)(card =>
            {
                card.OpenComponent<CardContent>(66);
                card.AddAttribute(67, "ChildContent", (RenderFragment)(cardContent =>
                {
                    cardContent.OpenElement(68, "label");
                    cardContent.AddAttribute(69, "class", "shift-title");
                    cardContent.AddContent(70, langDictionary["Select Shift:"]);
                    cardContent.CloseElement();
                    // The drop-down is typed by the int shift Id. The templates display
                    // SequenceName, and the field settings map text to SequenceName and value to Id.
                    cardContent.OpenComponent<SfDropDownList<int, ShiftFundsView>>(72);
                    // Lists ActiveShifts with contains-style filtering as the user types.
                    cardContent.AddAttribute(73, "DataSource", ActiveShifts);
                    cardContent.AddAttribute(74, "AllowFiltering", true);
                    cardContent.AddAttribute(75, "FilterType", Syncfusion.Blazor.DropDowns.FilterType.Contains);
                    cardContent.AddAttribute(76, "Placeholder", langDictionary["Select Active Shift From This List."]);
                    // Value, ValueChanged and ValueExpression together form the drop-down's
                    // two-way binding. ValueChanged writes SelectShiftValue, and because its
                    // receiver is this component, the page re-renders and the footer's shift check
                    // is evaluated again.
                    cardContent.AddAttribute(77, "Value", SelectShiftValue);
                    cardContent.AddAttribute(78, "ValueChanged", EventCallback.Factory.Create<int>(this, value => SelectShiftValue = value));
                    cardContent.AddAttribute(79, "ValueExpression", (Expression<Func<int>>)(() => SelectShiftValue));
                    cardContent.AddAttribute(80, "ChildContent", (RenderFragment)(dropDown =>
                    {
                        dropDown.OpenComponent<DropDownListTemplates<ShiftFundsView>>(81);
                        dropDown.AddAttribute(82, "ItemTemplate", (RenderFragment<ShiftFundsView>)(shift => item =>
                        {
                            item.OpenElement(83, "span");
                            item.AddContent(84, shift.SequenceName);
                            item.CloseElement();
                        }));
                        dropDown.AddAttribute(85, "ValueTemplate", (RenderFragment<ShiftFundsView>)(shift => item =>
                        {
                            item.OpenElement(86, "span");
                            item.AddContent(87, shift.SequenceName);
                            item.CloseElement();
                        }));
                        dropDown.CloseComponent();
                        dropDown.OpenComponent<DropDownListFieldSettings>(89);
                        dropDown.AddAttribute(90, "Text", "SequenceName");
                        dropDown.AddAttribute(91, "Value", "Id");
                        dropDown.CloseComponent();
                    }));
                    cardContent.CloseComponent();
                }));
                card.CloseComponent();
                card.OpenComponent<CardFooter>(93);
                card.AddAttribute(94, "ChildContent", (RenderFragment)(footer =>
                {
                    footer.OpenComponent<CardFooterContent>(95);
                    footer.AddAttribute(96, "ChildContent", (RenderFragment)(footerContent =>
                    {
                        // The Retrieve button appears only for a positive shift id, matching the
                        // check in RetrieveListOfsales.
                        if (SelectShiftValue > 0)
                        {
                            footerContent.OpenElement(97, "button");
                            footerContent.AddAttribute(98, "class", "button download-button");
                            footerContent.AddAttribute(99, "style", "padding: 14px; padding: 1px 14px;");
                            footerContent.AddAttribute(100, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, RetrieveListOfsales));
                            footerContent.AddMarkupContent(101, "<i class=\"fa-solid fa-search\" aria-hidden=\"true\" style=\"padding-right: 4px;\"></i> &nbsp;\n                                    ");
                            footerContent.AddContent(102, langDictionary["Retreive"]);
                            footerContent.CloseElement();
                        }
                    }));
                    footer.CloseComponent();
                }));
                card.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Two-column table. A header spans both columns; under it, one row holds the Sales and
        /// Returns labels and the next row holds TotalSales and TotalReturns, each followed by
        /// CurrencyName.
        /// </summary>
        private void BuildTotalsCard(RenderTreeBuilder builder)
        {
            builder.OpenElement(103, "div");
            builder.AddAttribute(104, "class", "sales-table");
            builder.OpenComponent<SfCard>(105);
            builder.AddAttribute(106, "ID", "BasicCard");
            builder.AddAttribute(107, "class", "sales-card");
            builder.AddAttribute(108, "ChildContent", (RenderFragment)(card =>
            {
                card.OpenComponent<CardContent>(109);
                card.AddAttribute(110, "ChildContent", (RenderFragment)(table =>
                {
                    table.OpenElement(111, "table");
                    table.AddAttribute(112, "class", "tg");
                    table.OpenElement(113, "thead");
                    table.OpenElement(114, "tr");
                    table.OpenElement(115, "th");
                    table.AddAttribute(116, "class", "tg-ein6");
                    table.AddAttribute(117, "colspan", "2");
                    table.AddContent(118, langDictionary["Total"]);
                    table.CloseElement();
                    table.CloseElement();
                    table.CloseElement();
                    table.OpenElement(120, "tbody");
                    table.OpenElement(121, "tr");
                    table.OpenElement(122, "td");
                    table.AddAttribute(123, "class", "tg-r7kh");
                    table.OpenElement(124, "span");
                    table.AddAttribute(125, "style", "font-weight:bold");
                    table.AddContent(126, langDictionary["Sales Amount"]);
                    table.CloseElement();
                    table.CloseElement();
                    table.OpenElement(128, "td");
                    table.AddAttribute(129, "class", "tg-r7kh");
                    table.OpenElement(130, "span");
                    table.AddAttribute(131, "style", "font-weight:bold");
                    table.AddContent(132, langDictionary["Returns Amount"]);
                    table.CloseElement();
                    table.CloseElement();
                    table.CloseElement();
                    table.OpenElement(134, "tr");
                    table.OpenElement(135, "td");
                    table.AddAttribute(136, "class", "tg-baqh");
                    // Shows the preformatted total, a space, then the currency name, for example
                    // "200.00" followed by the name.
                    table.AddContent(137, TotalSales);
                    table.AddContent(138, " ");
                    table.AddContent(139, CurrencyFormat.CurrencyName);
                    table.CloseElement();
                    table.OpenElement(141, "td");
                    table.AddAttribute(142, "class", "tg-baqh");
                    table.AddContent(143, TotalReturns);
                    table.AddContent(144, " ");
                    table.AddContent(145, CurrencyFormat.CurrencyName);
                    table.CloseElement();
                    table.CloseElement();
                    table.CloseElement();
                    table.CloseElement();
                }));
                card.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();
        }

        /// <summary>
        /// Heading, paged category grid and a hint line. The grid's double-click event feeds
        /// RetrieveListOfCategoriesProducts.
        /// </summary>
        private void BuildCategorySalesGrid(RenderTreeBuilder builder)
        {
            builder.OpenElement(146, "div");
            builder.AddAttribute(147, "class", "row-1");
            builder.AddAttribute(148, "style", "margin-top: 2rem;");
            builder.OpenElement(149, "div");
            builder.AddAttribute(150, "class", " d-flex justify-content-start");
            builder.AddMarkupContent(151, "<i class=\"fa-solid fa-area-chart\" aria-hidden=\"true\" style=\"font-size: 2rem; padding: 0 6px; padding-bottom: 10px;\"></i>\n                        ");
            builder.OpenElement(152, "h3");
            builder.AddAttribute(153, "class", "title");
            builder.AddContent(154, langDictionary["Sales:"]);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenComponent<SfGrid<PosLivesalesView>>(156);
            builder.AddAttribute(157, "DataSource", CategorySalesData);
            builder.AddAttribute(158, "Height", "100%");
            builder.AddAttribute(159, "AllowPaging", true);
            builder.AddAttribute(160, "ChildContent", (RenderFragment)(grid =>
            {
                grid.OpenComponent<GridEvents<PosLivesalesView>>(161);
                // This handler is the only way the products dialog gets opened.
                grid.AddAttribute(162, "OnRecordDoubleClick", EventCallback.Factory.Create<RecordDoubleClickEventArgs<PosLivesalesView>>(this, RetrieveListOfCategoriesProducts));
                grid.CloseComponent();
                grid.OpenComponent<GridPageSettings>(164);
                // Shows 18 categories per page.
                grid.AddAttribute(165, "PageSize", 18);
                grid.CloseComponent();
                grid.OpenComponent<GridColumns>(167);
                grid.AddAttribute(168, "ChildContent", (RenderFragment)(columns =>
                {
                    // Header text follows the reading direction: right-aligned for right-to-left
                    // languages, left-aligned otherwise. Cell text is always centered.
                    var headerAlign = _languageHelper.IsRTL ? GridTextAlign.Right : GridTextAlign.Left;

                    columns.OpenComponent<GridColumn>(169);
                    // Hidden, but it marks Id as the row key and is the value read from RowData.Id
                    // on double-click.
                    columns.AddAttribute(170, "Field", "Id");
                    columns.AddAttribute(171, "IsPrimaryKey", true);
                    columns.AddAttribute(172, "Visible", false);
                    columns.CloseComponent();

                    columns.OpenComponent<GridColumn>(174);
                    columns.AddAttribute(175, "Field", "CategoryName");
                    columns.AddAttribute(176, "HeaderTextAlign", headerAlign);
                    columns.AddAttribute(177, "TextAlign", GridTextAlign.Center);
                    columns.AddAttribute(178, "HeaderText", langDictionary["Category Name"]);
                    columns.CloseComponent();

                    columns.OpenComponent<GridColumn>(180);
                    columns.AddAttribute(181, "Field", "Sales");
                    columns.AddAttribute(182, "HeaderTextAlign", headerAlign);
                    columns.AddAttribute(183, "TextAlign", GridTextAlign.Center);
                    columns.AddAttribute(184, "HeaderText", langDictionary["Sales"]);
                    columns.AddAttribute(185, "Template", (RenderFragment<object>)(context => cell =>
                    {
                        // The template context is the row item. The as cast yields the typed row
                        // whose Sales value is formatted with the currency format and name.
                        var sale = context as PosLivesalesView;
                        cell.OpenElement(186, "h4");
                        cell.AddAttribute(187, "style", "font-weight: normal;");
                        cell.AddContent(188, sale.Sales.ToString(CurrencyFormat.DecimalPlacesString));
                        cell.AddContent(189, " ");
                        cell.AddContent(190, CurrencyFormat.CurrencyName);
                        cell.CloseElement();
                    }));
                    columns.CloseComponent();

                    columns.OpenComponent<GridColumn>(192);
                    columns.AddAttribute(193, "Field", "Returns");
                    columns.AddAttribute(194, "HeaderTextAlign", headerAlign);
                    columns.AddAttribute(195, "TextAlign", GridTextAlign.Center);
                    columns.AddAttribute(196, "HeaderText", langDictionary["Returns"]);
                    columns.AddAttribute(197, "Template", (RenderFragment<object>)(context => cell =>
                    {
                        // Same formatting as the Sales column, applied to Returns.
                        var sale = context as PosLivesalesView;
                        cell.OpenElement(198, "h4");
                        cell.AddAttribute(199, "style", "font-weight: normal;");
                        cell.AddContent(200, sale.Returns.ToString(CurrencyFormat.DecimalPlacesString));
                        cell.AddContent(201, " ");
                        cell.AddContent(202, CurrencyFormat.CurrencyName);
                        cell.CloseElement();
                    }));
                    columns.CloseComponent();
                }));
                grid.CloseComponent();
            }));
            // After each render this hands the rendered grid instance to CategorySalesGrid,
            // replacing the placeholder so that Refresh reaches the visible grid.
            builder.AddComponentReferenceCapture(203, value => CategorySalesGrid = (SfGrid<PosLivesalesView>)value);
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(205, "div");
            builder.AddAttribute(206, "class", "row-2");
            builder.OpenElement(207, "h4");
            builder.AddAttribute(208, "class", "description");
            builder.AddContent(209, langDictionary["Double Click Record To View More."]);
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Modal, draggable dialog that is 90% wide. It holds a paged, filterable, sortable grid of
        /// product rows from MoreSalesGridData.
        /// </summary>
        private void BuildProductsDialog(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfDialog>(210);
            builder.AddAttribute(211, "IsModal", true);
            builder.AddAttribute(212, "Width", "90%");
            builder.AddAttribute(213, "ShowCloseIcon", true);
            builder.AddAttribute(214, "AllowDragging", true);
            // Visible and VisibleChanged bind the dialog to ShowProductsDialogBox, so closing it
            // with the close icon also resets the flag.
            builder.AddAttribute(215, "Visible", ShowProductsDialogBox);
            builder.AddAttribute(216, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => ShowProductsDialogBox = value));
            builder.AddAttribute(217, "ChildContent", (RenderFragment)(dialog =>
            {
                dialog.OpenComponent<DialogTemplates>(218);
                dialog.AddAttribute(219, "Header", (RenderFragment)(header =>
                {
                    header.AddContent(220, langDictionary["Products Sales"]);
                }));
                dialog.AddAttribute(221, "Content", (RenderFragment)(content =>
                {
                    content.OpenComponent<SfGrid<PosLiveSalesView>>(222);
                    content.AddAttribute(223, "DataSource", MoreSalesGridData);
                    content.AddAttribute(224, "AllowPaging", true);
                    content.AddAttribute(225, "Height", "auto");
                    content.AddAttribute(226, "AllowFiltering", true);
                    content.AddAttribute(227, "AllowSorting", true);
                    content.AddAttribute(228, "AllowResizing", true);
                    content.AddAttribute(229, "AllowReordering", true);
                    content.AddAttribute(230, "AllowTextWrap", true);
                    content.AddAttribute(231, "ChildContent", (RenderFragment)(grid =>
                    {
                        grid.OpenComponent<GridPageSettings>(232);
                        // Shows 30 products per page, with menu-style column filters.
                        grid.AddAttribute(233, "PageSize", 30);
                        grid.CloseComponent();
                        grid.OpenComponent<GridFilterSettings>(235);
                        grid.AddAttribute(236, "Type", Syncfusion.Blazor.Grids.FilterType.Menu);
                        grid.CloseComponent();
                        grid.OpenComponent<GridColumns>(238);
                        grid.AddAttribute(239, "ChildContent", (RenderFragment)(columns =>
                        {
                            columns.OpenComponent<GridColumn>(240);
                            // Field names are matched by string to the PosLiveSalesView property
                            // names exactly as written, so renaming a property requires changing
                            // the matching string here.
                            columns.AddAttribute(241, "Field", "bacrode");
                            columns.AddAttribute(242, "HeaderText", langDictionary["Product Barcode"]);
                            columns.AddAttribute(243, "HeaderTextAlign", GridTextAlign.Center);
                            columns.AddAttribute(244, "TextAlign", GridTextAlign.Center);
                            columns.CloseComponent();

                            columns.OpenComponent<GridColumn>(246);
                            columns.AddAttribute(247, "Field", "Description");
                            columns.AddAttribute(248, "HeaderText", langDictionary["Product Description"]);
                            columns.AddAttribute(249, "HeaderTextAlign", GridTextAlign.Center);
                            columns.AddAttribute(250, "TextAlign", GridTextAlign.Center);
                            columns.CloseComponent();

                            columns.OpenComponent<GridColumn>(252);
                            columns.AddAttribute(253, "Field", "QtySold");
                            columns.AddAttribute(254, "HeaderText", langDictionary["Quantity Sold"]);
                            columns.AddAttribute(255, "HeaderTextAlign", GridTextAlign.Center);
                            columns.AddAttribute(256, "TextAlign", GridTextAlign.Center);
                            columns.CloseComponent();

                            columns.OpenComponent<GridColumn>(258);
                            columns.AddAttribute(259, "Field", "SoldAmount");
                            columns.AddAttribute(260, "HeaderTextAlign", GridTextAlign.Center);
                            columns.AddAttribute(261, "TextAlign", GridTextAlign.Center);
                            columns.AddAttribute(262, "HeaderText", langDictionary["Sold Amount"]);
                            columns.AddAttribute(263, "Template", (RenderFragment<object>)(context => cell =>
                            {
                                // Casts the row and formats SoldAmount with the currency format
                                // followed by the currency name.
                                var product = context as PosLiveSalesView;
                                cell.OpenElement(264, "h4");
                                cell.AddAttribute(265, "style", "font-weight: normal;");
                                cell.AddContent(266, product.SoldAmount.ToString(CurrencyFormat.DecimalPlacesString));
                                cell.AddContent(267, " ");
                                cell.AddContent(268, CurrencyFormat.CurrencyName);
                                cell.CloseElement();
                            }));
                            columns.CloseComponent();

                            columns.OpenComponent<GridColumn>(270);
                            columns.AddAttribute(271, "Field", "QtyReturned");
                            columns.AddAttribute(272, "HeaderText", langDictionary["Quantity Returned"]);
                            columns.AddAttribute(273, "HeaderTextAlign", GridTextAlign.Center);
                            columns.AddAttribute(274, "TextAlign", GridTextAlign.Center);
                            columns.CloseComponent();

                            columns.OpenComponent<GridColumn>(276);
                            columns.AddAttribute(277, "Field", "ReturnedAmount");
                            columns.AddAttribute(278, "HeaderTextAlign", GridTextAlign.Center);
                            columns.AddAttribute(279, "TextAlign", GridTextAlign.Center);
                            columns.AddAttribute(280, "HeaderText", langDictionary["Returned Amount"]);
                            columns.AddAttribute(281, "Template", (RenderFragment<object>)(context => cell =>
                            {
                                // Formats ReturnedAmount the same way as SoldAmount.
                                var product = context as PosLiveSalesView;
                                cell.OpenElement(282, "h4");
                                cell.AddAttribute(283, "style", "font-weight: normal;");
                                cell.AddContent(284, product.ReturnedAmount.ToString(CurrencyFormat.DecimalPlacesString));
                                cell.AddContent(285, " ");
                                cell.AddContent(286, CurrencyFormat.CurrencyName);
                                cell.CloseElement();
                            }));
                            columns.CloseComponent();
                        }));
                        grid.CloseComponent();
                    }));
                    // Captures the dialog grid into SalesGrid so that
                    // RetrieveListOfCategoriesProducts refreshes the grid actually shown.
                    content.AddComponentReferenceCapture(287, value => SalesGrid = (SfGrid<PosLiveSalesView>)value);
                    content.CloseComponent();
                }));
                dialog.CloseComponent();
                dialog.OpenComponent<DialogButtons>(289);
                dialog.AddAttribute(290, "ChildContent", (RenderFragment)(buttons =>
                {
                    buttons.OpenComponent<DialogButton>(291);
                    buttons.AddAttribute(292, "IsPrimary", true);
                    buttons.AddAttribute(293, "Content", "Close");
                    // Clearing the flag makes the component re-render, which passes Visible false
                    // to the dialog and hides it.
                    buttons.AddAttribute(294, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ShowProductsDialogBox = false));
                    buttons.CloseComponent();
                }));
                dialog.CloseComponent();
            }));
            builder.CloseComponent();
        }
    }

}
