namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products
{
    public class ProductDetailDto
    {
        public int CategoryId { get; set; }
        public bool Disabled { get; set; }
        public bool Expires { get; set; }
        public bool HasVariants { get; set; }
        public int Id { get; set; }
        public short? ManufacturerId { get; set; }
        public List<NewProductDto> Products { get; set; }
        public List<ProductTaxesVM> ProductTaxes { get; set; }
        public string ProductTitle { get; set; }
        public string ProductTitle2 { get; set; }
        public int ProductTypeId { get; set; }
        public byte UnitCategoryId { get; set; }
    }
}
