/*
 * Backs a batch supplier payment return screen: choosing a supplier stores its id on the batch and
 * asks the payment component to reload bills, and HandlePay submits the batch to the payment
 * return service.
 */
using static EldeLin.Blazor.Shared.Components.SearchSuppliers;
using EldeLin.Blazor.Shared.Services.AccountingServices;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using Microsoft.AspNetCore.Components;

namespace EldeLin.Blazor.Shared.AccountingPages.Suppliers
{
    public class NewPaymentReturnBase : ComponentBase
    {
        [Inject] public PaymentReturnService PaymentService { get; set; }
        public PartnerPayment payComp { get; set; }
        /// <summary>
        /// Needs batch.PartnerId set before the call; fetches the supplier's unpaid bills up to To,
        /// filtered by cost centre and currency.
        /// </summary>
        public async Task<IEnumerable<CheckedVoucher>> GetBills(BatchPaymentRequestDto batch, DateTime To)
        {
            return (await PaymentService.GetUnpaidBills(batch.PartnerId.Value, To, batch.CostCenterId, batch.CurrencyId)).ToList();
        }

        public async Task<Payment> HandlePay(BatchPaymentRequestDto batch)
        {
            return await PaymentService.BatchPayment(batch);
        }
        public async Task HandleSuppSelected(SupplierDTO supplier, BatchPaymentRequestDto batch)
        {
            batch.PartnerId = supplier.Id;
            await payComp.GetBills();
        }
    }
}
