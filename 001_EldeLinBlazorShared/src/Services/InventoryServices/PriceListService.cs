/*
 * Lists, creates, updates and deletes the company's price lists. Each is a single request through
 * HttpClientHelper, and nothing is held between calls.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;

namespace EldeLin.Blazor.Shared.Services.InventoryServices
{
    /// <summary>
    /// Client for api/PriceList: the company's price lists.
    /// </summary>
    public class PriceListService : IPriceListService
    {
        private readonly HttpClientHelper httpClientHelper;

        public PriceListService(HttpClientHelper httpClientHelper)
        {
            this.httpClientHelper = httpClientHelper;
        }

        public async Task<IEnumerable<PriceListView>> GetCompanyPriceLists()
        {
            return await httpClientHelper.Get<IEnumerable<PriceListView>>("api/PriceList", true);
        }

        public async Task<PriceListView> CreatePriceList(PriceListView priceListView)
        {
            return await httpClientHelper.Add<PriceListView, PriceListView>("api/PriceList", priceListView, true);
        }

        public async Task<PriceListView> UpdatePriceList(PriceListView priceListView)
        {
            // The route id comes from priceListView.Id, so it must be set before the call.
            return await httpClientHelper.Update<PriceListView, PriceListView>($"api/PriceList/{priceListView.Id}", priceListView, true);
        }

        public async Task<PriceListView> DeletePriceList(PriceListView priceListView)
        {
            // Only the Id is used to build the route. Delete<PriceListView> returns whatever the
            // server sends back, typed as a price list.
            return await httpClientHelper.Delete<PriceListView>($"api/PriceList/{priceListView.Id}", true);
        }
    }
}
