/*
 * Read-only client for live sales figures. It fetches product categories, the active shifts and
 * the company currency, then the sales of a chosen shift, either totalled by category or itemised
 * for one category. Every method is a single GET through HttpClientHelper, with the reply
 * deserialized to the stated type.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.POS;

namespace EldeLin.Blazor.Shared.Services.POSServices
{
    public class PosLiveSalesService
    {
        private readonly HttpClientHelper httpClientHelper;
        public PosLiveSalesService(HttpClientHelper httpClientHelper)
        {
            this.httpClientHelper = httpClientHelper;
        }

        public async Task<IEnumerable<ProductCategoryView>> GetCategories()
        {
            return await httpClientHelper.Get<IEnumerable<ProductCategoryView>>("api/PosDownloads/GetProductCategories", true);
        }

        public async Task<IEnumerable<ShiftFundsView>> GetActiveShifts()
        {
            return await httpClientHelper.Get<IEnumerable<ShiftFundsView>>("api/PosReports/GetActiveShiftId", true);
        }

        public async Task<IEnumerable<PosLivesalesView>> GetSales(int ShiftId)
        {
            // ShiftId is sent as a query parameter here, while GetLiveSalesDetails puts both ids
            // in the path. For example, shift 7 and category 3 give GetSalesByCategory/7/3.
            return await httpClientHelper.Get<IEnumerable<PosLivesalesView>>($"api/PosLivesales/LiveCategorySales?ShiftId={ShiftId}", true);
        }
        public async Task<CompanyCurrencyView> GetCompanyCurrrency()
        {
            return await httpClientHelper.Get<CompanyCurrencyView>("api/PosDownloads/CompanyCurrencyInfo", true);
        }
        public async Task<List<PosLiveSalesView>> GetLiveSalesDetails(int ShiftId, int CategoryId)
        {
            return await httpClientHelper.Get<List<PosLiveSalesView>>($"api/PosReports/GetSalesByCategory/{ShiftId}/{CategoryId}", true);
        }
    }
}
