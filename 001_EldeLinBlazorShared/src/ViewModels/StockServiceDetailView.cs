using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Transaction;

namespace EldeLin.Blazor.Shared.ViewModels
{
    public class StockServiceDetailView : ServiceDetailParent
    {
        public string Description { get; set; }
        public int DiscountAmount { get; set; }
        public double DiscountPercentage { get; set; }
        public StockServiceDetailView GetClone() => (StockServiceDetailView)MemberwiseClone();
        public int Id { get; set; }
        public double? Price { get; set; }
        public double Qty { get; set; }
        public int ServiceId { get; set; }
        public double? TaxAmount { get; set; }
        public byte? TaxId { get; set; }
        public double TaxPercentage { get; set; }
        public byte? TaxType { get; set; }
        public Guid TempKey { get; set; }
        public double TotalAmount { get; set; }
    }
}
