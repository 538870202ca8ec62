/*
 * Wraps the UnitsOfMeasure server routes for units, unit categories and unit types, with one
 * HttpClientHelper call per method and no state in the class. Reads return lists and the usage
 * checks return an int. Writes send either a DTO or, when renaming a category, a query value.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.UOM;
using EldeLin.Domain;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.Services.InventoryServices
{
    public class UnitsOfMeasureService : IUnitsOfMeasureService
    {
        private readonly HttpClientHelper _clientHelper;

        public UnitsOfMeasureService(HttpClientHelper clientHelper)
        {
            _clientHelper = clientHelper;
        }
        public async Task<IEnumerable<UnitOfMeasureDto>> GetUnits() => await _clientHelper.Get<IEnumerable<UnitOfMeasureDto>>("api/UnitsOfMeasure/Units");
        public async Task<List<UnitOfMeasureDto>> BaseUnits() => await _clientHelper.Get<List<UnitOfMeasureDto>>("api/UnitsOfMeasure/BaseUnits");
        public async Task<IEnumerable<UnitCategoryDto>> GetCategories() => await _clientHelper.Get<IEnumerable<UnitCategoryDto>>("api/UnitsOfMeasure/categories");
        public async Task<IEnumerable<UnitTypeDto>> getUnitTypes() => await _clientHelper.Get<IEnumerable<UnitTypeDto>>("api/UnitsOfMeasure/Types");
        public async Task<IEnumerable<UnitOfMeasureDto>> GetUnitsByCategory(int id) => await _clientHelper.Get<IEnumerable<UnitOfMeasureDto>>($"api/UnitsOfMeasure/UnitsByCategory/{id}");
        /// <summary>
        /// Both usage checks read the reply for the given id as a plain int.
        /// </summary>
        public async  Task<int> CheckCategoryUsage(int id) => await _clientHelper.Get<int>($"api/UnitsOfMeasure/CheckCategoryUsage/{id}");
        public async Task<int> CheckUnitUsage(int id) => await _clientHelper.Get<int>($"api/UnitsOfMeasure/CheckUnitUsage/{id}");

        /// <summary>
        /// The name travels in the query, escaped with Uri.EscapeDataString, and null becomes an
        /// empty string; for example "Box &amp; Case" is sent as name=Box%20%26%20Case. The body is
        /// an empty UnitCategoryDto, so only the route id and the name carry the change.
        /// </summary>
        public async Task<UnitCategoryDto> UpdateCategory(int id, string name) => await _clientHelper.Update<UnitCategoryDto, UnitCategoryDto>($"api/UnitsOfMeasure/updateCategory/{id}?name={Uri.EscapeDataString(name ?? string.Empty)}", new UnitCategoryDto());
        /// <summary>
        /// Unit.Id goes into the route and the whole unit into the body. Nothing is returned to the
        /// caller.
        /// </summary>
        public async Task UpdateUnit(UnitOfMeasureDto Unit) => await _clientHelper.Update<UnitOfMeasureDto>($"api/UnitsOfMeasure/updateUnit/{Unit.Id}", Unit);

        public async Task CreateUnit(UnitOfMeasureDto Unit) => await _clientHelper.Add<UnitOfMeasureDto>($"api/UnitsOfMeasure/newUnit",Unit);

        /// <summary>
        /// Unlike UpdateCategory, this puts the name in the body inside a new UnitCategoryDto, so
        /// it is not escaped.
        /// </summary>
        public async Task<UnitCategoryDto> CreateCategory(string name) => await _clientHelper.Add<UnitCategoryDto, UnitCategoryDto>($"api/UnitsOfMeasure/newCategory",new UnitCategoryDto { CategoryName = name });

        /// <summary>
        /// Both deletes call the helper's Delete with the id in the route and return nothing.
        /// </summary>
        public async Task DeleteCategory(int id) => await _clientHelper.Delete($"api/UnitsOfMeasure/deleteCategory/{id}");
        public async Task DeleteUnit(int id) => await _clientHelper.Delete($"api/UnitsOfMeasure/deleteUnit/{id}");
    }
}
