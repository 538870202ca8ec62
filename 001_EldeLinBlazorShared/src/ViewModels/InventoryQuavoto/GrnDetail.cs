namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto
{
    public class GrnDetail : StockDetailParent
    {
        public bool? BatchTracked { get; set; }
        public ProductUnitPO ChosenProductUnit { get; set; }
        public double EnteredQty { get; set; }
        public GrnDetail GetClone() => (GrnDetail)MemberwiseClone();
        public bool IsSupplierLinked { get; set; }
        public double? OldStockQuantity { get; set; }
        public string ProductName { get; set; }
        public int? ProductUnitId { get; set; }
        public ProductPO Products { get; set; }
        public double? Quantity { get; set; }

        /// <summary>
        /// Resets the line to an empty state for another product: amounts to zero, the product
        /// links cleared, and a one-to-one base unit.
        /// </summary>
        public void ClearStockDetail()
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
