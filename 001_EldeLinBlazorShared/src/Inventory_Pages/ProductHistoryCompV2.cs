/*
 * Builds the product history screen in code on top of the base class state. Every pass emits the
 * screen-explanation header, the product search component and the transaction modal. The page body
 * appears only when Show is true and PODictionary is loaded, and is either a choose-product prompt
 * or, once ProductId is set, the history page. That page holds a filter card, a paged grid whose
 * data manager queries the Grn API with a URL built from the filter fields, a summary table from
 * Totals and one card per location from latestDetails. Input callbacks write the base fields, and
 * the Filter button's apply reloads with them.
 */
using System.Linq.Expressions;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.Components.Layouts;
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Cards;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Popups;

namespace EldeLin.Blazor.Shared.Inventory_Pages;

/// <summary>
/// Served at /ProductHistoryV2 inside InventoryLayout. Markup is written with RenderTreeBuilder
/// calls, so each element and attribute carries a literal sequence number. Blazor uses these to
/// diff renders; they must stay fixed for each source position and unique within a fragment.
/// </summary>
[Layout(typeof(InventoryLayout))]
[Route("/ProductHistoryV2")]
public class ProductHistoryCompV2 : ProductHistoryCompV2Base
{
    private RenderFragment Text =>
            builder =>
            {
                builder.AddMarkupContent(373, "<div> Custom Text</div>");
            };

    /// <summary>
    /// The explanation header always renders. Show and a loaded PODictionary gate the body. With no
    /// ProductId, ShowAsPopUp picks a modal prompt or a plain button; otherwise the full history
    /// page is built.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<ScreenExplantionComp>(0);
        builder.AddAttribute(1, "Screenid", 1339);
        builder.AddAttribute(2, "Customid", (int?)290);
        builder.AddAttribute(3, "CallerId", 2);
        builder.CloseComponent();

        if (Show && PODictionary != null)
        {
            if (ProductId == null)
            {
                if (!ShowAsPopUp)
                    BuildChooseProductButton(builder);
                else
                    BuildChooseProductDialog(builder);
            }
            else
            {
                BuildHistoryPage(builder);
            }
        }

        // The search component and transaction modal sit outside the Show condition. Their
        // captured references therefore exist whenever the base class calls ShowSearchModal or
        // OpenTransactionDetailsModal.
        builder.OpenComponent<SearchProductComponent>(358);
        // Choosing a product calls SaveSearchedProduct, which sets ProductId, so the next render
        // switches from the prompt to the history page.
        builder.AddAttribute(359, "OnProductSelected", EventCallback.Factory.Create<ProductForSearch>(this, SaveSearchedProduct));
        builder.AddComponentReferenceCapture(360, value => searchProductComponent = (SearchProductComponent)value);
        builder.CloseComponent();
        builder.AddMarkupContent(361, "\n");
        builder.OpenComponent<TransactionDetailsModal>(362);
        builder.AddComponentReferenceCapture(363, value => TransactionDetailsModal = (TransactionDetailsModal)value);
        builder.CloseComponent();
        builder.AddMarkupContent(364, "\n\n");

        // The style elements come last and render even when the page body is hidden.
        BuildStyles(builder);
    }

    private void BuildChooseProductButton(RenderTreeBuilder builder)
    {
        // A centred button, half the viewport tall, that opens the product search; its label goes
        // through TranslateTxt like other visible text.
        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "container-fluid d-flex justify-content-center align-items-center");
        builder.AddAttribute(6, "style", "overflow:hidden;");
        builder.OpenElement(7, "div");
        builder.AddAttribute(8, "class", "row text-center d-flex align-items-center");
        builder.AddAttribute(9, "style", "overflow:hidden;  height:50vh;");
        builder.OpenComponent<MdButton>(10);
        builder.AddAttribute(11, "OnClick", EventCallback.Factory.Create(this, ShowSearchModal));
        builder.AddAttribute(12, "IconClass", "fa-solid fa-magnifying-glass");
        builder.AddAttribute(13, "ChildContent", (RenderFragment)(content => content.AddContent(14, TranslateTxt("Choose Product"))));
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();
    }

    private void BuildChooseProductDialog(RenderTreeBuilder builder)
    {
        // A 500px modal whose visibility follows ShowPopUp. The dialog's VisibleChanged writes
        // back to the flag, so closing it from the dialog keeps the field in sync.
        builder.OpenComponent<SfDialog>(15);
        builder.AddAttribute(16, "ID", "PosDialogeBox");
        builder.AddAttribute(17, "Width", "500px");
        builder.AddAttribute(18, "IsModal", true);
        builder.AddAttribute(19, "ShowCloseIcon", false);
        builder.AddAttribute(20, "Visible", ShowPopUp);
        builder.AddAttribute(21, "VisibleChanged", EventCallback.Factory.Create<bool>(this, (bool value) => ShowPopUp = value));
        builder.AddAttribute(22, "ChildContent", (RenderFragment)(dialog =>
        {
            dialog.OpenComponent<DialogTemplates>(23);
            dialog.AddAttribute(24, "Header", (RenderFragment)(header =>
            {
                header.OpenElement(25, "h6");
                header.AddContent(26, TranslateTxt("Choose Product"));
                header.CloseElement();
            }));
            dialog.AddAttribute(27, "Content", (RenderFragment)(content =>
            {
                content.OpenElement(28, "div");
                content.AddAttribute(29, "class", "d-flex justify-content-start");
                content.AddAttribute(30, "style", "align-items: center;");
                content.AddMarkupContent(31, "<i class=\"fa-solid fa-search\" aria-hidden=\"true\" style=\"font-size: 4rem; color: green;\"></i>\n                            ");
                content.OpenElement(32, "h2");
                content.AddAttribute(33, "class", "DialogMessage");
                content.AddAttribute(34, "style", "padding: 0 1.5rem; display: inline-block; font-weight: normal;");
                content.AddContent(35, TranslateTxt("You Have Not Selected Any Product. Would You Like to Choose One?"));
                content.CloseElement();
                content.CloseElement();
            }));
            dialog.CloseComponent();
            dialog.AddMarkupContent(36, "\n                ");
            dialog.OpenComponent<DialogButtons>(37);
            dialog.AddAttribute(38, "ChildContent", (RenderFragment)(buttons =>
            {
                buttons.OpenComponent<Syncfusion.Blazor.Popups.DialogButton>(39);
                buttons.AddAttribute(40, "IsPrimary", true);
                buttons.AddAttribute(41, "IconCss", "fa-solid fa-check");
                buttons.AddAttribute(42, "CssClass", "Confirm-button");
                // Button captions switch to the right-to-left language text when languageHelper
                // reports RTL; other labels use TranslateTxt.
                buttons.AddAttribute(43, "Content", languageHelper.IsRTL ? "حسنا" : "Ok");
                // OK runs ShowSearchModal, which clears ShowPopUp before opening the search, so
                // the prompt closes and the search opens in one click.
                buttons.AddAttribute(44, "OnClick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, ShowSearchModal));
                buttons.CloseComponent();
                buttons.AddMarkupContent(45, "\n                    ");
                buttons.OpenComponent<Syncfusion.Blazor.Popups.DialogButton>(46);
                buttons.AddAttribute(47, "IsPrimary", false);
                buttons.AddAttribute(48, "IconCss", "fa-solid fa-times");
                buttons.AddAttribute(49, "CssClass", "Cancel-button");
                buttons.AddAttribute(50, "Content", languageHelper.IsRTL ? "إلغاء" : "Cancel");
                // Cancel only hides the dialog; no product is chosen and the body stays empty
                // until one is.
                buttons.AddAttribute(51, "OnClick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => { ShowPopUp = false; }));
                buttons.CloseComponent();
            }));
            dialog.CloseComponent();
        }));
        builder.CloseComponent();
    }

    private void BuildHistoryPage(RenderTreeBuilder builder)
    {
        // Fills the page template's slots: title, print button, SKU and product name, the filter
        // card as header content, and the grid, summary and location cards as the body.
        builder.OpenComponent<PageTemplate>(52);
        builder.AddAttribute(53, "TopLeft", (RenderFragment)(topLeft =>
        {
            topLeft.OpenElement(54, "h2");
            topLeft.AddAttribute(55, "style", "font-weight: bold;");
            topLeft.AddContent(56, TranslateTxt("Product History"));
            topLeft.CloseElement();
        }));
        builder.AddAttribute(57, "TopRight", (RenderFragment)(topRight =>
        {
            // Grid is null until the grid's reference is captured, and TotalItemCount reflects the
            // last load. The print button therefore appears on a render after rows arrive, and
            // never for an empty result.
            if (Grid != null && Grid.TotalItemCount != 0)
            {
                topRight.OpenElement(58, "div");
                topRight.AddAttribute(59, "class", "Printbtn col-md-auto");
                topRight.OpenComponent<PrintReport>(60);
                topRight.AddAttribute(61, "URL", "api/Grn/getProductHistoryV2");
                // The print request reuses the grid's endpoint with the filter values as an
                // object. It sends LocationId rather than LocationIdCheck; the location selector
                // sets both at once.
                topRight.AddAttribute(62, "ObjectPatameter", new { ProductId, Sku, IsMaster, LocationId, ShowDraftEntries, IsDescending, DateFrom, DateTo });
                topRight.CloseComponent();
                topRight.CloseElement();
            }
        }));
        builder.AddAttribute(63, "BottomLeft", (RenderFragment)(bottomLeft =>
        {
            // SKU and product name show only for non-master products that have been resolved to a
            // ProductForSearch; the same test guards the product name slot.
            if (productForSearch != null && !IsMaster)
            {
                bottomLeft.OpenElement(64, "h3");
                bottomLeft.OpenElement(65, "span");
                bottomLeft.AddAttribute(66, "style", "font-weight: bold;");
                bottomLeft.AddContent(67, TranslateTxt("SKU"));
                bottomLeft.AddContent(68, ":");
                bottomLeft.CloseElement();
                bottomLeft.AddMarkupContent(69, "\n                        ");
                bottomLeft.AddContent(70, productForSearch.Sku);
                bottomLeft.CloseElement();
            }
        }));
        builder.AddAttribute(71, "BottomRight", (RenderFragment)(bottomRight =>
        {
            if (productForSearch != null && !IsMaster)
            {
                bottomRight.OpenElement(72, "h3");
                bottomRight.OpenElement(73, "span");
                bottomRight.AddAttribute(74, "style", "font-weight: bold;");
                bottomRight.AddContent(75, TranslateTxt("Product Name"));
                bottomRight.AddContent(76, ":");
                bottomRight.CloseElement();
                bottomRight.AddMarkupContent(77, "\n                        ");
                bottomRight.AddContent(78, productForSearch.ProductName);
                bottomRight.CloseElement();
            }
        }));
        // The filter card is passed directly as the header fragment, so it is rebuilt on each
        // render with the current filter values.
        builder.AddAttribute(79, "HeaderChildContent", (RenderFragment)BuildFilterCard);
        builder.AddAttribute(140, "ChildContent", (RenderFragment)(content =>
        {
            // Grid, summary and cards need a product id or SKU for their queries.
            if (ProductId != null || Sku != null)
            {
                BuildGrid(content);
                BuildSummary(content);
                BuildLocationDetails(content);
            }
        }));
        builder.CloseComponent();
    }

    private void BuildFilterCard(RenderTreeBuilder builder)
    {
        // The inputs only write the base-class fields. The grid and totals change when the Filter
        // button runs apply.
        builder.OpenComponent<SfCard>(80);
        builder.AddAttribute(81, "CssClass", "TagsCard");
        builder.AddAttribute(82, "ID", "Card");
        builder.AddAttribute(83, "ChildContent", (RenderFragment)(card =>
        {
            card.OpenComponent<CardContent>(84);
            card.AddAttribute(85, "ChildContent", (RenderFragment)(filters =>
            {
                filters.OpenElement(86, "div");
                filters.AddAttribute(87, "class", " d-flex flex-wrap gap-4 w-100");

                filters.OpenElement(88, "div");
                filters.AddAttribute(89, "class", "d-flex flex-column gap-1 justify-content-center flex-grow-1");
                filters.OpenElement(90, "h4");
                filters.AddAttribute(91, "style", "font-weight: bold;");
                filters.OpenElement(92, "b");
                filters.AddContent(93, TranslateTxt("From"));
                filters.AddContent(94, ": ");
                filters.CloseElement();
                filters.CloseElement();
                filters.AddMarkupContent(95, "\n                                ");
                filters.OpenComponent<SfDatePicker<DateTime>>(96);
                // DateFormat is read here and for the date column, so rendering can switch the
                // thread culture for the company that uses the invariant pattern.
                filters.AddAttribute(97, "Format", DateFormat);
                filters.AddAttribute(98, "Value", DateFrom);
                // Two-way binding: ValueChanged stores the picked date in DateFrom, and
                // ValueExpression identifies the bound field to the picker.
                filters.AddAttribute(99, "ValueChanged", EventCallback.Factory.Create<DateTime>(this, (DateTime value) => DateFrom = value));
                filters.AddAttribute(100, "ValueExpression", (Expression<Func<DateTime>>)(() => DateFrom));
                filters.CloseComponent();
                filters.CloseElement();
                filters.AddMarkupContent(101, "\n\n                            ");

                filters.OpenElement(102, "div");
                filters.AddAttribute(103, "class", "d-flex flex-column gap-1 justify-content-center flex-grow-1");
                filters.OpenElement(104, "h4");
                filters.AddAttribute(105, "style", "font-weight: bold;");
                filters.OpenElement(106, "b");
                filters.AddContent(107, TranslateTxt("To"));
                filters.AddContent(108, ": ");
                filters.CloseElement();
                filters.CloseElement();
                filters.AddMarkupContent(109, "\n                                ");
                filters.OpenComponent<SfDatePicker<DateTime>>(110);
                filters.AddAttribute(111, "Format", DateFormat);
                filters.AddAttribute(112, "Value", DateTo);
                filters.AddAttribute(113, "ValueChanged", EventCallback.Factory.Create<DateTime>(this, (DateTime value) => DateTo = value));
                filters.AddAttribute(114, "ValueExpression", (Expression<Func<DateTime>>)(() => DateTo));
                filters.CloseComponent();
                filters.CloseElement();

                // The location filter is hidden when Showstock is true. SetGridColumns sets that
                // only when there is no LocationId and the company's unit index is not 1.
                if (!Showstock)
                {
                    filters.OpenElement(115, "div");
                    filters.AddAttribute(116, "class", "d-flex flex-column gap-1 justify-content-center flex-grow-1");
                    filters.OpenElement(117, "h4");
                    filters.AddAttribute(118, "style", "font-weight: bold;");
                    filters.OpenElement(119, "b");
                    filters.AddContent(120, TranslateTxt("Location"));
                    filters.AddContent(121, ":");
                    filters.CloseElement();
                    filters.CloseElement();
                    filters.AddMarkupContent(122, "\n                                    ");
                    filters.OpenComponent<LocationSelector>(123);
                    filters.AddAttribute(124, "LocationId", LocationIdCheck);
                    filters.AddAttribute(125, "LocationIdChanged", EventCallback.Factory.Create<short?>(this, (short? args) =>
                    {
                        // GetValueOrDefault turns a cleared selection (null) into 0, which IsLoc
                        // and the location cards treat like no filter. Queries then send
                        // locationId=0 rather than an empty value.
                        LocationIdCheck = args.GetValueOrDefault();
                        LocationId = args.GetValueOrDefault();
                    }));
                    filters.CloseComponent();
                    filters.CloseElement();
                }

                filters.CloseElement();
            }));
            card.CloseComponent();
            card.AddMarkupContent(126, "\n                    ");
            card.OpenComponent<CardFooter>(127);
            card.AddAttribute(128, "ChildContent", (RenderFragment)(footer =>
            {
                footer.OpenComponent<CardFooterContent>(129);
                footer.AddAttribute(130, "ChildContent", (RenderFragment)(footerContent =>
                {
                    footerContent.OpenElement(131, "div");
                    footerContent.AddAttribute(132, "class", "d-flex flex-row-reverse");
                    footerContent.OpenComponent<MdButton>(133);
                    // apply returns early without a product; otherwise it refreshes grid and
                    // totals under the progress bar.
                    footerContent.AddAttribute(134, "OnClick", EventCallback.Factory.Create(this, apply));
                    footerContent.AddAttribute(135, "Height", "33px");
                    footerContent.AddAttribute(136, "MinWidth", "6rem");
                    footerContent.AddAttribute(137, "IconClass", "fa-solid fa-search");
                    footerContent.AddAttribute(138, "ChildContent", (RenderFragment)(label => label.AddContent(139, TranslateTxt("Filter"))));
                    footerContent.CloseComponent();
                    footerContent.CloseElement();
                }));
                footer.CloseComponent();
            }));
            card.CloseComponent();
        }));
        builder.CloseComponent();
    }

    private void BuildGrid(RenderTreeBuilder builder)
    {
        // A paged, resizable, reorderable ProductHistory grid with Excel-style column filters, a
        // column chooser and the export toolbar from the base class. It shows ten rows per page,
        // offers page sizes 5, 10, 20 and 50, and shows five page links.
        builder.OpenComponent<SfGrid<ProductHistory>>(141);
        builder.AddAttribute(142, "AllowPaging", true);
        builder.AddAttribute(143, "ID", "ProductHistoryGrid");
        builder.AddAttribute(144, "AllowResizing", true);
        builder.AddAttribute(145, "ShowColumnChooser", true);
        builder.AddAttribute(146, "AllowFiltering", true);
        builder.AddAttribute(147, "AllowReordering", true);
        builder.AddAttribute(148, "Toolbar", Toolbaritems);
        builder.AddAttribute(149, "ChildContent", (RenderFragment)(grid =>
        {
            grid.OpenComponent<GridEvents<ProductHistory>>(150);
            grid.CloseComponent();
            grid.AddMarkupContent(151, "\n                        ");
            grid.OpenComponent<GridFilterSettings>(152);
            grid.AddAttribute(153, "Type", Syncfusion.Blazor.Grids.FilterType.Excel);
            grid.CloseComponent();
            grid.AddMarkupContent(154, "\n\n                        ");
            grid.OpenComponent<GridPageSettings>(155);
            grid.AddAttribute(156, "PageCount", 5);
            grid.AddAttribute(157, "PageSize", 10);
            grid.AddAttribute(158, "PageSizes", new string[] { "5", "10", "20", "50" });
            grid.CloseComponent();
            grid.AddMarkupContent(159, "\n                        ");
            grid.OpenComponent<GridEvents<ProductHistory>>(160);
            // Row binding, toolbar clicks, creation and double clicks are routed to base-class
            // handlers; creation clears any column filters.
            grid.AddAttribute(161, "RowDataBound", EventCallback.Factory.Create<RowDataBoundEventArgs<ProductHistory>>(this, OnRowDataBound));
            grid.AddAttribute(162, "OnToolbarClick", EventCallback.Factory.Create<Syncfusion.Blazor.Navigations.ClickEventArgs>(this, ToolbarClickHandler));
            grid.AddAttribute(163, "Created", EventCallback.Factory.Create<object>(this, ClearFilter));
            grid.AddAttribute(164, "OnRecordDoubleClick", EventCallback.Factory.Create<RecordDoubleClickEventArgs<ProductHistory>>(this, (RecordDoubleClickEventArgs<ProductHistory> args) =>
            {
                // A double click opens the row's source document, using its stock header id and
                // document type to pick the modal.
                NavigateToEntry(args.RowData.StockHeaderId, args.RowData.DocumentTypeId);
            }));
            grid.CloseComponent();
            grid.AddMarkupContent(165, "\n                        ");
            grid.OpenComponent<SfDataManager>(166);
            // WebApiAdaptor makes the grid request rows from this URL, adding its own paging and
            // filter query. The URL is rebuilt on each render from the product, SKU, dates, master
            // flag, location, draft and sort settings. A null value, such as LocationIdCheck
            // before any selection, becomes an empty parameter.
            grid.AddAttribute(167, "Adaptor", Syncfusion.Blazor.Adaptors.WebApiAdaptor);
            // Dates are written in a culture-independent sortable format, then escaped.
            grid.AddAttribute(168, "Url", $"api/Grn/getProductHistoryV2?productId={ProductId}&sku={Sku}&DateFrom={Uri.EscapeDataString(DateFrom.ToString("s", System.Globalization.CultureInfo.InvariantCulture))}&DateTo={Uri.EscapeDataString(DateTo.ToString("s", System.Globalization.CultureInfo.InvariantCulture))}&isMaster={IsMaster}&locationId={LocationIdCheck}&ShowDraftEntries={ShowDraftEntries}&IsDescending={IsDescending}");
            grid.CloseComponent();
            grid.AddMarkupContent(169, "\n                        ");
            grid.OpenComponent<GridColumns>(170);
            grid.AddAttribute(171, "ChildContent", (RenderFragment)BuildGridColumns);
            grid.CloseComponent();
        }));
        // Grid is assigned only after the grid renders, which is why the base methods null-check
        // it.
        builder.AddComponentReferenceCapture(279, value => Grid = (SfGrid<ProductHistory>)value);
        builder.CloseComponent();
    }

    private void BuildGridColumns(RenderTreeBuilder columns)
    {
        // Defines the default columns plus hidden ones that the column chooser can reveal. Several
        // templates format numbers with "{0:0.00}", e.g. 3 shows as 3.00.
        columns.OpenComponent<GridColumn>(172);
        columns.AddAttribute(173, "Field", "PostingDate");
        columns.AddAttribute(174, "HeaderText", TranslateTxt("Date"));
        columns.AddAttribute(175, "Format", DateFormat);
        columns.CloseComponent();
        columns.AddMarkupContent(176, "\n\n                            ");

        columns.OpenComponent<GridColumn>(177);
        columns.AddAttribute(178, "Field", "ReferenceNumber");
        columns.AddAttribute(179, "HeaderText", TranslateTxt("Ref"));
        columns.AddAttribute(180, "AllowSorting", false);
        columns.CloseComponent();
        columns.AddMarkupContent(181, "\n                            ");

        columns.OpenComponent<GridColumn>(182);
        columns.AddAttribute(183, "Field", "DocumentTypeCode");
        columns.AddAttribute(184, "HeaderText", TranslateTxt("Type"));
        columns.AddAttribute(185, "AllowSorting", false);
        columns.AddAttribute(186, "Template", (RenderFragment<object>)(context => cell =>
        {
            var item = context as ProductHistory;
            cell.OpenElement(187, "div");
            // The type cell shows the DocTypesDictionary text for the row's DocumentTypeCode
            // instead of the raw code.
            cell.AddContent(188, DictionaryExtension.GetValueOrDefault(DocTypesDictionary, item.DocumentTypeCode));
            cell.CloseElement();
        }));
        columns.CloseComponent();
        columns.AddMarkupContent(189, "\n                            ");

        columns.OpenComponent<GridColumn>(190);
        columns.AddAttribute(191, "AutoFit", true);
        columns.AddAttribute(192, "Field", "Qty");
        columns.AddAttribute(193, "HeaderText", TranslateTxt("Qty"));
        columns.AddAttribute(194, "Template", (RenderFragment<object>)(context => cell =>
        {
            var item = context as ProductHistory ?? new ProductHistory();
            cell.OpenElement(195, "span");
            // The colour class follows the sign of Qty, but the text shows QtyInBase. A row with
            // Qty -2 and QtyInBase -24 shows "-24.00" in the negative style.
            cell.AddAttribute(196, "class", ValidateQty(item.Qty));
            cell.AddContent(197, string.Format("{0:0.00}", item.QtyInBase));
            cell.CloseElement();
        }));
        columns.CloseComponent();
        columns.AddMarkupContent(198, "\n                            ");

        columns.OpenComponent<GridColumn>(199);
        columns.AddAttribute(200, "Field", "FreeOfCost");
        columns.AddAttribute(201, "HeaderText", TranslateTxt("FOC"));
        columns.CloseComponent();

        // Recomputed on every render. A specific non-zero location shows the per-location
        // StockQuantity column; null or 0 shows CompanyStockQty instead. Both are kept out of the
        // column chooser, so only this flag switches them.
        IsLoc = LocationIdCheck != 0 && LocationIdCheck != null;

        columns.OpenComponent<GridColumn>(202);
        columns.AddAttribute(203, "Visible", IsLoc);
        columns.AddAttribute(204, "Field", "StockQuantity");
        columns.AddAttribute(205, "HeaderText", TranslateTxt("Stock Qty"));
        columns.AddAttribute(206, "ShowInColumnChooser", false);
        columns.AddAttribute(207, "Template", (RenderFragment<object>)(context => cell =>
        {
            var item = context as ProductHistory ?? new ProductHistory();
            cell.OpenElement(208, "span");
            cell.AddAttribute(209, "class", ValidateQty(item.StockQuantity));
            cell.AddContent(210, item.StockQuantity);
            cell.CloseElement();
        }));
        columns.CloseComponent();
        columns.AddMarkupContent(211, "\n                            ");

        columns.OpenComponent<GridColumn>(212);
        columns.AddAttribute(213, "Visible", !IsLoc);
        columns.AddAttribute(214, "Field", "CompanyStockQty");
        columns.AddAttribute(215, "HeaderText", TranslateTxt("Stock Qty"));
        columns.AddAttribute(216, "ShowInColumnChooser", false);
        columns.AddAttribute(217, "Template", (RenderFragment<object>)(context => cell =>
        {
            var item = context as ProductHistory ?? new ProductHistory();
            // Falls back to StockQuantity when CompanyStockQty is null. For example,
            // CompanyStockQty null and StockQuantity 4 shows 4 with the positive style.
            double qty = item.CompanyStockQty.HasValue ? (double)item.CompanyStockQty.Value : item.StockQuantity;
            cell.OpenElement(218, "span");
            cell.AddAttribute(219, "class", ValidateQty(qty));
            cell.AddContent(220, qty);
            cell.CloseElement();
        }));
        columns.CloseComponent();
        columns.AddMarkupContent(221, "\n\n\n\n\n                            ");

        columns.OpenComponent<GridColumn>(222);
        columns.AddAttribute(223, "Field", "UnitCost");
        columns.AddAttribute(224, "HeaderText", TranslateTxt("Cost"));
        columns.AddAttribute(225, "Template", (RenderFragment<object>)(context => cell =>
        {
            var item = context as ProductHistory ?? new ProductHistory();
            cell.OpenElement(226, "div");
            // The column is bound to the UnitCost field, but each cell displays LandingCost at two
            // decimals.
            cell.AddContent(227, string.Format("{0:0.00}", item.LandingCost));
            cell.CloseElement();
        }));
        columns.CloseComponent();
        columns.AddMarkupContent(228, "\n\n                            ");

        columns.OpenComponent<GridColumn>(229);
        columns.AddAttribute(230, "Field", "Price");
        columns.AddAttribute(231, "HeaderText", TranslateTxt("Price"));
        columns.AddAttribute(232, "Template", (RenderFragment<object>)(context => cell =>
        {
            cell.OpenElement(233, "span");
            // A null Price, or a context that is not a ProductHistory, formats to an empty string
            // rather than throwing.
            cell.AddContent(234, string.Format("{0:0.00}", (context as ProductHistory)?.Price));
            cell.CloseElement();
        }));
        columns.CloseComponent();
        columns.AddMarkupContent(235, "\n                            ");

        columns.OpenComponent<GridColumn>(236);
        columns.AddAttribute(237, "Field", "AvgCost");
        columns.AddAttribute(238, "HeaderText", TranslateTxt("Avg Cost"));
        // Hidden by default; the column chooser can show it, and the location cards show average
        // cost too.
        columns.AddAttribute(239, "Visible", false);
        columns.AddAttribute(240, "Template", (RenderFragment<object>)(context => cell =>
        {
            cell.OpenElement(241, "span");
            cell.AddContent(242, string.Format("{0:0.00}", (context as ProductHistory)?.AvgCost));
            cell.CloseElement();
        }));
        columns.CloseComponent();
        columns.AddMarkupContent(243, "\n\n\n\n                            ");

        columns.OpenComponent<GridColumn>(244);
        columns.AddAttribute(245, "AutoFit", true);
        columns.AddAttribute(246, "Field", "TargetLocationName");
        columns.AddAttribute(247, "HeaderText", TranslateTxt("Target Location"));
        columns.AddAttribute(248, "AllowFiltering", false);
        columns.AddAttribute(249, "AllowSorting", false);
        columns.CloseComponent();
        columns.AddMarkupContent(250, "\n\n                            ");

        columns.OpenComponent<GridColumn>(251);
        columns.AddAttribute(252, "AutoFit", true);
        columns.AddAttribute(253, "Field", "DocumentStatusId");
        columns.AddAttribute(254, "HeaderText", TranslateTxt("Status"));
        columns.AddAttribute(255, "AllowSorting", false);
        columns.AddAttribute(256, "Template", (RenderFragment<object>)(context => cell =>
        {
            var item = context as ProductHistory ?? new ProductHistory();
            cell.OpenComponent<InventoryStatus>(257);
            // Status display is delegated to InventoryStatus, which receives the row's
            // DocumentStatusId.
            cell.AddAttribute(258, "StatusId", item.DocumentStatusId);
            cell.CloseComponent();
        }));
        columns.CloseComponent();
        columns.AddMarkupContent(259, "\n\n\n                            ");

        columns.OpenComponent<GridColumn>(260);
        columns.AddAttribute(261, "Field", "UnitName");
        columns.AddAttribute(262, "HeaderText", TranslateTxt("UOM"));
        // Unit, currency, supplier and posted-by columns start hidden and can be turned on from
        // the column chooser.
        columns.AddAttribute(263, "Visible", false);
        columns.CloseComponent();
        columns.AddMarkupContent(264, "\n\n                            ");

        columns.OpenComponent<GridColumn>(265);
        columns.AddAttribute(266, "Field", "CurrencyName");
        columns.AddAttribute(267, "HeaderText", TranslateTxt("Currency"));
        columns.AddAttribute(268, "Visible", false);
        columns.CloseComponent();
        columns.AddMarkupContent(269, "\n                            ");

        columns.OpenComponent<GridColumn>(270);
        columns.AddAttribute(271, "Field", "SupplierName");
        columns.AddAttribute(272, "HeaderText", TranslateTxt("From Supplier"));
        columns.AddAttribute(273, "Visible", false);
        columns.CloseComponent();
        columns.AddMarkupContent(274, "\n                            ");

        columns.OpenComponent<GridColumn>(275);
        columns.AddAttribute(276, "Field", "ApprovedByUserName");
        columns.AddAttribute(277, "HeaderText", TranslateTxt("Posted By"));
        columns.AddAttribute(278, "Visible", false);
        columns.CloseComponent();
    }

    private void BuildSummary(RenderTreeBuilder builder)
    {
        // Nothing renders until GetTotals has set Totals. The table shows incoming, outgoing and
        // difference quantities at two decimals. Each cell's data-label repeats its heading for
        // the narrow-screen CSS.
        if (Totals == null)
            return;

        builder.OpenElement(280, "div");
        builder.AddAttribute(281, "class", "Summary-table");
        builder.OpenElement(282, "h4");
        builder.AddAttribute(283, "style", "font-weight: bold;");
        builder.AddContent(284, TranslateTxt("Summary"));
        builder.CloseElement();
        builder.AddMarkupContent(285, "\n                            ");
        builder.OpenElement(286, "table");

        builder.OpenElement(287, "thead");
        builder.OpenElement(288, "tr");
        builder.OpenElement(289, "th");
        builder.AddAttribute(290, "scope", "col");
        builder.AddContent(291, TranslateTxt("Incoming Quantity"));
        builder.CloseElement();
        builder.AddMarkupContent(292, "\n                                  ");
        builder.OpenElement(293, "th");
        builder.AddAttribute(294, "scope", "col");
        builder.AddContent(295, TranslateTxt("Outgoing Quantity"));
        builder.CloseElement();
        builder.AddMarkupContent(296, "\n                                  ");
        builder.OpenElement(297, "th");
        builder.AddAttribute(298, "scope", "col");
        builder.AddContent(299, TranslateTxt("Difference Quantity"));
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(300, "\n                              ");

        builder.OpenElement(301, "tbody");
        builder.OpenElement(302, "tr");
        builder.OpenElement(303, "td");
        builder.AddAttribute(304, "data-label", TranslateTxt("Incoming Quantity"));
        builder.AddContent(305, string.Format("{0:0.00}", Totals.incomingQty));
        builder.CloseElement();
        builder.AddMarkupContent(306, "\n                                  ");
        builder.OpenElement(307, "td");
        builder.AddAttribute(308, "data-label", TranslateTxt("Outgoing Quantity"));
        builder.AddContent(309, string.Format("{0:0.00}", Totals.outgoingQty));
        builder.CloseElement();
        builder.AddMarkupContent(310, "\n                                  ");
        builder.OpenElement(311, "td");
        builder.AddAttribute(312, "data-label", TranslateTxt("Difference Quantity"));
        builder.AddContent(313, string.Format("{0:0.00}", Totals.balanceStockqty));
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        builder.CloseElement();
        builder.CloseElement();
    }

    private void BuildLocationDetails(RenderTreeBuilder builder)
    {
        // Renders one card per latest-detail row, titled with TargetLocationName. Each card shows
        // stock quantity with the base unit name, average cost and latest cost taken from
        // LandingCost. The loop reuses the same sequence numbers for every card, as Blazor permits
        // for repeated content.
        if (latestDetails == null)
            return;

        builder.OpenElement(314, "div");
        builder.AddAttribute(315, "class", "location_details_div d-flex gap-3");
        // For example, with LocationIdCheck 3 and rows for locations 3 and 7, only the card for 3
        // renders; with 0 or null, both render.
        foreach (var detail in latestDetails)
        {
            // Skips cards for other locations when a specific location is chosen. When no location
            // filter is set, every location shows.
            if (LocationIdCheck != detail.LocationId && LocationIdCheck != 0 && LocationIdCheck != null)
                continue;

            builder.OpenComponent<MdFieldSet>(316);
            builder.AddAttribute(317, "Title", detail.TargetLocationName);
            builder.AddAttribute(318, "CardType", MdFieldSet.CardTypes.Card);
            builder.AddAttribute(319, "ChildContent", (RenderFragment)(card =>
            {
                card.OpenElement(320, "div");
                card.AddAttribute(321, "class", "ms-1 me-1");
                card.OpenElement(322, "h4");
                card.OpenElement(323, "div");
                card.AddAttribute(324, "style", "word-wrap: break-word;");
                card.OpenElement(325, "b");
                card.AddContent(326, TranslateTxt("Qty"));
                card.AddContent(327, ":");
                card.CloseElement();
                card.AddMarkupContent(328, "\n                                                            ");
                card.OpenElement(329, "span");
                card.AddAttribute(330, "style", "color:#2699FB");
                card.AddContent(331, string.Format("{0:0.00}", detail.StockQuantity));
                card.CloseElement();
                card.AddMarkupContent(332, "\n                                                            ");
                card.OpenElement(333, "span");
                card.AddAttribute(334, "style", "color:#2699FB");
                card.AddContent(335, detail.UnitNameBase);
                card.CloseElement();
                card.CloseElement();
                card.CloseElement();
                card.CloseElement();
                card.AddMarkupContent(336, "\n                                            ");

                card.OpenElement(337, "div");
                card.AddAttribute(338, "class", "ms-1 me-1");
                card.OpenElement(339, "h4");
                card.OpenElement(340, "b");
                card.AddContent(341, TranslateTxt("Avg Cost"));
                card.AddContent(342, ":");
                card.CloseElement();
                card.AddContent(343, " ");
                card.OpenElement(344, "span");
                card.AddAttribute(345, "style", "color:#2699FB");
                card.AddContent(346, string.Format("{0:0.00}", detail.AvgCost));
                card.CloseElement();
                card.CloseElement();
                card.CloseElement();
                card.AddMarkupContent(347, "\n                                            ");

                card.OpenElement(348, "div");
                card.AddAttribute(349, "class", "ms-1 me-1");
                card.OpenElement(350, "h4");
                card.OpenElement(351, "b");
                card.AddContent(352, TranslateTxt("Latest Cost"));
                card.AddContent(353, ":");
                card.CloseElement();
                card.AddContent(354, " ");
                card.OpenElement(355, "span");
                card.AddAttribute(356, "style", "color:#2699FB");
                card.AddContent(357, string.Format("{0:0.00}", detail.LandingCost));
                card.CloseElement();
                card.CloseElement();
                card.CloseElement();
            }));
            builder.CloseComponent();
        }
        builder.CloseElement();
    }

    private void BuildStyles(RenderTreeBuilder builder)
    {
        // Emits the page CSS, including the classes the code applies: number with negative-number
        // or positive-number from ValidateQty, and equal-5 for rows whose ClosingQty is 0.
        builder.OpenElement(365, "style");
        builder.AddMarkupContent(366, @"
    .header {
    background: #f8f8f8 !important;
    border-bottom: 1px solid #F8F8F8 !important;
}


    .child-content {
        margin: 10px 0;
    }

    div#filterDateLoc.e-card .e-card-content {
        padding: 0 !important;
    }

    div#filterDateLoc.e-card {
        background: transparent !important;
    }



    .ProductHistoryGrid {
        overflow-x: auto !important;
    }

    .e-grid.sf-grid .e-gridcontent .e-content, .e-grid.sf-grid .e-gridcontent .e-content .e-movablecontent {
        overflow-y: auto;
        overflow-x: auto;
    }

    .card_div {
        margin-left: ");
        // The card_div margins are spliced between markup pieces. Right-to-left layouts get 1rem
        // on the left, and left-to-right layouts 1rem on the right.
        builder.AddContent(367, languageHelper.IsRTL ? "1rem" : "0");
        builder.AddMarkupContent(368, ";\n        margin-right: ");
        builder.AddContent(369, languageHelper.IsRTL ? "0" : "1rem");
        builder.AddMarkupContent(370, @";
    }

    .Transferbalance {
        padding: 0.75rem 1.25rem;
        background-color: rgb(183 130 239 / 14%) !important;
    }

    .TransferBalanceDiv {
        border: 1px solid rgb(100 15 135) !important;
        border-radius: 0.25rem;
    }

    .card_body {
        padding: 0.75rem 1.25rem;
        display: flex;
        justify-content: space-evenly;
    }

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
        /* flex-direction: column; */
        align-items: center;
        justify-content: space-between;
    }

    .e-toolbar .e-tbar-btn.e-btn .e-icons {
        color: black !important;
    }



    .Summary-table{
        margin: 20px 0px;
    }

    .Summary-table table {
      border: 1px solid #ccc;
      border-collapse: collapse;
      margin: 0;
      padding: 0;
      width: 100%;
      table-layout: fixed;
    }

    .Summary-table table tr {
      background-color: #f8f8f8;
      border: 1px solid #ddd;
      padding: .35em;
    }

    .Summary-table table th,
    .Summary-table table td {
      padding: .625em;
      text-align: center;
    }

    .Summary-table table th {
      font-size: .85em;
      letter-spacing: .1em;
      text-transform: uppercase;
      background: #FFCCCB;
    }

    .e-toolbar .e-toolbar-item .e-tbar-btn .e-tbar-btn-text {
        color: white !important;
    }
");
        builder.CloseElement();
        builder.AddMarkupContent(371, "\n\n");
        // A second style block applies at widths up to 600px. It visually hides the summary
        // table's header and stacks each cell as a block labelled from its data-label through
        // ::before.
        builder.AddMarkupContent(372, @"<style media=""only screen and (max-width: 600px)"">
      .Summary-table table {
        border: 0;
      }

      .Summary-table table thead {
        border: none;
        clip: rect(0 0 0 0);
        height: 1px;
        margin: -1px;
        overflow: hidden;
        padding: 0;
        position: absolute;
        width: 1px;
      }
  
      .Summary-table table tr {
        border-bottom: 3px solid #ddd;
        display: block;
        margin-bottom: .625em;
      }
  
      .Summary-table table td {
        border-bottom: 1px solid #ddd;
        display: block;
        font-size: .8em;
        text-align: right;
      }
  
      .Summary-table table td::before {
        content: attr(data-label);
        float: left;
        font-weight: bold;
        text-transform: uppercase;
      }
  
      .Summary-table table td:last-child {
        border-bottom: 0;
      }
</style>");
    }
}
