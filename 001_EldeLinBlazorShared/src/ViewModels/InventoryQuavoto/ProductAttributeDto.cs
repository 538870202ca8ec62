/*
 * Holds an attribute's byte Id with its internal name and display name, both starting empty.
 */
namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto
{
    public class ProductAttributeDto
    {
        public byte Id { get; set; }
        public string AttributeName { get; set; } = string.Empty;
        public string DisplayName { get; set; } = string.Empty;

    }
}
