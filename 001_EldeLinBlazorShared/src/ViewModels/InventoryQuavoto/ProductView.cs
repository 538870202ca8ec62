namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto
{
    /// <summary>
    /// Product line used when picking products in quotations, sales and stock adjustments.
    /// </summary>
    public class ProductView
    {
        /// <summary>
        /// In case of quotation and sales it is product unit id as some products have variants
        /// In case of stock adjustments, It is product id since variants in stock adjustments are treated individually
        /// </summary>
        public int Id { get; set; }
        public string Sku { get; set; } = string.Empty;
        public int ProductMasterId { get; set; }
        public string ProductName { get; set; } = string.Empty;
        public string Barcode { get; set; } = string.Empty;
        /// <summary>
        /// Has no initializer, so it may be null.
        /// </summary>
        public virtual ICollection<ProductUnitPO> ProductUnits { get; set; }
        public double Qty { get; set; } = 0;
        /// <summary>
        /// Optional; for stock adjustments it can hold the unit while Id holds the product.
        /// </summary>
        public int? ProductUnitId { get; set; }
        public string FeaturedImagePath { get; set; } = string.Empty;
        public string Base64Image { get; set; } = string.Empty;
        public bool Disabled { get; set; } = false;
    }
}
