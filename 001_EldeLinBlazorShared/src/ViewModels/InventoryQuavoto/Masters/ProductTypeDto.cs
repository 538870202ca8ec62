/*
 * A product type with its base and foreign names and a CreateDirectly flag.
 */
namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Masters
{
    public class ProductTypeDto
    {
        public bool CreateDirectly { get; set; }
        public string ForeignTypeName { get; set; }
        public int Id { get; set; }
        public string TypeName { get; set; }
    }
}
