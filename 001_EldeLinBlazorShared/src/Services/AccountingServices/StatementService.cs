/*
 * Reads partner statements from api/Statement: a paged list of client or vendor balances, and the
 * vouchers of one partner between two dates. Each method builds its query string from
 * PaginationParams and sends it through HttpClientHelper.Get with the flag true. The service holds
 * no state besides the helper.
 */
using System.Globalization;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.ViewModels.Accounting;

namespace EldeLin.Blazor.Shared.Services.AccountingServices;

/// <summary>
/// Client for api/Statement: partner balances and the vouchers behind one partner's statement.
/// </summary>
public class StatementService
{
    private readonly HttpClientHelper httpClientHelper;

    public StatementService(HttpClientHelper httpClientHelper)
    {
        this.httpClientHelper = httpClientHelper;
    }

    public async Task<PagedList<Statement>> GetClientStatements(PaginationParams paginationParams)
    {
        // The search text is escaped so that spaces or '&' can't split the query. A null search
        // goes as an empty value.
        return await httpClientHelper.Get<PagedList<Statement>>($"api/Statement/Clients?SearchString={Uri.EscapeDataString(paginationParams.SearchString ?? string.Empty)}&PageNumber={paginationParams.PageNumber}&PageSize={paginationParams.PageSize}", true);
    }

    public async Task<PagedList<Statement>> GetVendorStatements(PaginationParams paginationParams)
    {
        return await httpClientHelper.Get<PagedList<Statement>>($"api/Statement/Vendors?SearchString={Uri.EscapeDataString(paginationParams.SearchString ?? string.Empty)}&PageNumber={paginationParams.PageNumber}&PageSize={paginationParams.PageSize}", true);
    }

    /// <summary>
    /// The partner's vouchers between the two dates, drafts included when asked. IsClient picks
    /// the customer side (invoices, receipts) over the supplier side (bills, payments).
    /// </summary>
    public async Task<IEnumerable<StatementVoucher>> GetPartnerBills(int Id, DateTime From, DateTime To, PaginationParams paginationParams, bool ShowDrafts, bool IsClient)
    {
        // The invariant culture and the fixed yyyy-MM-dd pattern keep the date format independent
        // of the user's locale. Only the day is sent, so any time of day is dropped.
        var from = From.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        var to = To.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        // The two bool filters go into the query as "True" or "False", from bool.ToString.
        return await httpClientHelper.Get<IEnumerable<StatementVoucher>>($"api/Statement/{Id}?From={from}&To={to}&ShowDrafts={ShowDrafts}&IsClient={IsClient}&SearchString={Uri.EscapeDataString(paginationParams.SearchString ?? string.Empty)}&PageNumber={paginationParams.PageNumber}&PageSize={paginationParams.PageSize}", true);
    }
}
