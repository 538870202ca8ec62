/*
 * Read-only client for opening-balance vouchers: paged headers, a single header and a lazily
 * cached count. No method in this class changes VoucherCount after its first load, so it stays as
 * fetched unless it is set through its public setter.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.ViewModels.ResponseDtos;

namespace EldeLin.Blazor.Shared.Services.AccountingServices;

public class OpeningBalanceService
{
    private readonly HttpClientHelper httpClientHelper;
    public ListCount VoucherCount { get; set; }
    public OpeningBalanceService(HttpClientHelper httpClientHelper)
    {
        this.httpClientHelper = httpClientHelper;
    }
    /// <summary>
    /// Requests the count only while VoucherCount is null.
    /// </summary>
    public async Task<ListCount> GetVoucherCount()
    {
        if (VoucherCount == null)
        {
            VoucherCount = await httpClientHelper.Get<ListCount>("api/OpeningBalance/VoucherCount",true);
        }
        return VoucherCount;
    }
    public async Task<PagedList<VoucherHeader>> GetVoucherHeaders(PaginationParams Params)
    {
        // A null SearchString is sent as an empty value.
        return await httpClientHelper.Get<PagedList<VoucherHeader>>($"api/OpeningBalance?SearchString={Uri.EscapeDataString(Params.SearchString ?? string.Empty)}&PageNumber={Params.PageNumber}&PageSize={Params.PageSize}", true);
    }
    public async Task<VoucherHeader> GetVoucherHeader(int Id)
    {
        return await httpClientHelper.Get<VoucherHeader>($"api/OpeningBalance/{Id}",true);
    }
}
