namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto
{
    public class GrnDetail : StockDetailParent
    {
        public string BatchTracked { get; set; }
        public string ChosenProductUnit { get; set; }
        public double EnteredQty { get; set; }
        public GrnDetail GetClone() => (GrnDetail)MemberwiseClone();
        public bool IsSupplierLinked { get; set; }
        public double? OldStockQuantity { get; set; }
        public string ProductName { get; set; }
        public int? ProductUnitId { get; set; }
        public ProductPO Products { get; set; }
        public double Quantity { get; set; }
    }
}
