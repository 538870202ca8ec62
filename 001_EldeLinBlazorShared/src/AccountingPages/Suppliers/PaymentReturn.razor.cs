/*
 * Supplies a supplier payment return screen with its data: one return by id, the count of returns,
 * and the bills linked to a return, each fetched from the payment return service and passed back
 * unchanged. ScreenCode, Title and BaseRoute carry defaults for this screen and can be overridden
 * as parameters.
 */
using EldeLin.Blazor.Shared.Services.AccountingServices;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.ViewModels.ResponseDtos;
using Microsoft.AspNetCore.Components;

namespace EldeLin.Blazor.Shared.AccountingPages.Suppliers
{
    public class PaymentReturnBase : ComponentBase
    {
        [Inject] public PaymentReturnService PaymentService { get; set; }
        [Parameter] public int Id { get; set; }
        [Parameter] public Func<Task<ListCount>> GetListCount { get; set; }
        [Parameter] public string ScreenCode { get; set; } = "TGKGO";
        [Parameter] public string Title { get; set; } = "Supplier Payment Returns";
        [Parameter] public string BaseRoute { get; set; } = "SupplierPaymentReturns";
        public async Task<PaymentHeader> GetPayment(int Id)
        {
            return await PaymentService.GetPayment(Id);
        }
        public async Task<ListCount> GetPaymentCount()
        {
            return await PaymentService.GetPaymentCount();
        }
        public async Task<IEnumerable<Voucher>> GetLinkedBills(int Id)
        {
            return await PaymentService.GetPaymentBills(Id);
        }
    }
}
