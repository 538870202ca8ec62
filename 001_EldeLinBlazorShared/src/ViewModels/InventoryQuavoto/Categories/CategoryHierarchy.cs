/*
 * One node of the category tree: an id, a name and a nullable parent id linking it to the node
 * above.
 */
namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Categories
{
    public class CategoryHierarchy
    {
        public int Id { get; set; }
        public int? ParentId { get; set; }
        public string CategoryName { get; set; }
    }
}
