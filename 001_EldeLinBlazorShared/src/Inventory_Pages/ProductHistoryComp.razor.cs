/*
 * Renders a product history page: an optional product summary, per-location stock cards and a
 * server-paged grid of stock movements, plus print and Excel export actions. The page body appears
 * only when the inherited Show flag is true and PODictionary is non-null, while the product search
 * modal, the transaction details modal and the style block are emitted on every render. ProductId,
 * Sku, IsMaster, LocationId, ShowDraftEntries and IsDescending form one filter set that is sent
 * unchanged in the grid query string, the print call and the export call, so all three read the
 * same rows from ProductHistoryUrl. Captured component references (Grid, searchProductComponent,
 * TransactionDetailsModal) are only assigned after a render completes, so anything that depends on
 * Grid shows up on a later render. Choosing a product in the search modal goes to
 * SaveSearchedProduct, and double-clicking a grid row goes to NavigateToEntry.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Components.Layouts;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using System.Collections.Generic;
using System;
using EldeLin.Blazor.Shared.helper;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Navigations;
using System.Linq;
using Syncfusion.Blazor.Popups;
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases;
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions;

namespace EldeLin.Blazor.Shared.Inventory_Pages
{
    /// <summary>
    /// Serves the page at /ProductHistory inside InventoryLayout; the route is declared by
    /// attribute because the render tree is written in C# instead of Razor markup.
    /// </summary>
    [Layout(typeof(InventoryLayout))]
    [Route("/ProductHistory")]
    public class ProductHistoryComp : ProductHistoryCompBase
    {
        /// <summary>
        /// One endpoint for the grid's data manager, the print report and the Excel export, so a
        /// change here moves all three together.
        /// </summary>
        private const string ProductHistoryUrl = "api/Grn/getProductHistoryNew";

        /// <summary>
        /// The tree is built by hand, so each call site carries a fixed sequence number that
        /// Blazor's diff uses to match frames between renders. A new call needs its own unused
        /// constant, and a number must never be computed at runtime. Numbers repeat inside loops
        /// and fragments, which is allowed because they identify the source position, not the
        /// instance.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The explanation component is always rendered, before and independent of the Show
            // check, with fixed Screenid, Customid and CallerId values passed as they stand.
            builder.OpenComponent<ScreenExplantionComp>(0);
            builder.AddAttribute(1, "Screenid", 1339);
            builder.AddAttribute(2, "Customid", (int?)290);
            builder.AddAttribute(3, "CallerId", 2);
            builder.CloseComponent();

            // Everything up to the closing modal_container div depends on both conditions; when
            // either fails, only the explanation, the two modals and the style block are rendered.
            if (Show && PODictionary != null)
            {
                builder.OpenElement(4, "div");
                builder.AddAttribute(5, "class", "modal_container");

                builder.OpenElement(6, "div");
                builder.AddAttribute(7, "class", "top_div");
                builder.OpenElement(8, "span");
                builder.AddAttribute(9, "class", "page_title");
                builder.AddContent(10, TranslateTxt("Product History"));
                builder.CloseElement();
                // The Choose Product button is offered only when no ProductId is set, so a page
                // opened for a known product cannot switch products from here.
                if (!ProductId.HasValue)
                {
                    builder.OpenComponent<MdButton>(11);
                    // Clicking calls ShowSearchModal; the product it leads to comes back through
                    // OnProductSelected on the SearchProductComponent rendered near the end of the
                    // tree.
                    builder.AddAttribute(12, "OnClick", EventCallback.Factory.Create(this, ShowSearchModal));
                    builder.AddAttribute(13, "IconClass", "fa-solid fa-magnifying-glass");
                    builder.AddAttribute(14, "ChildContent", (RenderFragment)(buttonBuilder =>
                    {
                        buttonBuilder.AddContent(15, TranslateTxt("Choose Product"));
                    }));
                    builder.CloseComponent();
                }
                // Grid is set by the reference capture further down, so on the first render it is
                // null and the print and export buttons are absent. They appear on a later render
                // once the grid exists and reports a nonzero TotalItemCount.
                if (Grid != null && Grid.TotalItemCount != 0)
                {
                    builder.OpenComponent<PrintReport>(16);
                    builder.AddAttribute(17, "URL", ProductHistoryUrl);
                    // The anonymous object carries the same six filter values as the grid URL, so
                    // the printed report matches the rows the grid is querying.
                    builder.AddAttribute(18, "ObjectPatameter", new { ProductId, Sku, IsMaster, LocationId, ShowDraftEntries, IsDescending });
                    builder.CloseComponent();

                    builder.OpenComponent<ExcelExport<ProductHistory>>(19);
                    builder.AddAttribute(20, "URL", ProductHistoryUrl);
                    builder.AddAttribute(21, "FileName", TranslateTxt("Product History"));
                    // The export receives a delegate rather than the grid itself, so it reads the
                    // Grid field at the time it runs and picks up a reference captured after this
                    // render.
                    builder.AddAttribute(22, "GetGrid", new Func<SfGrid<ProductHistory>>(() => Grid));
                    builder.AddAttribute(23, "ObjectPatameter", new { ProductId, Sku, IsMaster, LocationId, ShowDraftEntries, IsDescending });
                    builder.CloseComponent();
                }
                builder.CloseElement();

                builder.OpenElement(24, "div");
                // The product summary needs a product picked through the search modal and is
                // hidden in master mode even when one is selected.
                if (productForSearch != null && !IsMaster)
                {
                    builder.OpenElement(25, "div");
                    builder.AddAttribute(26, "class", "pdoruct_details");
                    // product and productForSearch refer to the same object; both names are used
                    // below.
                    ProductForSearch product = productForSearch;

                    builder.OpenElement(27, "div");
                    builder.AddAttribute(28, "class", "product_sku");
                    builder.OpenElement(29, "span");
                    builder.AddContent(30, TranslateTxt("SKU"));
                    builder.CloseElement();
                    builder.OpenElement(31, "span");
                    builder.AddContent(32, product.Sku);
                    builder.CloseElement();
                    builder.CloseElement();

                    builder.OpenElement(33, "div");
                    builder.OpenElement(34, "div");
                    builder.AddAttribute(35, "class", "name_div");
                    builder.OpenElement(36, "span");
                    builder.AddContent(37, productForSearch.ProductName);
                    builder.CloseElement();
                    builder.CloseElement();

                    builder.OpenElement(38, "div");
                    builder.AddAttribute(39, "class", "unit_div");
                    // The supplier accordion is skipped when the references list is null; an empty
                    // list still renders an empty accordion.
                    if (product.ProductSupplierReferences != null)
                    {
                        builder.OpenComponent<MdFieldSet>(40);
                        builder.AddAttribute(41, "CardType", MdFieldSet.CardTypes.Accorion);
                        builder.AddAttribute(42, "Title", "Supplier References");
                        builder.AddAttribute(43, "ChildContent", (RenderFragment)(referencesBuilder =>
                        {
                            foreach (ProductSearchSupplierReferenceDto reference in product.ProductSupplierReferences)
                            {
                                // References without a Supplier are left out, because the supplier
                                // name is the visible label of each entry.
                                if (reference.Supplier != null)
                                {
                                    referencesBuilder.OpenElement(44, "div");
                                    referencesBuilder.AddAttribute(45, "class", "sup-child-div");
                                    referencesBuilder.OpenElement(46, "div");
                                    referencesBuilder.AddContent(47, reference.Supplier.SupplierName);
                                    referencesBuilder.CloseElement();
                                    referencesBuilder.OpenElement(48, "div");
                                    referencesBuilder.AddAttribute(49, "class", "ref-num");
                                    referencesBuilder.AddContent(50, reference.ProductReference);
                                    referencesBuilder.CloseElement();
                                    referencesBuilder.CloseElement();
                                }
                            }
                        }));
                        builder.CloseComponent();
                    }
                    if (product.ProductUnits.Any())
                    {
                        // Each unit gets its own accordion titled with the unit name, with that
                        // unit's barcodes listed inside.
                        foreach (ProductUnitPO unit in product.ProductUnits)
                        {
                            builder.OpenElement(51, "div");
                            builder.OpenComponent<MdFieldSet>(52);
                            builder.AddAttribute(53, "Width", "fit-content");
                            builder.AddAttribute(54, "Title", unit.UnitOfMeasure.UnitName);
                            builder.AddAttribute(55, "CardType", MdFieldSet.CardTypes.Accorion);
                            builder.AddAttribute(56, "ChildContent", (RenderFragment)(barcodesBuilder =>
                            {
                                // A null barcode list is treated as empty, so the unit accordion
                                // still appears, with no entries.
                                foreach (ProductSearchBarcodeDto barcode in unit.ProductBarcodes ?? new List<ProductSearchBarcodeDto>())
                                {
                                    barcodesBuilder.OpenElement(57, "div");
                                    barcodesBuilder.AddContent(58, barcode.Barcode);
                                    barcodesBuilder.CloseElement();
                                }
                            }));
                            builder.CloseComponent();
                            builder.CloseElement();
                        }
                    }
                    builder.CloseElement();
                    builder.CloseElement();

                    builder.OpenElement(59, "div");
                    builder.AddAttribute(60, "class", "image");
                    builder.OpenElement(61, "img");
                    // ApiAddress is joined directly to the path, so it must end with a slash; for
                    // product Id 7 the path part is api/Product/Image/7.
                    builder.AddAttribute(62, "src", $"{ApiAddress}api/Product/Image/{product.Id}");
                    builder.AddAttribute(63, "style", "max-width: 130px;max-height: 200px;");
                    builder.CloseElement();
                    builder.CloseElement();

                    builder.CloseElement();
                }
                builder.CloseElement();

                builder.OpenElement(64, "div");
                builder.AddAttribute(65, "class", "location_details_div");
                // One card per latestDetails entry, titled with its target location; nothing is
                // drawn inside the container when the list is null.
                if (latestDetails != null)
                {
                    foreach (ProductHistory detail in latestDetails)
                    {
                        builder.OpenComponent<MdFieldSet>(66);
                        builder.AddAttribute(67, "Title", detail.TargetLocationName);
                        builder.AddAttribute(68, "CardType", MdFieldSet.CardTypes.Card);
                        builder.AddAttribute(69, "ChildContent", (RenderFragment)(detailBuilder =>
                        {
                            detailBuilder.OpenElement(70, "div");
                            detailBuilder.OpenElement(71, "h4");
                            detailBuilder.OpenElement(72, "div");
                            detailBuilder.AddAttribute(73, "style", "word-wrap: break-word;");
                            detailBuilder.AddContent(74, TranslateTxt("Qty"));
                            // AddMarkupContent inserts the colon as raw markup, while the cost
                            // rows below use AddContent; for this text both render the same.
                            detailBuilder.AddMarkupContent(75, ": ");
                            detailBuilder.OpenElement(76, "span");
                            detailBuilder.AddAttribute(77, "style", "color:#2699FB");
                            // The {0:0.00} format always shows two decimals, so a stock quantity
                            // of 12.5 displays as 12.50 and 3 as 3.00.
                            detailBuilder.AddContent(78, string.Format("{0:0.00}", detail.StockQuantity));
                            detailBuilder.CloseElement();
                            detailBuilder.OpenElement(79, "span");
                            detailBuilder.AddAttribute(80, "style", "color:#2699FB");
                            detailBuilder.AddContent(81, detail.UnitNameBase);
                            detailBuilder.CloseElement();
                            detailBuilder.CloseElement();
                            detailBuilder.CloseElement();
                            detailBuilder.CloseElement();

                            detailBuilder.OpenElement(82, "div");
                            detailBuilder.OpenElement(83, "h4");
                            detailBuilder.AddContent(84, TranslateTxt("Avg Cost"));
                            detailBuilder.AddContent(85, ": ");
                            detailBuilder.OpenElement(86, "span");
                            detailBuilder.AddAttribute(87, "style", "color:#2699FB");
                            detailBuilder.AddContent(88, string.Format("{0:0.00}", detail.AvgCost));
                            detailBuilder.CloseElement();
                            detailBuilder.CloseElement();
                            detailBuilder.CloseElement();

                            detailBuilder.OpenElement(89, "div");
                            detailBuilder.OpenElement(90, "h4");
                            detailBuilder.AddContent(91, TranslateTxt("Latest Cost"));
                            detailBuilder.AddContent(92, ": ");
                            detailBuilder.OpenElement(93, "span");
                            detailBuilder.AddAttribute(94, "style", "color:#2699FB");
                            detailBuilder.AddContent(95, string.Format("{0:0.00}", detail.LandingCost));
                            detailBuilder.CloseElement();
                            detailBuilder.CloseElement();
                            detailBuilder.CloseElement();
                        }));
                        builder.CloseComponent();
                    }
                }
                builder.CloseElement();

                // The grid is rendered only when a product id or a SKU is known; before either is
                // set, only the header and the product and location areas appear.
                if (ProductId.HasValue || Sku != null)
                {
                    builder.OpenComponent<SfGrid<ProductHistory>>(96);
                    // Paging, sorting, resizing and the column chooser are on while filtering is
                    // off, so the filter settings below have no visible effect unless
                    // AllowFiltering is switched on.
                    builder.AddAttribute(97, "AllowPaging", true);
                    builder.AddAttribute(98, "ID", "ProductHistoryGrid");
                    builder.AddAttribute(99, "AllowExcelExport", true);
                    builder.AddAttribute(100, "AllowFiltering", false);
                    builder.AddAttribute(101, "AllowSorting", true);
                    builder.AddAttribute(102, "AllowResizing", true);
                    builder.AddAttribute(103, "ShowColumnChooser", true);
                    builder.AddAttribute(104, "AllowTextWrap", true);
                    builder.AddAttribute(105, "Toolbar", Toolbaritems);
                    builder.AddAttribute(106, "DataSource", ProductHistoryDetails);
                    builder.AddAttribute(107, "ChildContent", (RenderFragment)(gridBuilder =>
                    {
                        gridBuilder.OpenComponent<GridEvents<ProductHistory>>(108);
                        gridBuilder.CloseComponent();

                        gridBuilder.OpenComponent<GridFilterSettings>(109);
                        gridBuilder.AddAttribute(110, "Type", Syncfusion.Blazor.Grids.FilterType.Menu);
                        gridBuilder.CloseComponent();

                        gridBuilder.OpenComponent<GridPageSettings>(111);
                        gridBuilder.AddAttribute(112, "PageCount", 5);
                        gridBuilder.AddAttribute(113, "PageSize", 10);
                        gridBuilder.AddAttribute(114, "PageSizes", new string[] { "5", "10", "20", "50" });
                        gridBuilder.CloseComponent();

                        gridBuilder.OpenComponent<GridEvents<ProductHistory>>(115);
                        // Row binding, toolbar clicks and grid creation are routed to
                        // OnRowDataBound, ToolbarClickHandler and ClearFilter respectively.
                        gridBuilder.AddAttribute(116, "RowDataBound", EventCallback.Factory.Create<RowDataBoundEventArgs<ProductHistory>>(this, OnRowDataBound));
                        gridBuilder.AddAttribute(117, "OnToolbarClick", EventCallback.Factory.Create<Syncfusion.Blazor.Navigations.ClickEventArgs>(this, ToolbarClickHandler));
                        gridBuilder.AddAttribute(118, "Created", EventCallback.Factory.Create<object>(this, ClearFilter));
                        gridBuilder.AddAttribute(119, "OnRecordDoubleClick", EventCallback.Factory.Create<RecordDoubleClickEventArgs<ProductHistory>>(this, args =>
                        {
                            // A double-click opens the source document, identified by the row's
                            // StockHeaderId and DocumentTypeId.
                            NavigateToEntry(args.RowData.StockHeaderId, args.RowData.DocumentTypeId);
                        }));
                        gridBuilder.CloseComponent();

                        gridBuilder.OpenComponent<SfDataManager>(120);
                        // With Offline false the data manager queries the server on every page
                        // change and sort instead of loading all rows once.
                        gridBuilder.AddAttribute(121, "Offline", false);
                        gridBuilder.AddAttribute(122, "Data", ProductHistoryDetails);
                        gridBuilder.AddAttribute(123, "Adaptor", Adaptors.WebApiAdaptor);
                        // Each value is interpolated as is: a null ProductId or Sku leaves its
                        // parameter empty and booleans render as True or False. ProductId 42 with
                        // a null Sku and IsMaster false produces productId=42&sku=&isMaster=False.
                        gridBuilder.AddAttribute(124, "Url", $"{ProductHistoryUrl}?productId={ProductId}&sku={Sku}&isMaster={IsMaster}&locationId={LocationId}&ShowDraftEntries={ShowDraftEntries}&IsDescending={IsDescending}");
                        gridBuilder.CloseComponent();

                        gridBuilder.OpenComponent<GridColumns>(125);
                        gridBuilder.AddAttribute(126, "ChildContent", (RenderFragment)(columnsBuilder =>
                        {
                            columnsBuilder.OpenComponent<GridColumn>(127);
                            columnsBuilder.AddAttribute(128, "MinWidth", "100");
                            columnsBuilder.AddAttribute(129, "Width", "100");
                            // Columns with Visible false start hidden but can be turned on by the
                            // user through the column chooser enabled above.
                            columnsBuilder.AddAttribute(130, "Field", "PostingDate");
                            columnsBuilder.AddAttribute(131, "HeaderText", TranslateTxt("Date"));
                            columnsBuilder.AddAttribute(132, "Visible", false);
                            // Format d shows the posting date as a short date in the current
                            // culture.
                            columnsBuilder.AddAttribute(133, "Format", "d");
                            columnsBuilder.CloseComponent();

                            columnsBuilder.OpenComponent<GridColumn>(134);
                            columnsBuilder.AddAttribute(135, "AutoFit", true);
                            columnsBuilder.AddAttribute(136, "Field", "TargetLocationName");
                            columnsBuilder.AddAttribute(137, "HeaderText", TranslateTxt("Target Location"));
                            columnsBuilder.AddAttribute(138, "AllowSorting", false);
                            columnsBuilder.CloseComponent();

                            columnsBuilder.OpenComponent<GridColumn>(139);
                            columnsBuilder.AddAttribute(140, "MinWidth", "130");
                            columnsBuilder.AddAttribute(141, "Width", "130");
                            columnsBuilder.AddAttribute(142, "Field", "ReferenceNumber");
                            columnsBuilder.AddAttribute(143, "HeaderText", TranslateTxt("Ref"));
                            columnsBuilder.AddAttribute(144, "Visible", false);
                            columnsBuilder.AddAttribute(145, "AllowSorting", false);
                            columnsBuilder.CloseComponent();

                            columnsBuilder.OpenComponent<GridColumn>(146);
                            columnsBuilder.AddAttribute(147, "MinWidth", "157");
                            columnsBuilder.AddAttribute(148, "Width", "157");
                            columnsBuilder.AddAttribute(149, "Field", "DocumentTypeCode");
                            columnsBuilder.AddAttribute(150, "HeaderText", TranslateTxt("Type"));
                            columnsBuilder.AddAttribute(151, "AllowSorting", false);
                            columnsBuilder.AddAttribute(152, "Template", (RenderFragment<object>)(context => cellBuilder =>
                            {
                                ProductHistory history = context as ProductHistory;
                                cellBuilder.OpenElement(153, "div");
                                // The cell shows the text that DocTypesDictionary holds for the
                                // row's DocumentTypeCode, not the raw code.
                                cellBuilder.AddContent(154, DictionaryExtension.GetValueOrDefault(DocTypesDictionary, history.DocumentTypeCode));
                                cellBuilder.CloseElement();
                            }));
                            columnsBuilder.CloseComponent();

                            columnsBuilder.OpenComponent<GridColumn>(155);
                            columnsBuilder.AddAttribute(156, "MinWidth", "117");
                            columnsBuilder.AddAttribute(157, "Width", "117");
                            columnsBuilder.AddAttribute(158, "Field", "CurrencyName");
                            columnsBuilder.AddAttribute(159, "HeaderText", TranslateTxt("Currency"));
                            columnsBuilder.AddAttribute(160, "Visible", false);
                            columnsBuilder.CloseComponent();

                            columnsBuilder.OpenComponent<GridColumn>(161);
                            columnsBuilder.AddAttribute(162, "MinWidth", "107");
                            columnsBuilder.AddAttribute(163, "Width", "107");
                            columnsBuilder.AddAttribute(164, "Field", "UnitCost");
                            columnsBuilder.AddAttribute(165, "HeaderText", TranslateTxt("Cost"));
                            columnsBuilder.AddAttribute(166, "Template", (RenderFragment<object>)(context => cellBuilder =>
                            {
                                // Falling back to a new ProductHistory lets the template render
                                // default values instead of failing when the context is not a
                                // ProductHistory.
                                ProductHistory history = context as ProductHistory ?? new ProductHistory();
                                cellBuilder.OpenElement(167, "div");
                                cellBuilder.AddContent(168, string.Format("{0:0.00}", history.LandingCost));
                                cellBuilder.CloseElement();
                            }));
                            columnsBuilder.CloseComponent();

                            columnsBuilder.OpenComponent<GridColumn>(169);
                            columnsBuilder.AddAttribute(170, "MinWidth", "107");
                            columnsBuilder.AddAttribute(171, "Width", "107");
                            columnsBuilder.AddAttribute(172, "Field", "Price");
                            columnsBuilder.AddAttribute(173, "HeaderText", TranslateTxt("Price"));
                            columnsBuilder.AddAttribute(174, "Visible", false);
                            columnsBuilder.AddAttribute(175, "Template", (RenderFragment<object>)(context => cellBuilder =>
                            {
                                cellBuilder.OpenElement(176, "span");
                                // When the context is not a ProductHistory the argument becomes
                                // null, and string.Format renders null as an empty string, so the
                                // cell is blank.
                                cellBuilder.AddContent(177, string.Format("{0:0.00}", (context as ProductHistory)?.Price));
                                cellBuilder.CloseElement();
                            }));
                            columnsBuilder.CloseComponent();

                            columnsBuilder.OpenComponent<GridColumn>(178);
                            columnsBuilder.AddAttribute(179, "AutoFit", true);
                            columnsBuilder.AddAttribute(180, "MinWidth", "96");
                            columnsBuilder.AddAttribute(181, "Width", "96");
                            columnsBuilder.AddAttribute(182, "Field", "Qty");
                            columnsBuilder.AddAttribute(183, "HeaderText", TranslateTxt("Qty"));
                            columnsBuilder.AddAttribute(184, "Template", (RenderFragment<object>)(context => cellBuilder =>
                            {
                                ProductHistory history = context as ProductHistory ?? new ProductHistory();
                                cellBuilder.OpenElement(185, "span");
                                // The CSS class comes from ValidateQty applied to Qty, while the
                                // number shown is QtyInBase.
                                cellBuilder.AddAttribute(186, "class", ValidateQty(history.Qty));
                                // Math.Floor rounds toward negative infinity, so 2.7 shows as 2
                                // and -2.5 as -3.
                                cellBuilder.AddContent(187, Math.Floor(history.QtyInBase));
                                cellBuilder.CloseElement();
                            }));
                            columnsBuilder.CloseComponent();

                            columnsBuilder.OpenComponent<GridColumn>(188);
                            columnsBuilder.AddAttribute(189, "MinWidth", "190");
                            columnsBuilder.AddAttribute(190, "Width", "130");
                            columnsBuilder.AddAttribute(191, "Field", "StockQuantity");
                            columnsBuilder.AddAttribute(192, "HeaderText", TranslateTxt("Stock Qty"));
                            columnsBuilder.AddAttribute(193, "Template", (RenderFragment<object>)(context => cellBuilder =>
                            {
                                ProductHistory history = context as ProductHistory ?? new ProductHistory();
                                cellBuilder.OpenElement(194, "span");
                                cellBuilder.AddAttribute(195, "class", ValidateQty(history.StockQuantity));
                                // The stock quantity is floored like the Qty column and followed
                                // by the base unit name, so 15.9 with unit pcs displays as 15 pcs.
                                cellBuilder.AddContent(196, Math.Floor(history.StockQuantity));
                                cellBuilder.AddContent(197, " ");
                                cellBuilder.AddContent(198, history.UnitNameBase);
                                cellBuilder.CloseElement();
                            }));
                            columnsBuilder.CloseComponent();

                            columnsBuilder.OpenComponent<GridColumn>(199);
                            columnsBuilder.AddAttribute(200, "MinWidth", "190");
                            columnsBuilder.AddAttribute(201, "Width", "130");
                            columnsBuilder.AddAttribute(202, "Field", "CompanyStockQty");
                            columnsBuilder.AddAttribute(203, "HeaderText", TranslateTxt("Company Stock Qty"));
                            columnsBuilder.AddAttribute(204, "Template", (RenderFragment<object>)(context => cellBuilder =>
                            {
                                ProductHistory history = context as ProductHistory ?? new ProductHistory();
                                cellBuilder.OpenElement(205, "span");
                                // A null CompanyStockQty is treated as 0 for both the class and
                                // the displayed value, so such rows show 0 followed by the unit
                                // name.
                                cellBuilder.AddAttribute(206, "class", ValidateQty(history.CompanyStockQty.GetValueOrDefault()));
                                cellBuilder.AddContent(207, Math.Floor(history.CompanyStockQty.GetValueOrDefault()));
                                cellBuilder.AddContent(208, " ");
                                cellBuilder.AddContent(209, history.UnitNameBase);
                                cellBuilder.CloseElement();
                            }));
                            columnsBuilder.CloseComponent();

                            columnsBuilder.OpenComponent<GridColumn>(210);
                            columnsBuilder.AddAttribute(211, "MinWidth", "132");
                            columnsBuilder.AddAttribute(212, "Width", "132");
                            columnsBuilder.AddAttribute(213, "Field", "Net");
                            columnsBuilder.AddAttribute(214, "HeaderText", TranslateTxt("Net"));
                            columnsBuilder.AddAttribute(215, "Template", (RenderFragment<object>)(context => cellBuilder =>
                            {
                                ProductHistory history = context as ProductHistory ?? new ProductHistory();
                                // Net is the absolute value of Qty times UnitCost, with a missing
                                // cost counted as 0. Qty -4 at cost 2.5 gives 10.00, and a null
                                // cost gives 0.00.
                                double unitCost = history.UnitCost.GetValueOrDefault();
                                double net = Math.Abs(history.Qty * unitCost);
                                cellBuilder.OpenElement(216, "span");
                                cellBuilder.AddContent(217, string.Format("{0:0.00}", net));
                                cellBuilder.CloseElement();
                            }));
                            columnsBuilder.CloseComponent();

                            columnsBuilder.OpenComponent<GridColumn>(218);
                            columnsBuilder.AddAttribute(219, "MinWidth", "142");
                            columnsBuilder.AddAttribute(220, "Width", "142");
                            columnsBuilder.AddAttribute(221, "Field", "AvgCost");
                            columnsBuilder.AddAttribute(222, "HeaderText", TranslateTxt("Avg Cost"));
                            columnsBuilder.AddAttribute(223, "Template", (RenderFragment<object>)(context => cellBuilder =>
                            {
                                cellBuilder.OpenElement(224, "span");
                                // Average cost uses the same null-safe two-decimal format as
                                // Price, so a non-ProductHistory context leaves the cell empty.
                                cellBuilder.AddContent(225, string.Format("{0:0.00}", (context as ProductHistory)?.AvgCost));
                                cellBuilder.CloseElement();
                            }));
                            columnsBuilder.CloseComponent();

                            columnsBuilder.OpenComponent<GridColumn>(226);
                            columnsBuilder.AddAttribute(227, "MinWidth", "160");
                            columnsBuilder.AddAttribute(228, "Width", "160");
                            columnsBuilder.AddAttribute(229, "Field", "SupplierName");
                            columnsBuilder.AddAttribute(230, "HeaderText", TranslateTxt("From Supplier"));
                            columnsBuilder.AddAttribute(231, "Visible", false);
                            columnsBuilder.CloseComponent();

                            columnsBuilder.OpenComponent<GridColumn>(232);
                            columnsBuilder.AddAttribute(233, "MinWidth", "96");
                            columnsBuilder.AddAttribute(234, "Width", "96");
                            columnsBuilder.AddAttribute(235, "Field", "ApprovedByUserName");
                            columnsBuilder.AddAttribute(236, "HeaderText", TranslateTxt("Posted By"));
                            columnsBuilder.AddAttribute(237, "Visible", false);
                            columnsBuilder.CloseComponent();
                        }));
                        gridBuilder.CloseComponent();
                    }));
                    // The captured grid is stored in Grid only after this render, which the print
                    // and export block and the export delegate depend on.
                    builder.AddComponentReferenceCapture(238, value => Grid = (SfGrid<ProductHistory>)value);
                    builder.CloseComponent();
                }
                builder.CloseElement();
            }

            // The search component is rendered outside the Show check, so its reference exists
            // even while the page body is hidden. A selected product is passed to
            // SaveSearchedProduct.
            builder.OpenComponent<SearchProductComponent>(239);
            builder.AddAttribute(240, "OnProductSelected", EventCallback.Factory.Create<ProductForSearch>(this, SaveSearchedProduct));
            builder.AddComponentReferenceCapture(241, value => searchProductComponent = (SearchProductComponent)value);
            builder.CloseComponent();

            // The transaction details modal is always present and its instance is kept in
            // TransactionDetailsModal.
            builder.OpenComponent<TransactionDetailsModal>(242);
            builder.AddComponentReferenceCapture(243, value => TransactionDetailsModal = (TransactionDetailsModal)value);
            builder.CloseComponent();

            // The style block goes last and, as raw markup, its rules apply to the whole document
            // rather than only to this component.
            builder.AddMarkupContent(244, PageStyle);
        }

        /// <summary>
        /// Layout rules for the classes used in the tree above, such as modal_container, top_div,
        /// page_title, unit_div and sup-child-div, along with number coloring and row highlight
        /// classes.
        /// </summary>
        private const string PageStyle = @"<style>
    .grid {
        display: inline-grid;
        grid-template-columns: auto auto;
    }

    .negative-number {
        background-color: #df49499e;
    }

    .positive-number {
        background-color: #47cb8e;
    }

    .number {
        padding: 5px;
        border-radius: 10px;
        color: white;
    }

    .modal_container {
        display: flex;
        flex-direction: column;
        gap: 10px;
    }

    .upper_buttons {
        width: fit-content;
    }

    .sup-child-div {
        display: flex;
        flex-direction: column;
        align-items: center;
    }

    .name_div {
        display: flex;
        flex-direction: column;
        align-items: center;
    }

    .unit_div {
        display: flex;
        gap: 8px;
        flex-wrap: wrap;
    }

    .product_sku {
        display: flex;
        flex-direction: column;
        align-content: space-around;
        justify-content: center;
        align-items: center;
    }

    .equal-5 {
        background-color: #565e6445 !important;
    }

    .e-grid .equal-5 {
        background-color: #565e6445 !important;
    }

    .header_div {
        display: flex;
        align-items: center;
        justify-content: flex-start;
        gap: 10px;
    }

    .page_title {
        font-size: 2rem;
        font-weight: bold;
        color: #606060;
    }

    .top_div {
        display: flex;
        align-items: center;
        justify-content: space-between;
    }
</style>";

        /// <summary>
        /// A fixed fragment that renders one div with static text whenever it is placed in a render
        /// tree.
        /// </summary>
        RenderFragment Text =>
            (textBuilder) =>
            {
                textBuilder.AddMarkupContent(0, "<div> Custom Text</div>");
            };
    }
}
