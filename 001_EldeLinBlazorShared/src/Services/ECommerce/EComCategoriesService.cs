/*
 * Wraps the category endpoints under api/EComCategories for the UI: each method builds a fixed
 * route, hands it to the injected HttpClientHelper with the flag true, and returns the
 * deserialized result with no local caching or checks.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.ECommerce;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.Services.ECommerce
{
    public class EComCategoriesService
    {
        private readonly HttpClientHelper httpClientHelper;

        public EComCategoriesService(HttpClientHelper httpClientHelper)
        {
            this.httpClientHelper = httpClientHelper;
        }
        public async Task<IEnumerable<EComCategoriesView>> GetEComCategories()
        {
            return await httpClientHelper.Get<IEnumerable<EComCategoriesView>>($"api/EComCategories/Categories", true);
        }
        /// <summary>
        /// Sends no body; only the AddPosCategory route is passed, and the bool the helper returns
        /// is handed back unchanged.
        /// </summary>
        public async Task<bool> AddEComCategories()
        {
            return await httpClientHelper.Update<bool>($"api/EComCategories/AddPosCategory", true);

        }
        public async Task<EComCategoriesView> UpdateEComCategories(EComCategoriesView Category)
        {
            return await httpClientHelper.Update<EComCategoriesView, EComCategoriesView>("api/EComCategories", Category, true);
        }
    }
}
