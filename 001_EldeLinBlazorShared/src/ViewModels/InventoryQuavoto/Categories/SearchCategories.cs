/*
 * A category row as shown in search results, with a DisplayName beside its name and a nullable
 * ParentId, so top-level rows can carry null.
 */
namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Categories
{
    public class SearchCategories
    {
        public string BundleCategory { get; set; }
        public string CategoryCode { get; set; }
        public int? CategoryLevel { get; set; }
        public string CategoryName { get; set; }
        public string DisplayName { get; set; }
        public int Id { get; set; }
        public int? ParentId { get; set; }
    }
}
