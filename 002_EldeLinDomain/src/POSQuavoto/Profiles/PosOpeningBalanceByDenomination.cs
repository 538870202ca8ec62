/*
 * Records how many pieces of one currency denomination a POS profile starts with, as an int Count
 * against a byte denomination id; for example, Count 5 means five pieces of that denomination.
 */
using EldeLin.Domain.POSQuavoto.Downloads;

namespace EldeLin.Domain.POSQuavoto.Profiles;

public class PosOpeningBalanceByDenomination
{
    public short Id { get; set; }
    public short PosProfileId { get; set; }
    public byte PosCurrencyDenominationsId { get; set; }
    public int Count { get; set; }

    public virtual PosCurrencyDenomination? CurrencyDenomination { get; set; }
}                                     
