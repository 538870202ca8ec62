/*
 * Describes a sellable service with names, price, image path, SKU and barcode, grouped by
 * ServiceTypeId. Its ServiceType reference uses the ServiceType type from the accounting vouchers
 * namespace, not PosServiceType.
 */
using EldeLin.Domain.AccountingQuavoto.Vouchers;

namespace EldeLin.Domain.POSQuavoto.PosServices;

public class PosServiceProduct
{
    public int Id { get; set; }
    public int ServiceTypeId { get; set; }
    public string? Name { get; set; }
    public string? ForiegnName { get; set; }
    public double Price { get; set; }
    public string? ImagePath { get; set; }
    /// <summary>
    /// HasImage is stored apart from ImagePath; nothing here keeps them in step.
    /// </summary>
    public bool HasImage { get; set; }
    public string? Sku { get; set; }
    public string? Barcode { get; set; }

    public virtual ServiceType? ServiceType { get; set; }
}
