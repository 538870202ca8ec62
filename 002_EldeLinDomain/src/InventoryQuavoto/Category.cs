/*
 * Describes a product category that can sit under a parent category, with a level, pricing method,
 * stock movement type, optional purchase and sales taxes, image and turnover ratio. It also links
 * product account setups and category taxes; both collections are declared non-nullable but start
 * as null, so they hold nothing until they are assigned or loaded.
 */
using EldeLin.Domain.AccountingQuavoto.RetailAcc;
using EldeLin.Domain.Entities;
using EldeLin.Domain.InventoryQuavoto.Categories;

namespace EldeLin.Domain.InventoryQuavoto;

public class Category
{
    public int Id { get; set; }
    public string CategoryName { get; set; } = string.Empty;
    public string CategoryCode { get; set; } = string.Empty;
    /// <summary>
    /// Null for a category with no parent; Parent is the navigation that resolves this key.
    /// </summary>
    public int? ParentId { get; set; }
    public byte? CategoryLevel { get; set; }
    public int? StockMovementTypeId { get; set; }
    public int? PricingMethodId { get; set; }
    public bool BundleCategory { get; set; }
    public string OldSystemCode { get; set; } = string.Empty;
    public byte? PurchaseTaxId { get; set; }
    public byte? SalesTaxId { get; set; }
    public string? ImagePath { get; set; }
    public double TurnoverRatio { get; set; }
    public string? ForeignCategoryName { get; set; }
    public Category? Parent { get; set; }
    public PricingMethod? PricingMethod { get; set; }

    public virtual Tax? PurchaseTax { get; set; }
    public virtual Tax? SalesTax { get; set; }
    public virtual ICollection<ProductAccountSetup> ProductAccountSetup { get; set; } = null!;
    public virtual ICollection<ProductCategoryTaxes> ProductCategoryTaxes { get; set; } = null!;
}
