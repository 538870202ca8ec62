using System.Globalization;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.ViewModels.ResponseDtos;

namespace EldeLin.Blazor.Shared.Services.AccountingServices;

/// <summary>
/// Client for api/Receipt: receipts from customers and the invoices they settle. Keeps the
/// receipt count once loaded and adds new receipts to it.
/// </summary>
public class ReceiptService
{
    private readonly HttpClientHelper httpClient;

    public ReceiptService(HttpClientHelper httpClient)
    {
        this.httpClient = httpClient;
    }

    public ListCount ReceiptCount { get; set; }

    public async Task<ListCount> GetReceiptCount()
    {
        if (ReceiptCount == null)
        {
            ReceiptCount = await httpClient.Get<ListCount>("api/Receipt/ReceiptCount", true);
        }
        return ReceiptCount;
    }

    public async Task<Payment> BatchReceipt(BatchPaymentRequestDto batchPayment)
    {
        var response = await httpClient.Add<Payment, BatchPaymentRequestDto>("api/Receipt/Batch", batchPayment, true);
        if (ReceiptCount != null)
        {
            ReceiptCount.ints.Add(response.Id);
            ReceiptCount.count++;
        }
        return response;
    }

    /// <summary>
    /// Receives payment for one invoice and returns the invoice with its new paid amount.
    /// </summary>
    public async Task<BillHeader> PayInvoice(PaymentRequestDto paymentRequestDto)
    {
        return await httpClient.Add<BillHeader, PaymentRequestDto>("api/Receipt", paymentRequestDto, true);
    }

    public async Task<PaymentHeader> GetReceipt(int Id)
    {
        return await httpClient.Get<PaymentHeader>($"api/Receipt/{Id}", true);
    }

    public async Task<PagedList<Payment>> GetReceipts(PaginationParams paginationParams)
    {
        return await httpClient.Get<PagedList<Payment>>($"api/Receipt?SearchString={Uri.EscapeDataString(paginationParams.SearchString ?? string.Empty)}&PageNumber={paginationParams.PageNumber}&PageSize={paginationParams.PageSize}", true);
    }

    /// <summary>
    /// The invoices one receipt settled.
    /// </summary>
    public async Task<IEnumerable<Voucher>> GetReceiptInvoices(int Id)
    {
        return await httpClient.Get<IEnumerable<Voucher>>($"api/Receipt/{Id}/LinkedInvoices", true);
    }

    /// <summary>
    /// The receipts linked to one invoice.
    /// </summary>
    public async Task<IEnumerable<VoucherCode>> GetInvoiceReceipts(int Id)
    {
        return await httpClient.Get<IEnumerable<VoucherCode>>($"api/Receipt/{Id}/LinkedReceipts", true);
    }

    /// <summary>
    /// The customer's open invoices up to the date, in the currency and cost centre given; a null
    /// date or cost centre leaves that filter out.
    /// </summary>
    public async Task<IEnumerable<CheckedVoucher>> GetUnpaidInvoices(int PartnerId, DateTime? To, int? CostCenterId, int CurrencyId)
    {
        var to = To?.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        return await httpClient.Get<IEnumerable<CheckedVoucher>>($"api/Receipt/UnPaidInvoices?PartnerId={PartnerId}&To={to}&CostCenterId={CostCenterId}&CurrencyId={CurrencyId}", true);
    }
}
