/*
 * Turns parsed spreadsheet rows for opening balances into GrnDetail lines. Columns declares the
 * three sheet columns and ToDetail converts each ImportOpeningBalanceVM row.
 */
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.InventoryImports;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Transaction;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents.ImportExcel
{
    /// <summary>Excel import of opening balance lines: product code, quantity and cost.</summary>
    public class ImportopeningBal : ImportGridBase<ImportOpeningBalanceVM, GrnDetail>
    {
        /// <summary>
        /// All three columns pass true as Column's fourth argument, including Cost.
        /// </summary>
        protected override List<ExcelDataField> Columns() => new List<ExcelDataField>
        {
            Column(nameof(ImportOpeningBalanceVM.ProductCode), "Product Code", "كود المنتج", true),
            Column(nameof(ImportOpeningBalanceVM.Qty), "Qty", "الكمية", true),
            Column(nameof(ImportOpeningBalanceVM.Cost), "Cost", "التكلفة", true),
        };

        /// <summary>
        /// The product code is trimmed, but unlike the transfer import a missing code stays null. A
        /// null from Number for Qty or Cost becomes 0, and Cost is stored as UnitCost.
        /// </summary>
        protected override GrnDetail ToDetail(ImportOpeningBalanceVM row) => new GrnDetail
        {
            ProductCode = row.ProductCode?.Trim(),
            Qty = Number(row.Qty) ?? 0,
            UnitCost = Number(row.Cost) ?? 0,
        };
    }
}
