/*
 * Fetches dashboard data from api/EComDashboard in two separate calls. GetEComDashboardvalues
 * returns the single summary view, and GetEComDashboardChartvalues returns the list of chart
 * points from the Chart sub-route. Neither call depends on the other, so they can run in any
 * order.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.ECommerce;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.Services.ECommerce
{
    public class EComDashboardService
    {
        private readonly HttpClientHelper httpClientHelper;

        public EComDashboardService(HttpClientHelper httpClientHelper)
        {
            this.httpClientHelper = httpClientHelper;
        }

        public async Task<EComDashboardView> GetEComDashboardvalues()
        {
            return await httpClientHelper.Get<EComDashboardView>($"api/EComDashboard", true);
        }

        public async Task<List<EComDashboardChartView>> GetEComDashboardChartvalues()
        {
            return await httpClientHelper.Get<List<EComDashboardChartView>>($"api/EComDashboard/Chart", true);
        }
    }
}
