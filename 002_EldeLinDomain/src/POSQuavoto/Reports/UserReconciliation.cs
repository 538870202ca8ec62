/*
 * Records one reconciliation line under a report header: for a payment type and currency, the book
 * value against the actual value, an extra amount and an exchange rate, with the actual value
 * split into denomination rows. Every money field is a nullable double, so sums and differences
 * need null handling.
 */
using EldeLin.Domain.AccountingQuavoto.Setup;
using EldeLin.Domain.POSQuavoto.Downloads;
using EldeLin.Domain.POSQuavoto.Shifts;

namespace EldeLin.Domain.POSQuavoto.Reports;
public class UserReconciliation
{
    public int Id { get; set; }
    public int ReportHeaderId { get; set; }
    public int? UserId { get; set; }
    public int? ShiftUserId { get; set; }
    public byte? PaymentTypeId { get; set; }
    public double? BookValue { get; set; }
    public double? ActualValue { get; set; }
    public byte? CurrencyId { get; set; }
    /// <summary>
    /// Stored as given; nothing here computes it from BookValue and ActualValue, so with BookValue
    /// 100 and ActualValue 95 this still holds whatever was assigned.
    /// </summary>
    public double? ExtraAmount { get; set; }
    public double? ExchangeRate { get; set; }
    /// <summary>
    /// Created empty, unlike ShiftUser and Currency, which stay null until assigned or loaded.
    /// </summary>
    public virtual ICollection<UserReconciliationDenomination> ActualValueDenomination { get; set; } = new List<UserReconciliationDenomination>(); 
    public ShiftUser? ShiftUser { get; set; }
    public PosCurrency? Currency { get; set; }


    // Navigation Properties

    public virtual PosPaymentType? PaymentType { get; set; }
    public virtual ReportHeader? ReportHeader { get; set; }
}
