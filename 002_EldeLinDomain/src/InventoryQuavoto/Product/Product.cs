/*
 * A product row that belongs to one ProductMaster. It holds its own SKU and names, who created and
 * last changed it and when, its image and discontinued flags, and the collections of reorder
 * rules, attribute variants, images, supplier references and units, along with the stock and
 * document lines that use it.
 */
using System.ComponentModel.DataAnnotations;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using EldeLin.Domain.Entities;
using EldeLin.Domain.InventoryQuavoto.Setup;
using EldeLin.Domain.InventoryQuavoto.Transactions;

namespace EldeLin.Domain.InventoryQuavoto.Product
{
     public class Product
     {
          public int Id { get; set; }
          public int ProductMasterId { get; set; }
          /// <summary>
          /// CreatedById and UpdatedById point to application users through the CreatedBy and
          /// UpdatedBy references below.
          /// </summary>
          public int CreatedById { get; set; }
          public DateTime DateCreated { get; set; }
          public int UpdatedById { get; set; }
          public DateTime DateLastModified { get; set; }
          /// <summary>
          /// Sku and ProductName are required and capped at 50 characters. Both start empty, which
          /// Required rejects by default, so they must be set before validation passes.
          /// </summary>
          [MaxLength(50)]
          [Required]
          public string Sku { get; set; } = string.Empty;
          [MaxLength(50)]
          [Required]
          public string ProductName { get; set; } = string.Empty;
          [MaxLength(50)]
          public string ProductName2 { get; set; } = string.Empty;
          public string Remarks { get; set; } = string.Empty;
          public string ImageId { get; set; }
          /// <summary>
          /// ProductReorders has no setter and starts as an empty list, so reorder rules are added
          /// to this list rather than the list being replaced.
          /// </summary>
          public virtual ICollection<ProductReorder> ProductReorders { get; } = new List<ProductReorder>();
          public bool IsDiscontinued { get; set; }
          public bool HasImage { get; set; }
          public virtual ProductMaster ProductMaster { get; set; }
          public virtual EldeLin.Domain.Entities.ApplicationUser CreatedBy { get; set; }
          public virtual ApplicationUser UpdatedBy { get; set; }
          public virtual ICollection<ProductAttributeVariant> ProductAttributeVariants { get; set; }
          public virtual ICollection<ProductImage> ProductImages { get; set; }
          public virtual ICollection<ProductSupplierReference> ProductSupplierReferences { get; set; }
          public virtual ICollection<ProductUnit> ProductUnits { get; set; }
          public virtual ICollection<StockDetail> StockDetails { get; set; }
          public virtual ICollection<DocumentDetail> DocumentDetails { get; set; }
     }
}
