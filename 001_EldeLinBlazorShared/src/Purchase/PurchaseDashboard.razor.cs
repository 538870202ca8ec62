/*
 * Builds the purchase-module dashboard at /PUR as a hand-written render tree. It shows three
 * draggable panels: stagnant products, latest purchase orders and top purchase products. Each
 * panel goes through RenderPanel, which takes a title key, a permission check, a target page and a
 * grid fragment. The panel shows the grid and a "Show More" link, or a no-permission message if
 * the check fails. Every grid loads its rows through a CustomAdapterV2 bound to an api/Dashboard
 * endpoint. Every visible label is looked up in PDictionary, so nothing but the style block
 * renders until that dictionary is set.
 */
using System;
using System.Linq;
using EldeLin.Blazor.Shared;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Purchase;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Layouts;

namespace EldeLin.Blazor.Shared.Purchase
{
    /// <summary>
    /// The route is reachable only by authenticated users, and it renders inside PurchaseLayout.
    /// </summary>
    [Authorize]
    [Layout(typeof(PurchaseLayout))]
    [Route("/PUR")]
    public class PurchaseDashboard : PurchaseDashboardBase
    {
        /// <summary>
        /// Styles for the dashboard panels and grids. The panel header gets a fixed light
        /// background, and grid header and row cells are allowed to wrap text. The block is emitted
        /// as raw markup at the end of every render.
        /// </summary>
        private const string DashboardStyle = "<style>\n    .e-dashboardlayout {\n        z-index: 9 !important;\n    }\n\n    p {\n        color: currentColor;\n        white-space: normal;\n    }\n\n    .e-panel-header {\n        background-color: rgba(0, 0, 0, .1);\n        text-align: center;\n    }\n\n    .e-dashboardlayout.e-control .e-panel .e-panel-header {\n        height: fit-content;\n        font-size: 15px;\n        font-weight: 500;\n        background-color: #cee0f5 !important;\n    }\n\n    .e-panel-content {\n        text-align: center;\n        margin-top: -.1rem;\n    }\n\n    .e-panel::deep .e-panel-transition::deep {\n        height: fit-content;\n    }\n\n    .e-dashboardlayout.e-control .e-panel .e-panel-content {\n        height: fit-content;\n        overflow: hidden;\n        overflow-y: auto;\n        /* position: sticky;\n            z-index: 98 !important;*/\n    }\n\n    .e-grid .e-headercelldiv {\n        height: auto;\n        white-space: normal !important;\n    }\n\n    .e-grid .e-rowcell {\n        font-size: 13px !important;\n        white-space: normal !important;\n    }\n\n    .e-grid .e-emptyrow td {\n        font-size: 13px;\n    }\n    /*.e-panel .e-panel-transition .e-lib .e-draggable{\n            z-index: 99;\n        }*/\n\n</style>";

        [Inject]
        private LanguageHelper lang { get; set; }

        /// <summary>
        /// Sequence numbers here are literals so Blazor's diff can match frames between renders.
        /// Inner lambdas continue the numbering of their parent so that no two frames in one
        /// builder share a number.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The panel titles and messages index PDictionary directly, so the whole layout is
            // skipped while it is null. The style block below is still added either way.
            if (PDictionary != null)
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "style", "width:100%");
                // Columns is 4 and every panel sets SizeX 2, so at most two panels sit side by
                // side. CellAspectRatio 2 makes each cell twice as wide as it is tall, with 10px
                // spacing in both directions.
                builder.OpenComponent<SfDashboardLayout>(2);
                builder.AddAttribute(3, "ID", "purchaseDashboard");
                builder.AddAttribute(4, "CellSpacing", new double[] { 10d, 10d });
                builder.AddAttribute(5, "CellAspectRatio", 2d);
                builder.AddAttribute(6, "Columns", 4);
                // At widths up to 700px the layout uses its narrow-screen mode instead of the
                // four-column grid.
                builder.AddAttribute(7, "MediaQuery", "max-width:700px");
                // Panels can only be dragged by their header, which leaves grid cells and buttons
                // inside the content free for normal clicks.
                builder.AddAttribute(8, "DraggableHandle", ".e-panel-header");
                builder.AddAttribute(9, "EnableRtl", _languageHelper.IsRTL);
                // Persisted layout state is tied to the "purchaseDashboard" ID, so renaming that
                // ID loses the saved panel arrangement.
                builder.AddAttribute(10, "EnablePersistence", true);
                builder.AddAttribute(11, "ChildContent", (RenderFragment)(layout =>
                {
                    layout.OpenComponent<DashboardLayoutPanels>(12);
                    layout.AddAttribute(13, "ChildContent", (RenderFragment)(panels =>
                    {
                        // Each RenderPanel call reuses sequence numbers 0–23. Wrapping each call
                        // in its own region (14, 15, 16) gives each panel its own numbering scope,
                        // so the three panels do not collide in the diff.
                        panels.OpenRegion(14);
                        // The permission check is passed as a lambda rather than a bool, so it is
                        // evaluated each time the header and content templates render. For
                        // example, this panel shows its grid only while AAZIF_Perms has a "VIEW"
                        // key.
                        RenderPanel(panels, "Stagnant Products", () => AAZIF_Perms.ContainsKey("VIEW"), "ReportOfStagnantProducts", RenderStagnantProductsGrid);
                        panels.CloseRegion();

                        panels.OpenRegion(15);
                        RenderPanel(panels, "Latest Purchase Orders", () => PPO_Perms.ContainsKey("VIEW"), "PurchaseOrders", RenderLatestPurchaseOrdersGrid);
                        panels.CloseRegion();

                        panels.OpenRegion(16);
                        RenderPanel(panels, "Top Purchase Products", () => TPPR_Perms.ContainsKey("VIEW"), "TopPurchaseProductsReport", RenderTopPurchaseProductsGrid);
                        panels.CloseRegion();
                    }));
                    layout.CloseComponent();
                }));
                builder.CloseComponent();
                builder.CloseElement();
            }
            // This runs outside the null check, so the CSS is present even before the dictionary
            // arrives.
            builder.AddMarkupContent(17, DashboardStyle);
        }

        /// <summary>
        /// Adds one 2×2 dashboard panel. Its header holds the translated title, plus a button that
        /// navigates to the given page when canView() is true. Its content holds the supplied grid
        /// fragment, or a translated "no permission" heading when canView() is false.
        /// </summary>
        private void RenderPanel(RenderTreeBuilder builder, string titleKey, Func<bool> canView, string page, RenderFragment grid)
        {
            builder.OpenComponent<DashboardLayoutPanel>(0);
            builder.AddAttribute(1, "SizeX", 2);
            builder.AddAttribute(2, "SizeY", 2);
            builder.AddAttribute(3, "HeaderTemplate", (RenderFragment)(header =>
            {
                header.OpenElement(4, "div");
                header.AddAttribute(5, "class", "d-flex align-items-center justify-content-between");
                // Empty spans sit on both sides of the title. With justify-content-between, they
                // keep the title in the middle even when the button on the right is absent.
                header.AddMarkupContent(6, "<span></span>");
                header.OpenElement(7, "span");
                header.AddContent(8, PDictionary[titleKey]);
                header.CloseElement();
                if (canView())
                {
                    header.OpenComponent<MdButton>(9);
                    header.AddAttribute(10, "IconClass", "fa-solid fa-chevron-circle-down");
                    header.AddAttribute(11, "IsBold", false);
                    header.AddAttribute(12, "IsWhite", true);
                    // The page name is captured by the closure, so each panel's button links to
                    // its own page through the inherited Link method.
                    header.AddAttribute(13, "OnClick", EventCallback.Factory.Create(this, () => Link(page)));
                    header.AddAttribute(14, "ChildContent", (RenderFragment)(button => button.AddContent(15, PDictionary["Show More"])));
                    header.CloseComponent();
                }
                else
                {
                    header.AddMarkupContent(16, "<span></span>");
                }
                header.CloseElement();
            }));
            // canView() is called again here, independently of the header. Both calls see the same
            // permission state within one render.
            builder.AddAttribute(17, "ContentTemplate", (RenderFragment)(content =>
            {
                // The grid fragment renders inside region 18, so its own sequence numbers starting
                // at 0 do not clash with this template's numbers.
                if (canView())
                {
                    content.OpenRegion(18);
                    grid(content);
                    content.CloseRegion();
                    return;
                }
                // This point is reached only when viewing is not allowed. The early return above
                // keeps the grid and this message mutually exclusive.
                content.AddMarkupContent(19, "<br>");
                content.OpenElement(20, "label");
                content.AddAttribute(21, "style", "text-align: center;");
                content.OpenElement(22, "h1");
                content.AddContent(23, PDictionary["You Do Not Have Permission!"]);
                content.CloseElement();
                content.CloseElement();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Adds a plain bound column with a translated header. The region keyed by the caller's
        /// sequence lets the inner numbers 0–2 repeat across several calls in the same columns
        /// fragment.
        /// </summary>
        private void AddColumn(RenderTreeBuilder builder, int sequence, string field, string headerKey)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<GridColumn>(0);
            builder.AddAttribute(1, "Field", field);
            builder.AddAttribute(2, "HeaderText", PDictionary[headerKey]);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Grid of stagnant products. Rows come from the api/Dashboard/StagnantProducts endpoint
        /// through the custom adaptor. On mobile it switches to adaptive UI with vertical row
        /// rendering.
        /// </summary>
        private void RenderStagnantProductsGrid(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfGrid<StagnantProductsView>>(0);
            builder.AddAttribute(1, "Width", "auto");
            builder.AddAttribute(2, "AllowResizing", true);
            builder.AddAttribute(3, "EnableRtl", _languageHelper.IsRTL);
            builder.AddAttribute(4, "EnableAdaptiveUI", true);
            builder.AddAttribute(5, "AdaptiveUIMode", AdaptiveMode.Mobile);
            builder.AddAttribute(6, "RowRenderingMode", RowDirection.Vertical);
            builder.AddAttribute(7, "ChildContent", (RenderFragment)(grid =>
            {
                // With Adaptors.CustomAdaptor, the grid has no in-memory DataSource. Reading the
                // data is delegated to the CustomAdapterV2 component nested in the data manager.
                grid.OpenComponent<SfDataManager>(8);
                grid.AddAttribute(9, "Adaptor", Adaptors.CustomAdaptor);
                grid.AddAttribute(10, "ChildContent", (RenderFragment)(manager =>
                {
                    manager.OpenComponent<CustomAdapterV2<StagnantProductsView>>(11);
                    manager.AddAttribute(12, "URl", "api/Dashboard/StagnantProducts");
                    manager.CloseComponent();
                }));
                grid.CloseComponent();

                grid.OpenComponent<GridColumns>(13);
                grid.AddAttribute(14, "ChildContent", (RenderFragment)(columns =>
                {
                    AddColumn(columns, 15, "SKU", "SKU");
                    AddColumn(columns, 16, "ProductName", "Product Name");

                    columns.OpenComponent<GridColumn>(17);
                    columns.AddAttribute(18, "Field", "Price");
                    columns.AddAttribute(19, "HeaderText", PDictionary["Price"]);
                    // A custom cell template replaces the default Price display. The grid passes
                    // each row as object, so it is cast back to StagnantProductsView.
                    columns.AddAttribute(20, "Template", (RenderFragment<object>)(context => cell =>
                    {
                        var product = context as StagnantProductsView;
                        cell.OpenElement(21, "span");
                        // The price is formatted with the row's own format string and followed by
                        // its currency name. For example, Price 1234.5 with CurrencyFormat "N2"
                        // under en-US prints "1,234.50" followed by a space and the currency name.
                        cell.AddContent(22, product.Price.ToString(product.CurrencyFormat));
                        cell.AddContent(23, " ");
                        cell.AddContent(24, product.CurrencyName);
                        cell.CloseElement();
                    }));
                    columns.CloseComponent();

                    columns.OpenComponent<GridColumn>(25);
                    columns.AddAttribute(26, "Field", "Qty");
                    columns.AddAttribute(27, "HeaderText", PDictionary["Qty"]);
                    columns.AddAttribute(28, "Template", (RenderFragment<object>)(context => cell =>
                    {
                        var product = context as StagnantProductsView;
                        cell.OpenElement(29, "span");
                        // Quantity always shows two decimals ("N2"), so 3 renders as "3.00" under
                        // en-US.
                        cell.AddContent(30, product.Qty.ToString("N2"));
                        cell.CloseElement();
                    }));
                    columns.CloseComponent();

                    AddColumn(columns, 31, "NumberOfMovement", "Number Of Movement");
                }));
                grid.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Grid of the latest purchase orders from api/Dashboard/LatestPurchaseOrder. It has the
        /// same adaptive and RTL settings as the other grids.
        /// </summary>
        private void RenderLatestPurchaseOrdersGrid(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfGrid<LatestPurchaseOrderView>>(0);
            builder.AddAttribute(1, "Width", "auto");
            builder.AddAttribute(2, "EnableAdaptiveUI", true);
            builder.AddAttribute(3, "AdaptiveUIMode", AdaptiveMode.Mobile);
            builder.AddAttribute(4, "RowRenderingMode", RowDirection.Vertical);
            builder.AddAttribute(5, "EnableRtl", _languageHelper.IsRTL);
            builder.AddAttribute(6, "AllowResizing", true);
            builder.AddAttribute(7, "ChildContent", (RenderFragment)(grid =>
            {
                grid.OpenComponent<SfDataManager>(8);
                grid.AddAttribute(9, "Adaptor", Adaptors.CustomAdaptor);
                grid.AddAttribute(10, "ChildContent", (RenderFragment)(manager =>
                {
                    manager.OpenComponent<CustomAdapterV2<LatestPurchaseOrderView>>(11);
                    manager.AddAttribute(12, "URl", "api/Dashboard/LatestPurchaseOrder");
                    manager.CloseComponent();
                }));
                grid.CloseComponent();

                grid.OpenComponent<GridColumns>(13);
                grid.AddAttribute(14, "ChildContent", (RenderFragment)(columns =>
                {
                    AddColumn(columns, 15, "ReferenceNumber", "Reference Number");

                    columns.OpenComponent<GridColumn>(16);
                    columns.AddAttribute(17, "Field", "SupplierName");
                    columns.AddAttribute(18, "HeaderText", PDictionary["Supplier Name"]);
                    columns.AddAttribute(19, "Template", (RenderFragment<object>)(context => cell =>
                    {
                        var order = context as LatestPurchaseOrderView;
                        cell.OpenElement(20, "p");
                        // The null-conditional operator means a row that is not a
                        // LatestPurchaseOrderView yields an empty paragraph.
                        cell.AddContent(21, order?.SupplierName);
                        cell.CloseElement();
                    }));
                    columns.CloseComponent();

                    columns.OpenComponent<GridColumn>(22);
                    columns.AddAttribute(23, "Field", "Date");
                    // "d" is the .NET short-date pattern, so dates follow the current culture's
                    // short form.
                    columns.AddAttribute(24, "Format", "d");
                    columns.AddAttribute(25, "HeaderText", PDictionary["Date"]);
                    columns.CloseComponent();

                    // A foreign-key column maps each row's StatusId to the DocumentStatus whose Id
                    // matches, and displays that status's StatusName.
                    columns.OpenComponent<GridForeignColumn<DocumentStatus>>(26);
                    columns.AddAttribute(27, "ForeignDataSource", DocumentStatuses);
                    columns.AddAttribute(28, "ForeignKeyField", "Id");
                    columns.AddAttribute(29, "ForeignKeyValue", "StatusName");
                    columns.AddAttribute(30, "Field", "StatusId");
                    columns.AddAttribute(31, "HeaderText", PDictionary["Status"]);
                    columns.AddAttribute(32, "Template", (RenderFragment<object>)(context => cell =>
                    {
                        var voucher = context as LatestPurchaseOrderView;
                        cell.OpenComponent<Components.Utilities.Status>(33);
                        // The template looks the status name up again in DocumentStatuses and
                        // hands it, together with the id, to the Status component under module
                        // code "INV".
                        cell.AddAttribute(34, "StatusName", DocumentStatuses.First(x => x.Id == voucher.StatusId).StatusName);
                        cell.AddAttribute(35, "StatusId", voucher.StatusId);
                        cell.AddAttribute(36, "ModuleCode", "INV");
                        cell.CloseComponent();
                    }));
                    columns.CloseComponent();
                }));
                grid.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Grid of top purchase products. Its endpoint URL asks for six rows through a Take query
        /// parameter.
        /// </summary>
        private void RenderTopPurchaseProductsGrid(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfGrid<TopProductsView>>(0);
            builder.AddAttribute(1, "Width", "auto");
            builder.AddAttribute(2, "AllowResizing", true);
            builder.AddAttribute(3, "EnableRtl", _languageHelper.IsRTL);
            builder.AddAttribute(4, "EnableAdaptiveUI", true);
            builder.AddAttribute(5, "AdaptiveUIMode", AdaptiveMode.Mobile);
            builder.AddAttribute(6, "RowRenderingMode", RowDirection.Vertical);
            builder.AddAttribute(7, "ChildContent", (RenderFragment)(grid =>
            {
                grid.OpenComponent<SfDataManager>(8);
                grid.AddAttribute(9, "Adaptor", Adaptors.CustomAdaptor);
                grid.AddAttribute(10, "ChildContent", (RenderFragment)(manager =>
                {
                    manager.OpenComponent<CustomAdapterV2<TopProductsView>>(11);
                    // Only this grid's adaptor sets ExtraParamsIncluded, and its URL is the only
                    // one that already carries a query string.
                    manager.AddAttribute(12, "URl", "api/Dashboard/TopPurchaseProducts?Take=6");
                    manager.AddAttribute(13, "ExtraParamsIncluded", true);
                    manager.CloseComponent();
                }));
                grid.CloseComponent();

                grid.OpenComponent<GridColumns>(14);
                grid.AddAttribute(15, "ChildContent", (RenderFragment)(columns =>
                {
                    AddColumn(columns, 16, "SKU", "SKU");

                    columns.OpenComponent<GridColumn>(17);
                    columns.AddAttribute(18, "Field", "ProductName");
                    columns.AddAttribute(19, "HeaderText", PDictionary["Product Name"]);
                    // Product names render in a paragraph. The null-conditional operator avoids
                    // dereferencing a row that fails the cast to TopProductsView.
                    columns.AddAttribute(20, "Template", (RenderFragment<object>)(context => cell =>
                    {
                        var product = context as TopProductsView;
                        cell.OpenElement(21, "p");
                        cell.AddContent(22, product?.ProductName);
                        cell.CloseElement();
                    }));
                    columns.CloseComponent();

                    AddColumn(columns, 23, "Qty", "Qty");
                }));
                grid.CloseComponent();
            }));
            builder.CloseComponent();
        }
    }
}
