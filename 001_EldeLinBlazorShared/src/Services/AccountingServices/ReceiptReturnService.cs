/*
 * Wraps the receipt return endpoints and caches their count in ReceiptCount. GetReceiptCount loads
 * the count once and hands back the same object afterwards. BatchReceipt appends the new return's
 * Id and bumps the count; PayInvoice leaves the cache alone. The remaining methods read single
 * returns, pages of returns, the links between returns and invoice returns, and the invoices still
 * open for a partner.
 */
using System.Globalization;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.ViewModels.ResponseDtos;

namespace EldeLin.Blazor.Shared.Services.AccountingServices;

/// <summary>
/// Client for api/ReceiptReturn: money paid back to customers against their credit notes. Keeps
/// the count of returns once loaded and adds new ones to it.
/// </summary>
public class ReceiptReturnService
{
    private readonly HttpClientHelper httpClient;

    public ReceiptReturnService(HttpClientHelper httpClient)
    {
        this.httpClient = httpClient;
    }

    /// <summary>
    /// Null until first loaded. Setting it back to null makes the next GetReceiptCount ask the
    /// server again.
    /// </summary>
    public ListCount ReceiptCount { get; set; }

    public async Task<ListCount> GetReceiptCount()
    {
        if (ReceiptCount == null)
        {
            ReceiptCount = await httpClient.Get<ListCount>("api/ReceiptReturn/ReceiptReturnCount", true);
        }
        return ReceiptCount;
    }

    public async Task<PaymentHeader> GetReceipt(int Id)
    {
        return await httpClient.Get<PaymentHeader>($"api/ReceiptReturn/{Id}", true);
    }

    public async Task<PagedList<Payment>> GetReceipts(PaginationParams paginationParams)
    {
        return await httpClient.Get<PagedList<Payment>>($"api/ReceiptReturn?SearchString={Uri.EscapeDataString(paginationParams.SearchString ?? string.Empty)}&PageNumber={paginationParams.PageNumber}&PageSize={paginationParams.PageSize}", true);
    }

    /// <summary>
    /// The invoice returns one receipt return settled.
    /// </summary>
    public async Task<IEnumerable<Voucher>> GetReceiptInvoices(int Id)
    {
        return await httpClient.Get<IEnumerable<Voucher>>($"api/ReceiptReturn/{Id}/LinkedInvoiceReturns", true);
    }

    public async Task<Payment> BatchReceipt(BatchPaymentRequestDto batchPayment)
    {
        var response = await httpClient.Add<Payment, BatchPaymentRequestDto>("api/ReceiptReturn/Batch", batchPayment, true);
        // Skipped when the count has not been loaded, since the next GetReceiptCount fetches it
        // fresh. With a loaded count of 4, this leaves 5, and the new Id goes at the end of ints.
        if (ReceiptCount != null)
        {
            ReceiptCount.ints.Add(response.Id);
            ReceiptCount.count++;
        }
        return response;
    }

    public async Task<BillHeader> PayInvoice(PaymentRequestDto paymentRequestDto)
    {
        return await httpClient.Add<BillHeader, PaymentRequestDto>("api/ReceiptReturn", paymentRequestDto, true);
    }

    /// <summary>
    /// The receipt returns linked to one invoice return.
    /// </summary>
    public async Task<IEnumerable<VoucherCode>> GetInvoiceReceipts(int Id)
    {
        return await httpClient.Get<IEnumerable<VoucherCode>>($"api/ReceiptReturn/{Id}/LinkedReceiptReturns", true);
    }

    public async Task<IEnumerable<CheckedVoucher>> GetUnpaidInvoices(int PartnerId, DateTime? To, int? CostCenterId, int CurrencyId)
    {
        // The cut-off date is written as year-month-day with the invariant culture, so the query
        // does not follow the user's culture. A null date and a null cost center both go as empty
        // values.
        var to = To?.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        return await httpClient.Get<IEnumerable<CheckedVoucher>>($"api/ReceiptReturn/UnPaidInvoices?PartnerId={PartnerId}&To={to}&CostCenterId={CostCenterId}&CurrencyId={CurrencyId}", true);
    }
}
