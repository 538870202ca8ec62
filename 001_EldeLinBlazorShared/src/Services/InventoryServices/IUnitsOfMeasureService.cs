/*
 * Declares the units-of-measure contract. It covers listing all units, base units and units per
 * category, the category and unit-type lists, usage counts for a category or a unit, and create,
 * update and delete for both.
 */
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.UOM;

namespace EldeLin.Blazor.Shared.Services.InventoryServices
{
    /// <summary>
    /// Units of measure, their categories and types.
    /// </summary>
    public interface IUnitsOfMeasureService
    {
        Task<IEnumerable<UnitOfMeasureDto>> GetUnits();
        Task<List<UnitOfMeasureDto>> BaseUnits();
        Task<IEnumerable<UnitCategoryDto>> GetCategories();
        Task<IEnumerable<UnitTypeDto>> getUnitTypes();
        Task<IEnumerable<UnitOfMeasureDto>> GetUnitsByCategory(int id);
        Task<int> CheckCategoryUsage(int id);
        Task<int> CheckUnitUsage(int id);
        /// <summary>
        /// Categories are created and updated from a name alone, while units are sent as whole
        /// UnitOfMeasureDto objects.
        /// </summary>
        Task<UnitCategoryDto> UpdateCategory(int id, string name);
        Task UpdateUnit(UnitOfMeasureDto Unit);
        Task CreateUnit(UnitOfMeasureDto Unit);
        Task<UnitCategoryDto> CreateCategory(string name);
        Task DeleteCategory(int id);
        Task DeleteUnit(int id);
    }
}
