namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto
{
    public class PurchaseOrderDetail : StockDetailParent
    {
        public Syncfusion.Blazor.Inputs.SfNumericTextBox<decimal?> DiscountPercentageCtrl { get; set; }
        public double PrevPrice { get; set; }
        public double? PrevStock { get; set; }
        public double PrevStockConverted { get; set; }
        public int? ProductUnitId { get; set; }
        public ProductPO Products { get; set; }
        public Syncfusion.Blazor.Inputs.SfNumericTextBox<decimal?> QtyCtrl { get; set; }
        public int DocumentHeaderId { get; set; }
        public ProductUnitPO ProductUnit { get; set; }

        /// <summary>
        /// Resets the line to an empty state for another product: amounts to zero, the product
        /// links cleared, and a one-to-one base unit.
        /// </summary>
        public void ClearDetail()
        {
            Qty = 0;
            UnitCost = 0;
            TaxAmount = 0;
            DiscountAmount = 0;
            Amount = 0;
            FreeOfCost = 0;
            ProductName = null;
            Products = null;
            ProductCode = null;
            ProductCodeTypeId = 0;
            PackageUnitRatio = 1;
            PackageUnitTypeId = 1;
            HasProduct = false;
        }
    }
}
