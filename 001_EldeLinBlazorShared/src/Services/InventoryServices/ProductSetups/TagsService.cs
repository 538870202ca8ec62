/*
 * Implements ITagsService with one HttpClientHelper request per method. Tags live at api/Tags and
 * are addressed by id in the path. Product-tag links live at api/ProductTags and are selected by
 * query-string values. Nothing is cached between calls.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Masters;

namespace EldeLin.Blazor.Shared.Services.InventoryServices.ProductSetups
{
    /// <summary>
    /// Client for api/Tags and api/ProductTags.
    /// </summary>
    public class TagsService : ITagsService
    {
        private readonly HttpClientHelper httpClientHelper;

        public TagsService(HttpClientHelper httpClientHelper)
        {
            this.httpClientHelper = httpClientHelper;
        }

        public async Task<List<TagVM>> GetTags()
        {
            return await httpClientHelper.Get<List<TagVM>>("api/Tags", true);
        }

        public async Task<TagVM> NewTag(string tagName)
        {
            // Only the name is supplied, and a new TagVM is built around it. The TagVM returned is
            // the one the server sends back.
            return await httpClientHelper.Add<TagVM, TagVM>("api/Tags", new TagVM { TagName = tagName }, true);
        }

        public async Task<TagVM> UpdateTag(TagVM tag)
        {
            // The route id is taken from tag.Id, so the tag must already have its Id set.
            return await httpClientHelper.Update<TagVM, TagVM>($"api/Tags/{tag.Id}", tag, true);
        }

        public async Task DeleteTag(int id)
        {
            await httpClientHelper.Delete($"api/Tags/{id}", true);
        }

        /// <summary>
        /// How many products carry the tag.
        /// </summary>
        public async Task<int> TagUsage(int id)
        {
            return await httpClientHelper.Get<int>($"api/Tags/{id}/Usage", true);
        }

        public async Task<List<ProductTagVM>> GetProductTags(int productMasterId)
        {
            // The master id goes in the query string. For example, 12 gives
            // api/ProductTags?ProductMasterId=12.
            return await httpClientHelper.Get<List<ProductTagVM>>($"api/ProductTags?ProductMasterId={productMasterId}", true);
        }

        public async Task<ProductTagVM> NewProductTag(ProductTagVM productTag)
        {
            return await httpClientHelper.Add<ProductTagVM, ProductTagVM>("api/ProductTags", productTag, true);
        }

        public async Task DeleteProductTag(int tagId, int productMasterId)
        {
            // The link is selected by the tag id and product master id together, both in the query
            // string. For example, tag 3 on master 12 gives
            // api/ProductTags?TagId=3&ProductMasterId=12.
            await httpClientHelper.Delete($"api/ProductTags?TagId={tagId}&ProductMasterId={productMasterId}", true);
        }
    }
}
