/*
 * Holds a supplier's contact and bank details, Trn and partner code for one company. CurrencyId is
 * required and resolves to the Currency navigation, while IsIndividual may be null.
 */
using EldeLin.Domain.Entities;

namespace EldeLin.Domain.InventoryQuavoto;

public class Supplier
{
    public int Id { get; set; }
    public string? SupplierName { get; set; }
    public string? Address { get; set; }
    public string? Mobile { get; set; }
    public string? Phone { get; set; }
    public string? Email { get; set; }
    public string? WebSite { get; set; }
    public byte CurrencyId { get; set; }
    public string? Trn { get; set; }
    public string? BankName { get; set; }
    public string? BankAccNumber { get; set; }
    public string? NameOnCheque { get; set; }
    public byte CompanyId { get; set; }
    public string? PartnerCode { get; set; }
    public bool? IsIndividual { get; set; }
    public virtual Currency Currency { get; set; }
}
