/*
 * Links a product master to a tag by id, carrying the tag's name for display.
 */
namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Masters
{
    public class ProductTagVM
    {
        public int ProductMasterId { get; set; }
        public int TagId { get; set; }
        public string TagName { get; set; }
    }
}
