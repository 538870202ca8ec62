namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto
{
    public class PurchaseOrderDetail : StockDetailParent
    {
        public decimal DiscountPercentageCtrl { get; set; }
        public double PrevPrice { get; set; }
        public double PrevStock { get; set; }
        public double PrevStockConverted { get; set; }
        public int? ProductUnitId { get; set; }
        public ProductPO Products { get; set; }
        public decimal QtyCtrl { get; set; }
        public int DocumentHeaderId { get; set; }
        public ProductUnitPO ProductUnit { get; set; }
    }
}
