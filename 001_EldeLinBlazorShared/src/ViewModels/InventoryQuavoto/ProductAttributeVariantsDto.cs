/*
 * Holds one attribute variant: its short Id, the byte id of its attribute, internal and display
 * names, and a HasProducts flag.
 */
namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto
{
    public class ProductAttributeVariantsDto
    {
        public short Id { get; set; }
        public byte ProductAttributeId { get; set; }
        public string VariantName { get; set; } = string.Empty;
        public string DisplayName { get; set; } = string.Empty;
        public bool HasProducts { get; set; }
    }
}
