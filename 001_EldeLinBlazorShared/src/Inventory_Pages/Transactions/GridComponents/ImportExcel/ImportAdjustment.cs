using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.InventoryImports;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Transaction;
using Microsoft.AspNetCore.Components;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents.ImportExcel
{
    /// <summary>
    /// Excel import of adjustment lines: product code, the counted (physical) quantity or the
    /// difference, and the cost. A reason that works on the stock count asks for the physical
    /// quantity; another reason for the difference.
    /// </summary>
    public class ImportAdjustment : ImportGridBase<ImportAdjustVM, GrnDetail>
    {
        [Parameter] public ReasonTypes ChosenReasonType { get; set; }

        private bool ByStockCount => ChosenReasonType?.Stock ?? true;

        protected override List<ExcelDataField> Columns() => new List<ExcelDataField>
        {
            Column(nameof(ImportAdjustVM.ProductCode), "Product Code", "كود المنتج", true),
            Column(nameof(ImportAdjustVM.PhysicalQty), "Physical Qty", "الكمية الفعلية", ByStockCount),
            Column(nameof(ImportAdjustVM.QtyDifference), "Qty Difference", "فرق الكمية", !ByStockCount),
            Column(nameof(ImportAdjustVM.Cost), "Cost", "التكلفة"),
        };

        protected override GrnDetail ToDetail(ImportAdjustVM row)
        {
            double? difference = Number(row.QtyDifference);
            return new GrnDetail
            {
                ProductCode = row.ProductCode?.Trim(),
                Qty = Number(row.PhysicalQty) ?? difference ?? 0,
                QtyDifference = difference,
                UnitCost = Number(row.Cost) ?? 0,
                ReasonTypeId = ChosenReasonType?.Id,
            };
        }
    }
}
