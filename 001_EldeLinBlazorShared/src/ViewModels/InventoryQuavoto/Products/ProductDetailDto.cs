/*
 * A product master's full detail: titles, description, type, brand, manufacturer, category and
 * units, pricing and tax ids, expiry and warranty settings, and the products under it with their
 * taxes.
 */
namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products
{
    public class ProductDetailDto
    {
        public string Barcode { get; set; }
        public int? BrandId { get; set; }
        public string BrandName { get; set; }
        public int CategoryId { get; set; }
        public string Description { get; set; }
        public bool Disabled { get; set; }
        /// <summary>
        /// Expires is a flag kept beside the nullable ExpiryDate; neither property sets the other.
        /// </summary>
        public bool Expires { get; set; }
        public DateTime? ExpiryDate { get; set; }
        public string ForeignTypeName { get; set; }
        public bool HasVariants { get; set; }
        public int Id { get; set; }
        public short? ManufacturerId { get; set; }
        public string ManufacturerName { get; set; }
        public int PackSize { get; set; }
        /// <summary>
        /// The products under this master, each a NewProductDto with its own units, variants and
        /// references.
        /// </summary>
        public List<NewProductDto> Products { get; set; }
        public List<ProductTaxesVM> ProductTaxes { get; set; }
        public string ProductTitle { get; set; }
        public string ProductTitle2 { get; set; }
        public int ProductTypeId { get; set; }
        public byte? PurchaseTaxId { get; set; }
        /// <summary>
        /// SalesPrice is a non-nullable decimal, so it reads 0 when unset, while PurchaseTaxId and
        /// SalesTaxId are nullable bytes that can be left empty.
        /// </summary>
        public decimal SalesPrice { get; set; }
        public byte? SalesTaxId { get; set; }
        public bool ScaleBarcode { get; set; }
        public string TypeName { get; set; }
        public byte UnitCategoryId { get; set; }
        public string UnitCategoryName { get; set; }
        public byte UnitOfMeasureId { get; set; }
        public int WarrantyInMonths { get; set; }
    }
}
