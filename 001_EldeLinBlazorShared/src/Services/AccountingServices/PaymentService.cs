using System.Globalization;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.ViewModels.ResponseDtos;

namespace EldeLin.Blazor.Shared.Services.AccountingServices;

/// <summary>
/// Client for api/Payment: payments to suppliers and the bills they settle. Keeps the payment
/// count once loaded and adds new payments to it.
/// </summary>
public class PaymentService
{
    private readonly HttpClientHelper httpClient;

    public PaymentService(HttpClientHelper httpClient)
    {
        this.httpClient = httpClient;
    }

    public ListCount PaymentCount { get; set; }

    public async Task<ListCount> GetPaymentCount()
    {
        if (PaymentCount == null)
        {
            PaymentCount = await httpClient.Get<ListCount>("api/Payment/PaymentCount", true);
        }
        return PaymentCount;
    }

    private void AddToPaymentCount(int id)
    {
        if (PaymentCount == null) return;
        PaymentCount.ints.Add(id);
        PaymentCount.count++;
    }

    public async Task<Payment> BatchPayment(BatchPaymentRequestDto batchPayment)
    {
        var response = await httpClient.Add<Payment, BatchPaymentRequestDto>("api/Payment/Batch", batchPayment, true);
        AddToPaymentCount(response.Id);
        return response;
    }

    /// <summary>
    /// Pays one bill and returns the bill with its new paid amount.
    /// </summary>
    public async Task<BillHeader> PayBill(PaymentRequestDto paymentRequestDto)
    {
        return await httpClient.Add<BillHeader, PaymentRequestDto>("api/Payment", paymentRequestDto, true);
    }

    public async Task<PaymentHeader> GetPayment(int Id)
    {
        return await httpClient.Get<PaymentHeader>($"api/Payment/{Id}", true);
    }

    public async Task<PaymentHeader> UpdatePayment(PaymentHeader payment)
    {
        return await httpClient.Update<PaymentHeader, PaymentHeader>("api/Payment", payment, true);
    }

    /// <summary>
    /// Deletes the payment, which frees the bills it paid.
    /// </summary>
    public async Task<PaymentHeader> UndoPayment(int Id)
    {
        return await httpClient.Delete<PaymentHeader>($"api/Payment/{Id}", true);
    }

    public async Task<PagedList<Payment>> GetBillPayments(PaginationParams paginationParams)
    {
        return await httpClient.Get<PagedList<Payment>>($"api/Payment?SearchString={Uri.EscapeDataString(paginationParams.SearchString ?? string.Empty)}&PageNumber={paginationParams.PageNumber}&PageSize={paginationParams.PageSize}", true);
    }

    /// <summary>
    /// The payments linked to one bill.
    /// </summary>
    public async Task<IEnumerable<VoucherCode>> GetBillPayments(int Id)
    {
        return await httpClient.Get<IEnumerable<VoucherCode>>($"api/Payment/{Id}/LinkedPayments", true);
    }

    /// <summary>
    /// The bills one payment settled.
    /// </summary>
    public async Task<IEnumerable<Voucher>> GetPaymentBills(int Id)
    {
        return await httpClient.Get<IEnumerable<Voucher>>($"api/Payment/{Id}/LinkedBills", true);
    }

    /// <summary>
    /// The supplier's open bills up to the date, in the currency and cost centre given; a null
    /// date or cost centre leaves that filter out.
    /// </summary>
    public async Task<IEnumerable<CheckedVoucher>> GetUnpaidBills(int PartnerId, DateTime? To, int? CostCenterId, int CurrencyId)
    {
        var to = To?.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        return await httpClient.Get<IEnumerable<CheckedVoucher>>($"api/Payment/UnPaidBills?PartnerId={PartnerId}&To={to}&CostCenterId={CostCenterId}&CurrencyId={CurrencyId}", true);
    }
}
