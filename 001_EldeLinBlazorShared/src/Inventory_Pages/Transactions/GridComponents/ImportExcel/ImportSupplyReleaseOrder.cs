/*
 * Defines the Excel layout for supply and release order lines and turns each imported row into a
 * GrnDetail for ImportGridBase.
 */
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.InventoryImports;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Transaction;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents.ImportExcel
{
    /// <summary>Excel import of supply and release order lines: product code and quantity.</summary>
    public class ImportSupplyReleaseOrder : ImportGridBase<ImportSupplyReleaseOrderVM, GrnDetail>
    {
        /// <summary>
        /// Each column carries an English and an Arabic header.
        /// </summary>
        protected override List<ExcelDataField> Columns() => new List<ExcelDataField>
        {
            Column(nameof(ImportSupplyReleaseOrderVM.ProductCode), "Product Code", "كود المنتج", true),
            Column(nameof(ImportSupplyReleaseOrderVM.Qty), "Qty", "الكمية", true),
        };

        /// <summary>
        /// Surrounding spaces are cut from the product code, and a null code stays null. When
        /// Number yields null, the quantity becomes 0.
        /// </summary>
        protected override GrnDetail ToDetail(ImportSupplyReleaseOrderVM row) => new GrnDetail
        {
            ProductCode = row.ProductCode?.Trim(),
            Qty = Number(row.Qty) ?? 0,
        };
    }
}
