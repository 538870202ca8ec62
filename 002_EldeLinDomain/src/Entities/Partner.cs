namespace EldeLin.Domain.Entities
{
    /// <summary>
    /// Business partner: customer or supplier.
    /// </summary>
    public class Partner
    {
    }
}
