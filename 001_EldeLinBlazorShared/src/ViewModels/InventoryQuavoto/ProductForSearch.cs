/*
 * Holds a product as returned by a product search, together with its supplier references, its
 * units with retail prices and barcodes, and its attribute variants. ProductUnitBarcode reads
 * through the first unit to pick a code for a line. Clone gives an editable copy whose supplier
 * references, units, retail prices and barcodes are new objects. ConvertToProductPO narrows the
 * product to a ProductPO built from its Id, units and category names.
 */
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.UOM;

namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto
{
    public class ProductForSearch
    {
        /// <summary>
        /// Id for the product unit
        /// </summary>
        public int Id { get; set; }
        public int ProductMasterId { get; set; }
        public string? Sku { get; set; }
        public string? Barcode { get; set; }
        /// <summary>The first barcode of the unit that was found, to type as a line's product code.</summary>
        public string? ProductUnitBarcode => ProductUnits?.FirstOrDefault()?.ProductBarcodes?.FirstOrDefault()?.Barcode ?? Barcode;
        public string? ProductReference { get; set; }
        /// <summary>
        /// Name in default web language
        /// </summary>
        public string ProductName { get; set; }

        /// <summary>
        /// Name in user prefered language
        /// </summary>
        public string? ProductName2 { get; set; }
        public decimal? PurchaseTaxPercentage { get; set; }
        public decimal? SalesTaxPercentage { get; set; }
        public decimal? CategoryPurchaseTaxPercentage { get; set; }
        public decimal? CategorySalesTaxPercentage { get; set; }
        public string? FeaturedImagePath { get; set; }
        public string? Base64Image { get; set; }
        public bool? HasVariants { get; set; }
        public bool Expires { get; set; } = false;
        public byte? ProductTypeId { get; set; }
        public byte UnitCategoryId { get; set; }
        public int? SupplierCode { get; set; }
        public int? CategoryId { get; set; }
        public string? CategoryName { get; set; }
        public string? ParentCategoryName { get; set; }
        public string? UnitCategoryName { get; set; }
        public bool Disabled { get; set; }
        /// <summary>
        /// Stock and Cost start at 0, not null, when the search gives no value.
        /// </summary>
        public double Stock { get; set; } = 0;
        public double Cost { get; set; } = 0;

        /// <summary>
        /// Has no initializer, so it is null until set; Clone turns a null list into an empty one
        /// on the copy.
        /// </summary>
        public virtual ICollection<ProductSearchSupplierReferenceDto> ProductSupplierReferences { get; set; }

        public virtual ICollection<ProductUnitPO> ProductUnits { get; set; }
        public virtual ICollection<ProductSearchVariantsDto>? ProductAttributeVariants { get; set; }
        /// <summary>
        /// The copy gets new lists of cloned supplier references and cloned units, so editing them
        /// leaves the original alone. ProductAttributeVariants and other reference members still
        /// point to the same objects as the original.
        /// </summary>
        public ProductForSearch Clone()
        {
            var product = (ProductForSearch)this.MemberwiseClone();
            product.ProductSupplierReferences = product.ProductSupplierReferences != null ? product.ProductSupplierReferences.Select(v => v.Clone()).ToList() : new List<ProductSearchSupplierReferenceDto>();
            product.ProductUnits = product.ProductUnits != null ? product.ProductUnits.Select(v => v.Clone()).ToList() : new List<ProductUnitPO>();
            return product;
        }
        /// <summary>
        /// Null CategoryName or ParentCategoryName become empty strings. ProductUnits is assigned
        /// directly, not through Clone.
        /// </summary>
        public ProductPO ConvertToProductPO()
        {
            return new ProductPO { Id = this.Id, ProductUnits = this.ProductUnits, CategoryName = this.CategoryName ?? string.Empty, ParentCategoryName = this.ParentCategoryName ?? string.Empty };
        }
    }

    public class ProductSearchSupplierReferenceDto
    {
        public int Id { get; set; }
        public int? SupplierId { get; set; } // Optional Navigation Property to Partner
        public string? ProductReference { get; set; }

        /// <summary>
        /// Starts as a new SearchSupplierDTO, so it is not null unless set so. Clone is memberwise,
        /// so the copy shares this same Supplier object.
        /// </summary>
        public SearchSupplierDTO Supplier { get; set; } = new();

        public ProductSearchSupplierReferenceDto Clone()
        {
            return (ProductSearchSupplierReferenceDto)this.MemberwiseClone();
        }
    }

    public class SearchSupplierDTO
    {
        public int Id { get; set; }
        public string? PartnerCode { get; set; }
        public string? SupplierName { get; set; }
    }

    /// <summary>
    /// One sellable unit of a product: its unit of measure, pack size, retail prices per price
    /// group and barcodes.
    /// </summary>
    public class ProductUnitPO
    {
        public int Id { get; set; }
        public byte UnitOfMeasureId { get; set; }
        public decimal PackUnits { get; set; }

        /// <summary>
        /// Has no initializer and is null until set; Clone gives the copy an empty list in that
        /// case.
        /// </summary>
        public List<RetailPrice> Retails { get; set; }

        public virtual UnitOfMeasureDto UnitOfMeasure { get; set; }

        public virtual ICollection<ProductSearchBarcodeDto> ProductBarcodes { get; set; } = new List<ProductSearchBarcodeDto>();

        /// <summary>
        /// Retails and ProductBarcodes become new lists of cloned items. UnitOfMeasure stays shared
        /// with the original.
        /// </summary>
        public ProductUnitPO Clone()
        {
            var unit = (ProductUnitPO)this.MemberwiseClone();
            unit.Retails = unit.Retails != null ? unit.Retails.Select(v => v.Clone()).ToList() : new List<RetailPrice>();
            unit.ProductBarcodes = unit.ProductBarcodes != null ? unit.ProductBarcodes.Select(v => v.Clone()).ToList() : new List<ProductSearchBarcodeDto>();
            return unit;
        }
    }

    /// <summary>
    /// One retail price for an optional price group; Clone is memberwise and all members are values
    /// or strings.
    /// </summary>
    public class RetailPrice
    {
        public int? PriceGroupId { get; set; }
        public decimal? Retail { get; set; }

        public string? PriceGroupName { get; set; }

        public RetailPrice Clone()
        {
            return (RetailPrice)this.MemberwiseClone();
        }
    }

    /// <summary>
    /// One barcode of a unit, with optional expiry date, available quantity and system-generated
    /// flag. Barcode starts empty.
    /// </summary>
    public class ProductSearchBarcodeDto
    {
        public int Id { get; set; }
        public string Barcode { get; set; } = string.Empty;
        public bool? IsSystemGenerated { get; set; }
        public DateTime? ExpiryDate { get; set; }
        public double? AvailableQty { get; set; }
        public ProductSearchBarcodeDto Clone()
        {
            return (ProductSearchBarcodeDto)this.MemberwiseClone();
        }

    }
    /// <summary>
    /// One attribute variant of a searched product. Unlike AttributeName, ParentAttributeName
    /// starts empty rather than null.
    /// </summary>
    public class ProductSearchVariantsDto
    {
        public short AttributesVariantId { get; set; }
        public string? AttributeName { get; set; }
        public string ParentAttributeName { get; set; } = string.Empty;
        public byte? AttributeId { get; set; }

    }
}
