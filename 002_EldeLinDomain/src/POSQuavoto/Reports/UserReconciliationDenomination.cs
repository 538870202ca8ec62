/*
 * Counts pieces of one denomination for a reconciliation line, carrying both the denomination id
 * and the currency id as bytes. Only the denomination has a reference; the currency id has none
 * here.
 */
using EldeLin.Domain.POSQuavoto.Downloads;
using EldeLin.Domain.POSQuavoto.Shifts;

namespace EldeLin.Domain.POSQuavoto.Reports;
public class UserReconciliationDenomination
{
    public int Id { get; set; }
    public int UserReconciliationId { get; set; }
    public byte PosCurrencyDenominationsId { get; set; }
    public byte PosCurrenciesId { get; set; }
    public int Count { get; set; }

    public virtual PosCurrencyDenomination? CurrencyDenomination { get; set; }
}
