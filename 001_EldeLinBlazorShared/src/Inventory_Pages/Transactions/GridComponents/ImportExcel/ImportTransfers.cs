/*
 * Turns parsed spreadsheet rows for stock transfers into TransferDetail lines. Columns declares
 * the three sheet columns, each with two captions, and ToDetail converts each ImportTransferVM row
 * into one detail.
 */
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.InventoryImports;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Transaction;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents.ImportExcel
{
    /// <summary>Excel import of transfer lines: product code, quantity and whether the quantity must match exactly.</summary>
    public class ImportTransfers : ImportGridBase<ImportTransferVM, TransferDetail>
    {
        /// <summary>
        /// Product Code and Qty pass true as Column's fourth argument. Exact Qty leaves it out and
        /// takes Column's default.
        /// </summary>
        protected override List<ExcelDataField> Columns() => new List<ExcelDataField>
        {
            Column(nameof(ImportTransferVM.ProductCode), "Product Code", "كود المنتج", true),
            Column(nameof(ImportTransferVM.Qty), "Qty", "الكمية", true),
            Column(nameof(ImportTransferVM.ExactQty), "Exact Qty", "كمية مطابقة"),
        };

        /// <summary>
        /// A missing product code becomes an empty string after trimming. A null from Number or
        /// YesNo falls back to 0 or false, so every row yields a complete detail.
        /// </summary>
        protected override TransferDetail ToDetail(ImportTransferVM row) => new TransferDetail
        {
            ProductCode = row.ProductCode?.Trim() ?? string.Empty,
            Qty = Number(row.Qty) ?? 0,
            ExactQty = YesNo(row.ExactQty) ?? false,
        };
    }
}
