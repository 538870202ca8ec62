/*
 * Names a product type in two languages, with IsStock and CreateDirectly flags.
 */
namespace EldeLin.Domain.InventoryQuavoto;

public class ProductsType
{
    public byte Id { get; set; }

    public string? TypeName { get; set; }

    public string? ForeignTypeName { get; set; }

    public bool IsStock { get; set; }

    public bool CreateDirectly { get; set; }
}
