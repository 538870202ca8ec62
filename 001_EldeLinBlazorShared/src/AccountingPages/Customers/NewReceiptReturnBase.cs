/*
 * Mirrors the customer receipt page for receipt returns, with every call going through
 * ReceiptReturnService. Selecting a customer stores its Id in the batch request and calls
 * payComp.GetBills. GetBills fetches that partner's unpaid invoices up to the given date for the
 * batch's cost centre and currency, and HandlePay submits the batch.
 */
using Microsoft.AspNetCore.Components;

using static EldeLin.Blazor.Shared.Inventory_Pages.SearchCustomers;
using EldeLin.Blazor.Shared.Services.AccountingServices;
using EldeLin.Blazor.Shared.Services.AccountingServices.Contracts;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.Accounting;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.AccountingPages.Customers
{
  public class NewReceiptReturnBase : ComponentBase
  {
    [Inject]public ReceiptReturnService ReceiptService { get; set; }

    public PartnerPayment payComp { get; set; }

    /// <summary>
    /// batch.PartnerId must have a value, because Nullable.Value throws when it is null.
    /// </summary>
    public async Task<IEnumerable<CheckedVoucher>> GetBills(BatchPaymentRequestDto batch, DateTime To)
    {
      IEnumerable<CheckedVoucher> BillList = await ReceiptService.GetUnpaidInvoices(batch.PartnerId.Value, To, batch.CostCenterId, batch.CurrencyId);
      return BillList.ToList();
    }

    public async Task<Payment> HandlePay(BatchPaymentRequestDto batch)
    {
      return await ReceiptService.BatchReceipt(batch);
    }

    /// <summary>
    /// payComp must be assigned before a customer is chosen, and PartnerId is written before the
    /// reload so the new customer's bills are fetched.
    /// </summary>
    public async Task HandleClientSelected(CustomerDTO supplier, BatchPaymentRequestDto batch)
    {
      batch.PartnerId = supplier.Id;
      await payComp.GetBills();
    }
  }
}
