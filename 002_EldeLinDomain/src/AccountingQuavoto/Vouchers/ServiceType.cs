namespace EldeLin.Domain.AccountingQuavoto.Vouchers
{
    /// <summary>
    /// Type of a service.
    /// </summary>
    public class ServiceType
    {
    }
}
