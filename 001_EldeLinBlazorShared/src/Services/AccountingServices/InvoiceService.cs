/*
 * Same shape as the invoice-return client, but for invoices: the "api/Invoice" base path, a lazily
 * cached count, single and paged reads, and deletion through the general voucher route.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.ViewModels.ResponseDtos;

namespace EldeLin.Blazor.Shared.Services.AccountingServices;

public class InvoiceService : AdvancedVoucherService
{
    private readonly HttpClientHelper httpClientHelper;

    public InvoiceService(HttpClientHelper httpClientHelper):base(httpClientHelper, "api/Invoice")
    {
        this.httpClientHelper = httpClientHelper;
    }
   /// <summary>
   /// The first call fetches the count and stores it in the inherited VoucherCount; later calls
   /// reuse it without a request.
   /// </summary>
   public async Task<ListCount> GetVoucherCount()
    {
        if (VoucherCount == null)
        {
            VoucherCount = await httpClientHelper.Get<ListCount>("api/Invoice/InvoiceCount",true);
        }
        return VoucherCount;
    }
    public async Task<BillHeader> GetInvoice(int Id)
    {
        return await httpClientHelper.Get<BillHeader>($"api/Invoice/{Id}",true);
    }

    /// <summary>
    /// IsDue is written with bool formatting, so the query carries True or False. A null
    /// SearchString is sent as empty.
    /// </summary>
    public async Task<PagedList<Voucher>> GetInvoices(PaginationParams paginationParams,bool IsDue=false)
    {
        return await httpClientHelper.Get<PagedList<Voucher>>($"api/Invoice?SearchString={Uri.EscapeDataString(paginationParams.SearchString ?? string.Empty)}&PageNumber={paginationParams.PageNumber}&PageSize={paginationParams.PageSize}&IsDue={IsDue}",true);
    }
    /// <summary>
    /// Uses the general voucher route and does not adjust the cached count.
    /// </summary>
    public async Task<VoucherHeader> DeleteVoucher(int Id)
    {
        return await httpClientHelper.Delete<VoucherHeader>($"api/Voucher/{Id}",true);
    }
}
