namespace EldeLin.Domain.AccountingQuavoto.Setup
{
    /// <summary>
    /// Setup of an additional cost kind.
    /// </summary>
    public class AdditionalCostsSetup
    {
    }
}
