/*
 * A named image type, identified by Id.
 */
namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Masters
{
    public class ImageTypeDto
    {
        public int Id { get; set; }
        public string ImageTypeName { get; set; }
    }
}
