/*
 * Client for the payment-return endpoints: creating single and batch returns, reading them one at
 * a time or by page, listing linked debit notes and linked returns, and finding a partner's unpaid
 * bills. It caches a count and id list in PaymentCount, loaded on the first GetPaymentCount call.
 * Creating a return adds its id through AddToPaymentCount, and both cache-update methods do
 * nothing while the cache is unloaded.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.ViewModels.ResponseDtos;

namespace EldeLin.Blazor.Shared.Services.AccountingServices;

public class PaymentReturnService
{
    private readonly HttpClientHelper httpClient;

    public PaymentReturnService(HttpClientHelper httpClient)
    {
        this.httpClient = httpClient;
    }
    public ListCount PaymentCount { get; set; }
    
    public async Task<ListCount> GetPaymentCount()
    {
        if (PaymentCount == null)
        {
            PaymentCount = await httpClient.Get<ListCount>("api/PaymentReturn/PaymentReturnCount",true);
        }
        return PaymentCount;
    }
    /// <summary>
    /// Appends the id and raises the count by one, but only once the cache exists.
    /// </summary>
    public void AddToPaymentCount(int id)
    {
        if(PaymentCount == null)return;
        PaymentCount.ints.Add(id);
        PaymentCount.count++;
    }
    /// <summary>
    /// Removes only the first matching id from the list, yet lowers the count even when Id is not
    /// in it.
    /// </summary>
    public void RemoveFromPaymentCount(int Id)
    {
        if (PaymentCount == null) return;
        PaymentCount.count--;
        PaymentCount.ints.Remove(Id);
    }

    /// <summary>
    /// The returned Payment's Id is added to the cached count.
    /// </summary>
    public async Task<Payment> BatchPayment(BatchPaymentRequestDto batchPayment)
    {
        var response= await httpClient.Add<Payment, BatchPaymentRequestDto>("api/PaymentReturn/Batch",batchPayment,true);
        
        AddToPaymentCount(response.Id);
    return response;
    }
    /// <summary>
    /// The returned BillHeader's Id is what goes into the cached count.
    /// </summary>
    public async Task<BillHeader> PayBill(PaymentRequestDto paymentRequestDto)
    {
      var response= await httpClient.Add<BillHeader, PaymentRequestDto>("api/PaymentReturn", paymentRequestDto, true);
        AddToPaymentCount(response.Id);
        return response;
    }
    public async Task<PaymentHeader> GetPayment(int Id)
    {
        return await httpClient.Get<PaymentHeader>($"api/PaymentReturn/{Id}",true);
    }
    public async Task<PagedList<Payment>> GetPaymentReturns(PaginationParams paginationParams)
    {
        return await httpClient.Get<PagedList<Payment>>($"api/PaymentReturn?SearchString={Uri.EscapeDataString(paginationParams.SearchString ?? string.Empty)}&PageNumber={paginationParams.PageNumber}&PageSize={paginationParams.PageSize}",true);
    }
    public async Task<IEnumerable<Voucher>> GetPaymentBills(int Id)
    {
        return await httpClient.Get<IEnumerable<Voucher>>($"api/PaymentReturn/{Id}/LinkedDebitNotes",true);
    }
    public async Task<IEnumerable<VoucherCode>> GetBillPayments(int Id)
    {
        return await httpClient.Get<IEnumerable<VoucherCode>>($"api/PaymentReturn/{Id}/LinkedPaymentReturns",true);
    }

    /// <summary>
    /// Null To or CostCenterId go out as empty query values.
    /// </summary>
    public async Task<IEnumerable<CheckedVoucher>> GetUnpaidBills(int PartnerId, DateTime? To, int? CostCenterId,int CurrencyId)
    {
        // The date is sent as yyyy-MM-dd with invariant digits, so the time of day is dropped.
        var to = To?.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
        return await httpClient.Get<IEnumerable<CheckedVoucher>>($"api/PaymentReturn/UnPaidBills?PartnerId={PartnerId}&To={to}&CostCenterId={CostCenterId}&CurrencyId={CurrencyId}",true);
    }
}
