/*
 * Tracks report retrievals. It lists past retrieval records and the reason types, checks whether a
 * record already exists for a given shift, report type and user association, and adds a new
 * record. Each operation is one HttpClientHelper call.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.POS;
using Microsoft.Extensions.Primitives;

namespace EldeLin.Blazor.Shared.Services.POSServices
{
    public class PosReportRetrivalRecService
    {
        private readonly HttpClientHelper httpClientHelper;
        public PosReportRetrivalRecService(HttpClientHelper httpClientHelper)
        {
            this.httpClientHelper = httpClientHelper;
        }
        public async Task<IEnumerable<ReportRetrivalHistoryView>> GetRetrivalHistory()
        {
            return await httpClientHelper.Get<IEnumerable<ReportRetrivalHistoryView>>("api/PosReportRetrival/AllRetrivalHistory", true);
        }
        public async Task<List<ReportRetrivalRznTypeView>> GetReportRetrivalRznTypes()
        {
            return await httpClientHelper.Get<List<ReportRetrivalRznTypeView>>("api/PosReportRetrival/GetReasonTypes", true);
        }
        /// <summary>
        /// UserAsscoiationId defaults to 0 and is always sent as the third path segment. Shift 12
        /// and type 2 with no id give CheckRecordExsistance/12/2/0.
        /// </summary>
        public async Task<bool> CheckretrivalRecordExsistance(int ShiftId, int ReportType, int UserAsscoiationId = 0)
        {
            return await httpClientHelper.Get<bool>($"api/PosReportRetrival/CheckRecordExsistance/{ShiftId}/{ReportType}/{UserAsscoiationId}", true);
        }
        public async Task<ReportRetrivalHistoryView> AddNewretrivalRecord(ReportRetrivalHistoryView reportRetrivalHistory)
        {
            return await httpClientHelper.Update<ReportRetrivalHistoryView, ReportRetrivalHistoryView>($"api/PosReportRetrival/AddRetrivalRecord", reportRetrivalHistory, true);
        }
    }
}
