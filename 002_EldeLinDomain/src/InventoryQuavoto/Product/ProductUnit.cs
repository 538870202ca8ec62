namespace EldeLin.Domain.InventoryQuavoto.Product
{
    /// <summary>
    /// Unit of measure a product is sold or stocked in.
    /// </summary>
    public class ProductUnit
    {
    }
}
