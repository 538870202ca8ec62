/*
 * Counts pieces of one currency denomination in a shift user's opening balance; for example, Count
 * 3 means three pieces of that denomination.
 */
using EldeLin.Domain.POSQuavoto.Downloads;

namespace EldeLin.Domain.POSQuavoto.Shifts;

public class ShiftUsersOpeningBalance
{
    public int Id { get; set; }
    public int ShiftUserId { get; set; }
    public byte PosCurrencyDenominationsId { get; set; }
    public int Count { get; set; }

    public virtual PosCurrencyDenomination? CurrencyDenomination { get; set; }
}
