/*
 * Shows a modal dialog with a supplier and product header and a paged, filterable grid of
 * transaction history for one product and supplier pair. The grid fetches its rows from a Web API
 * endpoint. OpenDialog loads a supplier reference by id, copies its product and supplier ids into
 * the component and loads the translation dictionary. It then makes the dialog visible and
 * re-renders, and the grid URL is built from those ids during that render. Double-clicking a grid
 * row passes the row's stock header id and document type to a second modal, which is rendered
 * beside the dialog and captured by reference.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.InventoryServices.Products;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Popups;

namespace EldeLin.Blazor.Shared.Components.ProductComponents
{
    public class ProductTransactionsBySupplier : ComponentBase
    {
        [Inject]
        public IDictionaryService _DictionaryService { get; set; }
        [Inject]
        public IProductsService ProductsService { get; set; }


        /// <summary>
        /// Bound two-way to the dialog's Visible attribute, so closing the dialog with the close
        /// icon or Escape writes false back through VisibleChanged.
        /// </summary>
        public bool ShowDialog { get; set; } = false;
        /// <summary>
        /// Both ids default to 0 and are overwritten by OpenDialog from the loaded reference, so
        /// the values a parent passes in are replaced once the dialog opens.
        /// </summary>
        [Parameter]
        public int ProductId { get; set; } = 0;
        [Parameter]
        public int SupplierId { get; set; } = 0;
        /// <summary>
        /// Starts as an empty instance, so reading SupplierName and ProductName while building the
        /// render tree doesn't dereference null before a reference is loaded.
        /// </summary>
        public ProductSupplierReferenceDto SupplierReference { get; set; } = new();
        public Dictionary<string, string> PODictionary { get; set; }
        /// <summary>
        /// Looks up a label by its English text; a key missing from the dictionary yields null, and
        /// that header or label renders empty.
        /// </summary>
        public string TranslateTxt(string txt) => PODictionary.GetValueOrDefault(txt);
        /// <summary>
        /// Filled by the component reference capture at the end of BuildRenderTree, so it is null
        /// until the first render has completed.
        /// </summary>
        public TransactionDetailsModal TransactionDetailsModal { get; set; }


        /// <summary>
        /// Maps the sign of a quantity to CSS classes from the style block at the end of the render
        /// tree, for example -3 gives "number negative-number", 5 gives "number positive-number"
        /// and 0 gives no class.
        /// </summary>
        public string ValidateQty(double qty)
        {
            if (qty < 0)
            {
                return "number negative-number";
            }
            else if (qty > 0)
            {
                return "number positive-number";
            }
            else
            {
                return String.Empty;
            }
        }

        /// <summary>
        /// The ids must be assigned before StateHasChanged, because the grid URL is rebuilt from
        /// ProductId and SupplierId on that render; setting ShowDialog last keeps the dialog hidden
        /// if an earlier await throws.
        /// </summary>
        public async Task OpenDialog(int SupplierRefId)
        {
            try
            {
                SupplierReference = await ProductsService.GetSupplierReference(SupplierRefId);
                ProductId = SupplierReference.ProductId;
                SupplierId = SupplierReference.SupplierId;
                PODictionary = await _DictionaryService.GetDictionary(4);
                ShowDialog = true;
                StateHasChanged();
            }
            catch (Exception ex)
            {
                // Rethrows unchanged, so the caller sees the original exception; if GetDictionary
                // fails, the ids have already been replaced but ShowDialog stays false.
                throw;
            }
        }

        /// <summary>
        /// Forwards to the captured modal instance; the grid's double-click handler is the caller,
        /// with the row's StockHeaderId and DocumentTypeId.
        /// </summary>
        public void ShowDocumentDetail(int headerId, byte docTypeId)
        {
            TransactionDetailsModal.OpenModal(headerId, docTypeId);
        }

        /// <summary>
        /// Sequence numbers are literal and fixed per position so the renderer can diff successive
        /// renders; inserting an element needs a new unused number, not a renumbering done at
        /// runtime.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfDialog>(0);
            builder.AddAttribute(1, "IsModal", true);
            builder.AddAttribute(2, "EnableResize", true);
            builder.AddAttribute(3, "AllowDragging", true);
            builder.AddAttribute(4, "Width", "1300");
            builder.AddAttribute(5, "ShowCloseIcon", true);
            builder.AddAttribute(6, "CloseOnEscape", true);
            builder.AddAttribute(7, "Visible", ShowDialog);
            // Keeps ShowDialog in sync when the dialog closes itself, so the next OpenDialog
            // render does not fight a stale true value.
            builder.AddAttribute(8, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => ShowDialog = value));
            builder.AddAttribute(9, "ChildContent", (RenderFragment)(dialogBuilder =>
            {
                dialogBuilder.OpenComponent<DialogTemplates>(10);
                dialogBuilder.AddAttribute(11, "Content", (RenderFragment)(contentBuilder =>
                {
                    contentBuilder.OpenElement(12, "div");
                    contentBuilder.AddAttribute(13, "class", "row");
                    contentBuilder.OpenElement(14, "div");
                    contentBuilder.AddAttribute(15, "class", "col-sm-6");
                    contentBuilder.OpenElement(16, "b");
                    contentBuilder.AddAttribute(17, "class", "d-flex gap-3");
                    contentBuilder.AddContent(18, TranslateTxt("Supplier"));
                    contentBuilder.AddContent(19, " : ");
                    contentBuilder.OpenElement(20, "h3");
                    contentBuilder.AddContent(21, SupplierReference.SupplierName);
                    contentBuilder.CloseElement();
                    contentBuilder.CloseElement();
                    contentBuilder.CloseElement();
                    contentBuilder.AddMarkupContent(22, "\n                ");
                    contentBuilder.OpenElement(23, "div");
                    contentBuilder.AddAttribute(24, "class", "col-sm-6");
                    contentBuilder.OpenElement(25, "b");
                    contentBuilder.AddAttribute(26, "class", "d-flex gap-3");
                    contentBuilder.AddContent(27, TranslateTxt("Product Name"));
                    contentBuilder.AddContent(28, " : ");
                    contentBuilder.OpenElement(29, "h3");
                    contentBuilder.AddContent(30, SupplierReference.ProductName);
                    contentBuilder.CloseElement();
                    contentBuilder.CloseElement();
                    contentBuilder.CloseElement();
                    contentBuilder.CloseElement();
                    contentBuilder.AddMarkupContent(31, "\n            ");
                    contentBuilder.OpenComponent<SfGrid<ProductHistory>>(32);
                    contentBuilder.AddAttribute(33, "AllowPaging", true);
                    contentBuilder.AddAttribute(34, "AllowResizing", true);
                    contentBuilder.AddAttribute(35, "AllowSorting", false);
                    contentBuilder.AddAttribute(36, "ShowColumnChooser", true);
                    contentBuilder.AddAttribute(37, "AllowFiltering", true);
                    contentBuilder.AddAttribute(38, "AllowReordering", true);
                    // Persistence lets the grid restore its paging, filtering and column layout
                    // between visits instead of resetting each time.
                    contentBuilder.AddAttribute(39, "EnablePersistence", true);
                    contentBuilder.AddAttribute(40, "ChildContent", (RenderFragment)(gridBuilder =>
                    {
                        gridBuilder.OpenComponent<GridFilterSettings>(41);
                        gridBuilder.AddAttribute(42, "Type", Syncfusion.Blazor.Grids.FilterType.Excel);
                        gridBuilder.CloseComponent();
                        gridBuilder.AddMarkupContent(43, "\n                    ");
                        gridBuilder.OpenComponent<GridPageSettings>(44);
                        // Ten rows per page by default, with five page numbers shown in the pager
                        // and a page size picker offering 5, 10, 20 or 50.
                        gridBuilder.AddAttribute(45, "PageCount", 5);
                        gridBuilder.AddAttribute(46, "PageSize", 10);
                        gridBuilder.AddAttribute(47, "PageSizes", new string[] { "5", "10", "20", "50" });
                        gridBuilder.CloseComponent();
                        gridBuilder.AddMarkupContent(48, "\n                ");
                        gridBuilder.OpenComponent<GridEvents<ProductHistory>>(49);
                        // Row data comes from the clicked ProductHistory record, so the details
                        // modal opens on that transaction's stock header and document type.
                        gridBuilder.AddAttribute(50, "OnRecordDoubleClick", EventCallback.Factory.Create<RecordDoubleClickEventArgs<ProductHistory>>(this,
                            args => ShowDocumentDetail(args.RowData.StockHeaderId, args.RowData.DocumentTypeId)));
                        gridBuilder.CloseComponent();
                        gridBuilder.AddMarkupContent(51, "\n                ");
                        gridBuilder.OpenComponent<SfDataManager>(52);
                        // With the Web API adaptor, the grid sends its paging and filter requests
                        // to this relative URL and does not hold the full list locally.
                        gridBuilder.AddAttribute(53, "Adaptor", Adaptors.WebApiAdaptor);
                        // Built from the current ids on each render, for example ProductId 12 and
                        // SupplierId 3 give
                        // "api/Product/TransactionsBySupplier?productId=12&SupplierId=3".
                        gridBuilder.AddAttribute(54, "Url", $"api/Product/TransactionsBySupplier?productId={ProductId}&SupplierId={SupplierId}");
                        gridBuilder.CloseComponent();
                        gridBuilder.AddMarkupContent(55, "\n\n                ");
                        gridBuilder.OpenComponent<GridColumns>(56);
                        gridBuilder.AddAttribute(57, "ChildContent", (RenderFragment)(columnsBuilder =>
                        {
                            columnsBuilder.OpenComponent<GridColumn>(58);
                            columnsBuilder.AddAttribute(59, "Field", "ReferenceNumber");
                            columnsBuilder.AddAttribute(60, "HeaderText", TranslateTxt("Ref"));
                            columnsBuilder.AddAttribute(61, "AllowSorting", false);
                            columnsBuilder.CloseComponent();
                            columnsBuilder.AddMarkupContent(62, "\n                    ");
                            columnsBuilder.OpenComponent<GridColumn>(63);
                            columnsBuilder.AddAttribute(64, "Field", "PostingDate");
                            columnsBuilder.AddAttribute(65, "HeaderText", TranslateTxt("Date"));
                            columnsBuilder.AddAttribute(66, "Format", "d");
                            columnsBuilder.CloseComponent();
                            columnsBuilder.AddMarkupContent(67, "\n                    ");
                            columnsBuilder.OpenComponent<GridColumn>(68);
                            columnsBuilder.AddAttribute(69, "Field", "UnitName");
                            columnsBuilder.AddAttribute(70, "HeaderText", TranslateTxt("Uom"));
                            columnsBuilder.CloseComponent();
                            columnsBuilder.AddMarkupContent(71, "\n                    ");
                            columnsBuilder.OpenComponent<GridColumn>(72);
                            columnsBuilder.AddAttribute(73, "AutoFit", true);
                            columnsBuilder.AddAttribute(74, "Field", "Qty");
                            columnsBuilder.AddAttribute(75, "HeaderText", TranslateTxt("Qty"));
                            // The cell colour follows the sign of Qty while the displayed number
                            // is QtyInBase with two decimals, for example Qty -2 and QtyInBase -24
                            // give a negative-number span showing "-24.00"; filtering still runs
                            // on the Qty field.
                            columnsBuilder.AddAttribute(76, "Template", (RenderFragment<object>)(context => cellBuilder =>
                            {
                                // A null or mistyped context is replaced by an empty record, so
                                // the cell still renders instead of throwing.
                                var history = context as ProductHistory ?? new ProductHistory();
                                cellBuilder.OpenElement(77, "span");
                                cellBuilder.AddAttribute(78, "class", ValidateQty(history.Qty));
                                cellBuilder.AddContent(79, string.Format("{0:0.00}", history.QtyInBase));
                                cellBuilder.CloseElement();
                            }));
                            columnsBuilder.CloseComponent();
                            columnsBuilder.AddMarkupContent(80, "\n\n                    ");
                            columnsBuilder.OpenComponent<GridColumn>(81);
                            columnsBuilder.AddAttribute(82, "Field", "UnitCost");
                            columnsBuilder.AddAttribute(83, "HeaderText", TranslateTxt("Cost"));
                            // The column is declared on UnitCost for filtering, but the template
                            // shows LandingCost with two decimals.
                            columnsBuilder.AddAttribute(84, "Template", (RenderFragment<object>)(context => cellBuilder =>
                            {
                                var history = context as ProductHistory ?? new ProductHistory();
                                cellBuilder.OpenElement(85, "div");
                                cellBuilder.AddContent(86, string.Format("{0:0.00}", history.LandingCost));
                                cellBuilder.CloseElement();
                            }));
                            columnsBuilder.CloseComponent();
                            columnsBuilder.AddMarkupContent(87, "\n\n                    ");
                            columnsBuilder.OpenComponent<GridColumn>(88);
                            columnsBuilder.AddAttribute(89, "Field", "AvgCost");
                            columnsBuilder.AddAttribute(90, "HeaderText", TranslateTxt("Avg Cost"));
                            columnsBuilder.AddAttribute(91, "Template", (RenderFragment<object>)(context => cellBuilder =>
                            {
                                cellBuilder.OpenElement(92, "span");
                                // If the context is not a ProductHistory, the argument is null and
                                // string.Format renders it as an empty string, so the cell stays
                                // blank.
                                cellBuilder.AddContent(93, string.Format("{0:0.00}", (context as ProductHistory)?.AvgCost));
                                cellBuilder.CloseElement();
                            }));
                            columnsBuilder.CloseComponent();
                            columnsBuilder.AddMarkupContent(94, "\n\n                    ");
                            columnsBuilder.OpenComponent<GridColumn>(95);
                            columnsBuilder.AddAttribute(96, "AutoFit", true);
                            columnsBuilder.AddAttribute(97, "Field", "TargetLocationName");
                            columnsBuilder.AddAttribute(98, "HeaderText", TranslateTxt("Target Location"));
                            columnsBuilder.AddAttribute(99, "AllowSorting", false);
                            columnsBuilder.CloseComponent();
                        }));
                        gridBuilder.CloseComponent();
                    }));
                    contentBuilder.CloseComponent();
                }));
                dialogBuilder.CloseComponent();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(100, "\n\n");
            builder.OpenComponent<TransactionDetailsModal>(101);
            // Stores the rendered modal instance so ShowDocumentDetail can call OpenModal on it.
            builder.AddComponentReferenceCapture(102, value => TransactionDetailsModal = (TransactionDetailsModal)value);
            builder.CloseComponent();
            builder.AddMarkupContent(103, "\n\n\n");
            // Defines the background colours for the negative-number and positive-number classes
            // chosen by ValidateQty.
            builder.AddMarkupContent(104, "<style>\n    .negative-number {\n        background-color: #df49499e;\n    }\n\n    .positive-number {\n        background-color: #47cb8e;\n    }\n</style>");
        }
    }
}
