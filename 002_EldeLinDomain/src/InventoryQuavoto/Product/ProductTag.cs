namespace EldeLin.Domain.InventoryQuavoto.Product
{
    /// <summary>
    /// Tag attached to a product master.
    /// </summary>
    public class ProductTag
    {
    }
}
