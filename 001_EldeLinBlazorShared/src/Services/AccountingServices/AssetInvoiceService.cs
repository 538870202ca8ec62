/*
 * Invoice reads go to api/AssetInvoice routes and deletion to the shared api/Voucher route, while
 * the inherited VoucherCount is fetched once and then patched locally on each delete, as the asset
 * bill client does.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.ViewModels.ResponseDtos;

namespace EldeLin.Blazor.Shared.Services.AccountingServices;

/// <summary>
/// Fixed-asset sale invoices. Create and update are the shared advanced-voucher calls.
/// </summary>
public class AssetInvoiceService : AdvancedVoucherService
{
    private readonly HttpClientHelper httpClientHelper;

    public AssetInvoiceService(HttpClientHelper httpClientHelper) : base(httpClientHelper)
    {
        this.httpClientHelper = httpClientHelper;
    }

    public async Task<ListCount> GetVoucherCount()
    {
        // Loaded on the first call only; later calls return the cached object without a request.
        if (VoucherCount == null)
        {
            VoucherCount = await httpClientHelper.Get<ListCount>("api/AssetInvoice/AssetInvoiceCount", true);
        }
        return VoucherCount;
    }

    public async Task<BillHeader> GetInvoice(int Id)
    {
        return await httpClientHelper.Get<BillHeader>($"api/AssetInvoice/{Id}", true);
    }

    public async Task<PagedList<Voucher>> GetInvoices(PaginationParams paginationParams)
    {
        // Search text is escaped and null becomes empty; page number and size are sent as given.
        return await httpClientHelper.Get<PagedList<Voucher>>($"api/AssetInvoice?SearchString={Uri.EscapeDataString(paginationParams.SearchString ?? string.Empty)}&PageNumber={paginationParams.PageNumber}&PageSize={paginationParams.PageSize}", true);
    }

    public async Task<VoucherHeader> DeleteVoucher(int Id)
    {
        var voucher = await httpClientHelper.Delete<VoucherHeader>($"api/Voucher/{Id}", true);
        if (VoucherCount != null)
        {
            VoucherCount.count--;
            // RemoveAll drops every entry equal to Id from ints.
            VoucherCount.ints.RemoveAll(i => i == Id);
        }
        return voucher;
    }
}
