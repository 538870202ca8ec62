/*
 * Declares tag maintenance with a usage count, plus the link between tags and product masters.
 * That covers listing a master's tags, adding a link, and removing one by the pair of tag id and
 * master id.
 */
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Masters;

namespace EldeLin.Blazor.Shared.Services.InventoryServices.ProductSetups
{
    /// <summary>
    /// Tags and the products they are put on.
    /// </summary>
    public interface ITagsService
    {
        Task<List<TagVM>> GetTags();
        Task<TagVM> NewTag(string tagName);
        Task<TagVM> UpdateTag(TagVM tag);
        Task DeleteTag(int id);
        Task<int> TagUsage(int id);
        Task<List<ProductTagVM>> GetProductTags(int productMasterId);
        Task<ProductTagVM> NewProductTag(ProductTagVM productTag);
        Task DeleteProductTag(int tagId, int productMasterId);
    }
}
