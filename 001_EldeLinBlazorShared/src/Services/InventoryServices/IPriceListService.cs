/*
 * Declares create, update and delete for PriceListView items, each returning a PriceListView, plus
 * retrieval of the company's price lists.
 */
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using System.Net.Http.Json;

namespace EldeLin.Blazor.Shared.Services.InventoryServices
{
    public interface IPriceListService
    {
        Task<IEnumerable<PriceListView>> GetCompanyPriceLists();

        Task<PriceListView> CreatePriceList(PriceListView priceListView);

        Task<PriceListView> UpdatePriceList(PriceListView priceListView);

        Task<PriceListView> DeletePriceList(PriceListView priceListView);
    }
}
