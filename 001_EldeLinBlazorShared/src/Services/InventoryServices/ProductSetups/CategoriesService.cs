using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Categories;

namespace EldeLin.Blazor.Shared.Services.InventoryServices.ProductSetups
{
    /// <summary>
    /// Client for api/Categories.
    /// </summary>
    public class CategoriesService : ICategoriesService
    {
        private readonly HttpClientHelper httpClientHelper;

        public CategoriesService(HttpClientHelper httpClientHelper)
        {
            this.httpClientHelper = httpClientHelper;
        }

        /// <summary>
        /// Every category, flat, with its parent id, for pickers and duplicate checks.
        /// </summary>
        public async Task<IEnumerable<SearchCategories>> GetSearchCategories()
        {
            return await httpClientHelper.Get<IEnumerable<SearchCategories>>("api/Categories/Search", true);
        }

        /// <summary>
        /// The category and its ancestors, from the top level down.
        /// </summary>
        public async Task<List<CategoryHierarchy>> GetCategoryHierarchy(int CategoryId)
        {
            return await httpClientHelper.Get<List<CategoryHierarchy>>($"api/Categories/Hierarchy/{CategoryId}", true);
        }

        public async Task<CategoriesDto> AddCategory(CategoriesDto category)
        {
            return await httpClientHelper.Add<CategoriesDto, CategoriesDto>("api/Categories", category, true);
        }

        public async Task<CategoriesDto> UpdateCategory(int id, CategoriesDto category)
        {
            return await httpClientHelper.Update<CategoriesDto, CategoriesDto>($"api/Categories/{id}", category, true);
        }
    }
}
