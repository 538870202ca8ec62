namespace EldeLin.Domain.POSQuavoto.Downloads
{
    /// <summary>
    /// Denomination (note or coin) of a POS currency.
    /// </summary>
    public class PosCurrencyDenomination
    {
    }
}
