/*
 * The shared definition behind one or more Product rows. It sets the type, category, brand,
 * manufacturer, unit category, purchase and sales tax, titles and description, with flags for
 * weight, variants, expiry and disabled. Products holds the rows built on it, and tags and taxes
 * attach through ProductTags and ProductTaxes.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Collections.Generic;
using EldeLin.Domain.AccountingQuavoto.Setup;
using EldeLin.Domain.Entities;
using EldeLin.Domain.InventoryQuavoto.Categories;

namespace EldeLin.Domain.InventoryQuavoto.Product
{
     public class ProductMaster
     {

          public int Id { get; set; }
          public byte ProductTypeId { get; set; }
          /// <summary>
          /// BrandId, CompanyId, LocationId and ManufacturerId are nullable, so a master can exist
          /// without them; CategoryId, ProductTypeId and UnitCategoryId are not nullable.
          /// </summary>
          public int? BrandId { get; set; }
          public int CategoryId { get; set; }
          public byte? CompanyId { get; set; }
          public short? LocationId { get; set; }
          public bool IsWeight { get; set; }
          /// <summary>
          /// A byte key matching UnitCategory.Id. UnitOfMeasure also carries a UnitCategoryId that
          /// points to the same table.
          /// </summary>
          public byte UnitCategoryId { get; set; }
          public bool HasVariants { get; set; }
          public short? ManufacturerId { get; set; }
          /// <summary>
          /// Both titles are required and capped at 50 characters, while Description is required
          /// with no length cap. All three start empty, which Required rejects by default.
          /// </summary>
          [MaxLength(50)]
          [Required]
          public string ProductTitle { get; set; } = string.Empty;
          [MaxLength(50)]
          [Required]
          public string ProductTitle2 { get; set; } = string.Empty;
          [Required]
          public string Description { get; set; } = string.Empty;
          /// <summary>
          /// PurchaseTaxId and SalesTaxId are separate optional keys, each backing its own Tax
          /// reference below.
          /// </summary>
          public byte? PurchaseTaxId { get; set; }
          public byte? SalesTaxId { get; set; }
          public bool Expires { get; set; }
          public bool Disabled { get; set; }
          public virtual Brand Brand { get; set; }
          public virtual Category Category { get; set; }
          public virtual ProductsType ProductType { get; set; }
          public virtual UnitCategory UnitCategory { get; set; }
          public virtual Manufacturer Manufacturer { get; set; }
          public virtual EldeLin.Domain.Entities.Tax PurchaseTax { get; set; }
          public virtual EldeLin.Domain.Entities.Tax SalesTax { get; set; }
          public virtual ICollection<Product> Products { get; set; }
          public virtual ICollection<ProductTag> ProductTags { get; set; }
          public virtual ICollection<ProductTaxes> ProductTaxes { get; set; }
     }
}
