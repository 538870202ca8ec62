using EldeLin.Application.Shared.Custom_Exceptions;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions
{
    /// <summary>
    /// Checks of one detail line before an inventory document is saved. A failed check throws an
    /// InventoryDetailException naming the value at fault and the grid column that holds it.
    /// </summary>
    public static class InventoryTransactionValidations
    {
        /// <summary>
        /// An adjustment line needs a product; a reason that adjusts quantities needs a quantity,
        /// and one that adjusts cost a cost that is not negative.
        /// </summary>
        public static void ValidateAdjustmentDetail(GrnDetail detail, ReasonTypes reason)
        {
            if (detail.ProductId == 0)
                throw new InventoryDetailException("Product", nameof(GrnDetail.ProductCode));
            if (reason?.Qty == true && detail.Qty == 0)
                throw new InventoryDetailException("Quantity", nameof(GrnDetail.Qty));
            if (reason?.Cost == true && detail.UnitCost < 0)
                throw new InventoryDetailException("Cost", nameof(GrnDetail.UnitCost));
        }

        /// <summary>An opening balance line needs a product, a quantity above zero and a cost that is not negative.</summary>
        public static void ValidateOpeningBalanceDetail(GrnDetail detail)
        {
            if (detail.ProductId == 0)
                throw new InventoryDetailException("Product", nameof(GrnDetail.ProductCode));
            if (detail.Qty <= 0)
                throw new InventoryDetailException("Quantity", nameof(GrnDetail.Qty));
            if (detail.UnitCost < 0)
                throw new InventoryDetailException("Cost", nameof(GrnDetail.UnitCost));
        }
    }
}
