/*
 * Wraps the shift reconciliation and sales-statement endpoints, and each method sends one request
 * through the injected HttpClientHelper and returns what it deserializes. The service keeps no
 * state besides that helper, so calls can come in any order. A screen can read the header, the
 * shift and the reconciliation rows, then send the rows back through SaveUserData or EditUserData.
 * Every call passes true as the helper's last argument.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.POS;
using System.Collections.Generic;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.Services.POSServices;

public class ConcilReportService
{
    /// <summary>
    /// Shared by all methods; the constructor sets it once and nothing replaces it.
    /// </summary>
    private readonly HttpClientHelper httpClientHelper;

    public ConcilReportService(HttpClientHelper httpClientHelper)
    {
        this.httpClientHelper = httpClientHelper;
    }

    //Reports
    public async Task<IEnumerable<ConcilReportView>> GetConcilreport(int ShiftId)
    {
        // Statement for the whole shift: only ShiftId goes into the query, and a list comes back,
        // unlike GetUserConcilreport, which returns one view for one user.
        return await httpClientHelper.Get<IEnumerable<ConcilReportView>>($"api/PosReports/SalesStatment?ShiftId={ShiftId}", true); ;
    }

    public async Task<ConcilReportView> GetUserConcilreport(int ShiftId, int UserId, int ShiftUserId)
    {
        return await httpClientHelper.Get<ConcilReportView>($"api/PosReports/UserSalesStatment?ShiftId={ShiftId}&UserId={UserId}&ShiftUserId={ShiftUserId}", true); ;
    }
    public async Task<CompanyCurrencyView> GetCompanyInfo()
    {
        // Same endpoint as GetCompanyCurrrency below; both return the company's
        // CompanyCurrencyView.
        return await httpClientHelper.Get<CompanyCurrencyView>("api/PosDownloads/CompanyCurrencyInfo", true); ;
    }

    //POSReconcilation
    public async Task<IEnumerable<UserReconciliation>> GetUserReconciliation(int ShiftId ,int UserId, int ShiftUserId)
    {
        return await httpClientHelper.Get<IEnumerable<UserReconciliation>>($"api/PosReports/GetUserFundsReconciliation?ShiftId={ShiftId}&UserId={UserId}&ShiftUserId={ShiftUserId}", true); ;
    }
    public async Task<IEnumerable<ReconciliationDone>> GetReconciliationUserId(int ShiftId)
    {
        return await httpClientHelper.Get<IEnumerable<ReconciliationDone>>($"api/PosReports/GetUserIDReconciliation?ShiftId={ShiftId}", true); ;
    }
    public async Task<ReportHeader> GetHeaderInfo(int ShiftId)
    {
        return await httpClientHelper.Get<ReportHeader>($"api/PosReports/GetReportHeader?ShiftId={ShiftId}", true); ;
    }
    public async Task<ReportHeader> SaveUserData(IEnumerable<UserReconciliation> userReconciliations, int shiftId)
    {
        // Creates the rows with the shift id in the path and IsPOS=1 fixed in the query, and reads
        // the response as a ReportHeader.
        return await httpClientHelper.Add<ReportHeader, IEnumerable<UserReconciliation>>($"api/PosReports/CreateUserFundsReconciliation/{shiftId}?IsPOS=1", userReconciliations, true); ;
    }
    public async Task<ReportHeader> EditUserData( IEnumerable<UserReconciliation> userReconciliations, int shiftId , int UserId)
    {
        // Edits the rows of one user in the shift. Unlike SaveUserData, the user id is part of the
        // path and no IsPOS flag is sent.
        return await httpClientHelper.Update<ReportHeader,IEnumerable<UserReconciliation>>($"api/PosReports/EditUserFundsReconciliation/{shiftId}/{UserId}", userReconciliations, true); ;
    }

    public async Task<ShiftView> GetShift(int Id)
    {
        return await httpClientHelper.Get<ShiftView>($"api/Shifts/{Id}", true); ;
    }

    public async Task<CompanyCurrencyView> GetCompanyCurrrency()
    {
        return await httpClientHelper.Get<CompanyCurrencyView>("api/PosDownloads/CompanyCurrencyInfo", true); ;
    }

    public async Task<Dictionary<short,CompanyCurrencyView>> GetProfileCurrencies()
    {
        // The currencies come back as a dictionary keyed by a short value.
        return await httpClientHelper.Get<Dictionary<short, CompanyCurrencyView>>("api/PosProfile/ProfileCurrencies", true); ;
    }
}
