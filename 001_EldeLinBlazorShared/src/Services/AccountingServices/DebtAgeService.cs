/*
 * Fetches aged customer and supplier balances from the server one page at a time. Both methods
 * send the same search, page number and page size query and differ only in the route segment, so a
 * change to paging or filtering belongs in both.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.ViewModels;

namespace EldeLin.Blazor.Shared.Services.AccountingServices;

/// <summary>
/// Aged balances of customers and suppliers, paged and searchable.
/// </summary>
public class DebtAgeService
{
    private readonly HttpClientHelper httpClientHelper;

    public DebtAgeService(HttpClientHelper httpClientHelper)
    {
        this.httpClientHelper = httpClientHelper;
    }

    public async Task<PagedList<PartnergDebtAge>> GetClientsDebt(PaginationParams paginationParams)
    {
        // The search text is escaped so that spaces, ampersands or equals signs in it cannot break
        // the query. A null search becomes an empty value because Uri.EscapeDataString throws on
        // null.
        return await httpClientHelper.Get<PagedList<PartnergDebtAge>>($"api/DebtAge/Clients?SearchString={Uri.EscapeDataString(paginationParams.SearchString ?? string.Empty)}&PageNumber={paginationParams.PageNumber}&PageSize={paginationParams.PageSize}", true);
    }

    public async Task<PagedList<PartnergDebtAge>> GetSuppliersDebt(PaginationParams paginationParams)
    {
        return await httpClientHelper.Get<PagedList<PartnergDebtAge>>($"api/DebtAge/Suppliers?SearchString={Uri.EscapeDataString(paginationParams.SearchString ?? string.Empty)}&PageNumber={paginationParams.PageNumber}&PageSize={paginationParams.PageSize}", true);
    }
}
