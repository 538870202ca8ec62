/*
 * A product's full record: names, SKU, base unit, cost and stock, audit dates and users, and its
 * variants, images, supplier references and units as child lists.
 */
namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products
{
    public class NewProductDto
    {
        public string BaseUnitName { get; set; }
        /// <summary>
        /// Cost and StockQuantity are nullable, so a product with no value for either carries null
        /// rather than 0.
        /// </summary>
        public double? Cost { get; set; }
        public string CreatedByName { get; set; }
        /// <summary>
        /// DateCreated and DateLastModified are not nullable, so an unset value reads as
        /// DateTime.MinValue.
        /// </summary>
        public DateTime DateCreated { get; set; }
        public DateTime DateLastModified { get; set; }
        public int Id { get; set; }
        public bool IsDiscontinued { get; set; }
        public List<ProductVariantsDto> ProductAttributeVariants { get; set; }
        public List<ProductImagesDto> ProductImages { get; set; }
        public int ProductMasterId { get; set; }
        public string ProductName { get; set; }
        public string ProductName2 { get; set; }
        public List<SupplierReferenceDto> ProductSupplierReferences { get; set; }
        public List<ProductUnitsDto> ProductUnits { get; set; }
        public string Remarks { get; set; }
        public string Sku { get; set; }
        public double? StockQuantity { get; set; }
        public string UpdatedByName { get; set; }
    }
}
