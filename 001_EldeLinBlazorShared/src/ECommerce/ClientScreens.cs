namespace EldeLin.Blazor.Shared.ECommerce
{
    /// <summary>
    /// Caller ids the e-commerce screens give the explanation panel.
    /// </summary>
    public enum ClientScreens
    {
        ECommerceCategories = 8,
    }
}
