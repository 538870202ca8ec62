/*
 * Client for the invoice-return endpoints, built on AdvancedVoucherService with the
 * "api/InvoiceReturn" base path. It reads single returns and pages of returns, caches a return
 * count, and deletes through the general voucher route.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.ViewModels.ResponseDtos;

namespace EldeLin.Blazor.Shared.Services.AccountingServices;

public class InvoiceReturnService:AdvancedVoucherService
{
    private readonly HttpClientHelper httpClientHelper;

    public InvoiceReturnService(HttpClientHelper httpClientHelper):base(httpClientHelper, "api/InvoiceReturn")
    {
        this.httpClientHelper = httpClientHelper;
    }
    /// <summary>
    /// Loads the inherited VoucherCount once; later calls return the cached object until something
    /// sets it back to null.
    /// </summary>
    public async Task<ListCount> GetVoucherCount()
    {
        if (VoucherCount == null)
        {
            VoucherCount = await httpClientHelper.Get<ListCount>("api/InvoiceReturn/ReturnCount",true);
        }
        return VoucherCount;
    }
    public async Task<BillHeader> GetInvoiceReturn(int Id)
    {
        return await httpClientHelper.Get<BillHeader>($"api/InvoiceReturn/{Id}",true);
    }
    public async Task<PagedList<Voucher>> GetInvoiceReturns(PaginationParams paginationParams)
    {
        // A null SearchString is sent as an empty value.
        return await httpClientHelper.Get<PagedList<Voucher>>($"api/InvoiceReturn?SearchString={Uri.EscapeDataString(paginationParams.SearchString ?? string.Empty)}&PageNumber={paginationParams.PageNumber}&PageSize={paginationParams.PageSize}",true);
    }
    /// <summary>
    /// Deletes through api/Voucher rather than the return route, and leaves the cached VoucherCount
    /// unchanged.
    /// </summary>
    public async Task<VoucherHeader> DeleteVoucher(int Id)
    {
        return await httpClientHelper.Delete<VoucherHeader>($"api/Voucher/{Id}",true);
    }
}
