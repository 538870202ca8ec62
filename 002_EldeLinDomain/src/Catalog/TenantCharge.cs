/*
 * Records one payment charge for a tenant, keeping the amount both in its original currency and in
 * the transaction currency, along with text order, authorization, customer, agreement and card
 * identifiers and a save-card flag.
 */
namespace EldeLin.Domain.Catalog;

public class TenantCharge
{
    public int ID { get; set; }
    public string ChargeId { get; set; } = string.Empty;
    public int TenantId { get; set; }
    public double OriginalAmount { get; set; }                      // e.g. 55.00
    public string OriginalCurrency { get; set; } = string.Empty;                // "USD"
    public string OrderId { get; set; } = string.Empty;
    public string AuthorizationId { get; set; } = string.Empty;
    public bool SaveCard { get; set; }
    public string Timezone { get; set; } = string.Empty;
    /// <summary>
    /// Kept as text rather than a DateTime, so ordering rows by this string follows the letters of
    /// the month name, not time order.
    /// </summary>
    public string CreatedAt { get; set; } = string.Empty;                      // "Nov 16, 2016 4:16:58 AM"
    /// <summary>
    /// A numeric code held as a string, unlike OriginalCurrency, which holds a letter code.
    /// </summary>
    public string TransactionCurrency { get; set; } = string.Empty;          // "964"
    public double TransactionAmount { get; set; }                   // e.g. 67075.37
    public string CustomerId { get; set; } = string.Empty;
    public string AgreementId { get; set; } = string.Empty;
    public string CardId { get; set; } = string.Empty;
    public virtual Tenant? Tenant { get; set; }
}
