/*
 * Declares category search, the parent chain of one category returned as a list, and adding or
 * updating a category. Updates take the id separately from the DTO.
 */
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Categories;

namespace EldeLin.Blazor.Shared.Services.InventoryServices.ProductSetups
{
    /// <summary>
    /// Product categories and their parent chain.
    /// </summary>
    public interface ICategoriesService
    {
        Task<IEnumerable<SearchCategories>> GetSearchCategories();
        Task<List<CategoryHierarchy>> GetCategoryHierarchy(int CategoryId);
        Task<CategoriesDto> AddCategory(CategoriesDto category);
        Task<CategoriesDto> UpdateCategory(int id, CategoriesDto category);
    }
}
