namespace EldeLin.Domain.AccountingQuavoto.Setup
{
    /// <summary>
    /// Currency accepted at the point of sale.
    /// </summary>
    public class PosCurrency
    {
    }
}
