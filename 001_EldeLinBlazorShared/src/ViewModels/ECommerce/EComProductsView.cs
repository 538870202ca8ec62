namespace EldeLin.Blazor.Shared.ViewModels.ECommerce
{
    /// <summary>
    /// A product as the e-commerce store lists it: barcode, names, category, price, cost, stock,
    /// tax, packing and promotion.
    /// </summary>
    public class EComProductsView
    {
        public int Id { get; set; }
        public string Barcode { get; set; }
        /// <summary>1 standard, 2 scale.</summary>
        public int BarcodeTypeId { get; set; }
        public string ProductName { get; set; }
        public string ProductName2 { get; set; }
        public string CategoryName { get; set; }
        public string SKU { get; set; }
        public double Price { get; set; }
        public double? Cost { get; set; }
        public double Qty { get; set; }
        public double Tax { get; set; }
        public double? PackUnits { get; set; }
        public string UnitName { get; set; }
        public double? PromoPrice { get; set; }
        public DateTime? PromoDateFrom { get; set; }
        public DateTime? PromoDateTo { get; set; }
    }
}
