namespace EldeLin.Domain.ECommerce
{
    /// <summary>
    /// Delivery location of an e-commerce customer.
    /// </summary>
    public class EComLocation
    {
    }
}
