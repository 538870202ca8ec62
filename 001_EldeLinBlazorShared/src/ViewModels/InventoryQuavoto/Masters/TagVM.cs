/*
 * A tag: an id and its name.
 */
namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Masters
{
    public class TagVM
    {
        public int Id { get; set; }
        public string TagName { get; set; }
    }
}
