namespace EldeLin.Domain.AccountingQuavoto.Setup
{
    /// <summary>
    /// Payment type used at the point of sale.
    /// </summary>
    public class PosPaymentType
    {
    }
}
