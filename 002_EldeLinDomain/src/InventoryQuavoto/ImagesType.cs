/*
 * Pairs a byte id with an optional image type name.
 */
namespace EldeLin.Domain.InventoryQuavoto;

public class ImagesType
{
    public byte Id { get; set; }

    public string? ImageTypeName { get; set; }
}
