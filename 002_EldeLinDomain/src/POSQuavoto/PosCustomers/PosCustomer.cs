/*
 * Holds a point-of-sale customer with contact details, a barcode, a TotalRoyaltyPts figure and
 * registration data, plus links to its location, registration type, point entries, invoices of
 * three kinds and saved addresses. No collection here is created on construction, and each is
 * nullable, so a new customer has null collections until they are assigned or loaded.
 */
using EldeLin.Domain.Entities;
using EldeLin.Domain.POSQuavoto.Invoices;
using EldeLin.Domain.ECommerce.Invoices;
using EldeLin.Domain.POSQuavoto.ArchivedInvoices;

namespace EldeLin.Domain.POSQuavoto.PosCustomers;
public class PosCustomer
{
    public int Id { get; set; }
    public string? Name { get; set; }
    public string? Contact { get; set; }
    public string? Email { get; set; }
    /// <summary>
    /// Barcode starts as an empty string rather than null, so barcode comparisons never meet null
    /// on a new instance.
    /// </summary>
    public string Barcode { get; set; } = string.Empty;
    /// <summary>
    /// This total is a stored value; nothing here sums it from PosCustomersPts, so the two stay in
    /// step only if callers update both.
    /// </summary>
    public double TotalRoyaltyPts { get; set; }
    public short? RegistrationLocation { get; set; }
    public DateTime RegistrationDate { get; set; }
    public int RegistrationType { get; set; }
    public int? UserId { get; set; }

    public virtual Location? Location { get; set; }
    public virtual RegistrationType? RegistrationTypeNavigation { get; set; }
    public virtual ICollection<PosCustomerPts>? PosCustomersPts { get; set; }
    public virtual ICollection<InvoiceHeader>? InvoiceHeaders { get; set; }
    public virtual ICollection<EComInvoiceHeader>? EComInvoiceHeader { get; set; }
    public virtual ICollection<ArchivedInvoiceHeader>? ArchivedInvoiceHeaders { get; set; }
    public virtual ICollection<PosCustomersAddresses>? Addresses { get; set; }
}
