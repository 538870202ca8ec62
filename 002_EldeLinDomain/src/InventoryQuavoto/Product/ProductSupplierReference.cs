/*
 * Declares ProductSupplierReference with no members, so instances carry no data.
 */
namespace EldeLin.Domain.InventoryQuavoto.Product
{
    public class ProductSupplierReference
    {
    }
}
