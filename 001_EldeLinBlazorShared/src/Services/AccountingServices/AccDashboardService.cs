using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.Accounting;

namespace EldeLin.Blazor.Shared.Services.AccountingServices;

/// <summary>
/// Figures for the accounting dashboard, each from its own api/AccDashboard route.
/// </summary>
public class AccDashboardService
{
    private readonly HttpClientHelper httpClientHelper;

    public AccDashboardService(HttpClientHelper httpClientHelper)
    {
        this.httpClientHelper = httpClientHelper;
    }

    /// <summary>
    /// Voucher counts and totals per document status.
    /// </summary>
    public async Task<List<StatusView>> GetStatus()
    {
        return await httpClientHelper.Get<List<StatusView>>("api/AccDashboard/Status", true);
    }

    public async Task<CardsDataView> GetData()
    {
        return await httpClientHelper.Get<CardsDataView>("api/AccDashboard/Cards", true);
    }

    public async Task<List<ChartDataView>> GetChartData()
    {
        return await httpClientHelper.Get<List<ChartDataView>>("api/AccDashboard/Chart", true);
    }

    public async Task<PieChartView> GetPieChartData()
    {
        return await httpClientHelper.Get<PieChartView>("api/AccDashboard/PieChart", true);
    }
}
