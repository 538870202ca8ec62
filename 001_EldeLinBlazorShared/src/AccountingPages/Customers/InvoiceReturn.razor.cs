/*
 * Backs the customer invoice-return page: it loads, saves, updates, deletes and pays return
 * vouchers through the injected services, and builds the ledger lines for a return. Initialize
 * must run first, because it stores the company settings that SupplierUsesFxCurrency reads and
 * loads the PartnerAccount that validation and the closing line depend on. ClientChosen replaces
 * that account when another customer is picked. GetVoucherDetails groups the bill's items by
 * account, can split them across cost centres, then appends a tax line and finally a balancing
 * receivable line computed from every line before it.
 */
using Blazored.Toast.Services;

using Microsoft.AspNetCore.Components;

using EldeLin.Blazor.Shared.AuthProvider;
using static EldeLin.Blazor.Shared.Inventory_Pages.SearchCustomers;
using EldeLin.Blazor.Shared.Services.AccountingServices;
using EldeLin.Blazor.Shared.Services.AccountingServices.Contracts;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.ViewModels.ResponseDtos;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.AccountingPages.Customers
{
  public class InvoiceReturnBase : ComponentBase
  {
    [Inject] public IToastService toastService { get; set; }

    [Parameter] public int Id { get; set; }
    [Inject] public InvoiceReturnService InvoiceReturnService { get; set; }


    [Inject] public SharedAuthService sharedAuthService { get; set; }

    [Inject] public ICurrencyService CurrencyService { get; set; }

    [Inject] public NavigationManager NavigationManager { get; set; }

    [Inject] public PartnerAccountService PartnerAccountService { get; set; }

    [Inject] public ReceiptReturnService PaymentService { get; set; }
    /// <summary>
    /// These defaults apply when the host page passes nothing; a host can override ScreenCode,
    /// Title and BaseRoute to reuse this base.
    /// </summary>
    [Parameter] public string ScreenCode { get; set; } = "SIR";

    [Parameter] public string Title { get; set; } = "Invoice Return";

    [Parameter] public string BaseRoute { get; set; } = "InvoiceReturns";

    [Parameter] public Func<Task<ListCount>> GetListCount { get; set; }

    public bool IsEditPage => Id > 0;
    public ComanySettings company { get; set; }

    public PartnerAccount PartnerAccount { get; set; }

    public async Task<BillHeader> GetInvoice(int Id)
    {
      return await InvoiceReturnService.GetInvoiceReturn(Id);
    }
    /// <summary>
    /// Receipts for the return with this Id come from the receipt-return service, not from the
    /// invoice-return service.
    /// </summary>
    public async Task<IEnumerable<VoucherCode>> GetReceipts(int Id)
    {
      return await PaymentService.GetInvoiceReceipts(Id);
    }

    /// <summary>
    /// Counts vouchers through the return service; its signature matches the GetListCount delegate,
    /// so it can be passed where that parameter is expected.
    /// </summary>
    public async Task<ListCount> GetListCountHandler()
    {
      return await InvoiceReturnService.GetVoucherCount();
    }

    /// <summary>
    /// Loads the customer's account only when the bill has a partner; otherwise PartnerAccount
    /// keeps its current value, possibly null, and GetVoucherDetails then adds no closing
    /// receivable line.
    /// </summary>
    public async Task Initialize(BillHeader billHeader, ComanySettings comanySettings)
    {
      if (billHeader.PartnerId.HasValue)
      {
        PartnerAccount account = await PartnerAccountService.GetPartnerAccount(billHeader.PartnerId.Value);
        PartnerAccount = account;
      }
      company = comanySettings;
    }

    /// <summary>
    /// Copies the chosen customer's name, payment template, terms and currency onto the bill,
    /// putting the terms into a new list. The account is then reloaded by the customer's Id,
    /// because GetVoucherDetails validates and credits it.
    /// </summary>
    public async Task ClientChosen(CustomerDTO ClientDto, BillHeader bill)
    {
      bill.PartnerName = ClientDto.CustomerName;
      bill.PaymentTemplateName = ClientDto.PaymentTemplateName;
      bill.PaymentTerms = ClientDto.PaymentTerms.ToList();
      bill.CurrencyId = ClientDto.CurrencyId;
      PartnerAccount = await PartnerAccountService.GetPartnerAccount(ClientDto.Id);
    }

    /// <summary>
    /// True when the bill's currency differs from the company's main currency; amounts are then
    /// kept as FxAmount and Debit is converted with bill.Rate. It throws if Initialize has not yet
    /// set company.
    /// </summary>
    public bool SupplierUsesFxCurrency(BillHeader bill)
    {
      return company.MainCurrencyId != bill.CurrencyId;
    }

    public async Task<BillHeader> Save(BillHeader bill)
    {
      return await InvoiceReturnService.CreateBill(bill);
    }

    public async Task<BillHeader> Update(BillHeader bill)
    {
      return await InvoiceReturnService.UpdateBill(bill);
    }

    public async Task Delete(BillHeader bill)
    {
      await InvoiceReturnService.DeleteVoucher(bill.Id);
    }

    public async Task<BillHeader> Pay(PaymentRequestDto paymentRequestDto)
    {
      return await PaymentService.PayInvoice(paymentRequestDto);
    }

    /// <summary>
    /// When any item lacks an account, or a loaded partner account has no receivable account, it
    /// shows a warning toast and returns an empty list instead of throwing.
    /// </summary>
    public List<VoucherDetail> GetVoucherDetails(BillHeader bill)
    {
      if (bill.VoucherItems.Any(v => !v.AccountId.HasValue))
      {
        toastService.ShowWarning("A line does not have an account");
        return new List<VoucherDetail>();
      }

      if (PartnerAccount != null && !PartnerAccount.RecievableAccountId.HasValue)
      {
        toastService.ShowWarning("Supplier does not have a payable account");
        return new List<VoucherDetail>();
      }

      List<VoucherDetail> voucherDetails = new List<VoucherDetail>();
      // Each account yields one line whose Description joins the product names and whose amount is
      // the group's summed Amount; after the check above, every group key has a value.
      IEnumerable<IGrouping<int?, VoucherItem>> groups = bill.VoucherItems.GroupBy(x => x.AccountId);
      // Each cost centre gets one line per account at its percentage. For example, centres at 60
      // and 30 on an account group summing 200 give debits of 120 and 60 in the main currency, or
      // FxAmount 120 and Debit 240 at Rate 2.
      if (bill.CostCenterByLine)
      {
        foreach (VoucherCostCenter voucherCostCenter in bill.VoucherCostCenters)
        {
          foreach (IGrouping<int?, VoucherItem> group in groups)
          {
            VoucherDetail voucher = new VoucherDetail
            {
              Id = 0,
              AccountId = group.Key,
              CurrencyId = bill.CurrencyId,
              AccountName = group.First().AccountName,
              FxAccountName = group.First().AccountName,
              AccountCode = group.First().AccountCode,
              PartnerId = bill.PartnerId,
              Description = string.Join(",", group.Select(v => v.ProductName)),
              FxAmount = SupplierUsesFxCurrency(bill)? (voucherCostCenter.Percentage / 100)  * (decimal)group.Sum(v => v.Amount) : decimal.Zero,
              Debit = SupplierUsesFxCurrency(bill)? (voucherCostCenter.Percentage / 100) * (decimal)group.Sum(v => v.Amount) * bill.Rate : (voucherCostCenter.Percentage / 100) * (decimal)group.Sum(v => v.Amount),
              CostCenterName = voucherCostCenter.CostCenterName,
              CostCentreId = voucherCostCenter.CostCenterId,
              Rate = bill.Rate
            };
            voucherDetails.Add(voucher);
          }
        }
        // The share not assigned to any cost centre is booked without one: with 60 and 30 the
        // remainder is 10, so 0.1 of 200 gives a debit of 20. If the percentages reach or pass
        // 100, nothing is added here. With no cost centres at all, the whole amount lands here.
        decimal total = 100 - (bill.VoucherCostCenters.Sum(VC => VC.Percentage));
        if (total > decimal.Zero)
        {
          total = total / 100;
          foreach (IGrouping<int?, VoucherItem> group in groups)
          {
            VoucherDetail voucher = new VoucherDetail
            {
              Id = 0,
              AccountId = group.Key,
              CurrencyId = bill.CurrencyId,
              AccountName = group.First().AccountName,
              FxAccountName = group.First().AccountName,              
              AccountCode = group.First().AccountCode,
              PartnerId = bill.PartnerId,
              Description = string.Join(",", group.Select(v => v.ProductName)),
              FxAmount = SupplierUsesFxCurrency(bill)? total * (decimal)group.Sum(v => v.Amount) : decimal.Zero,
              Debit = SupplierUsesFxCurrency(bill)? total * (decimal)group.Sum(v => v.Amount) * bill.Rate : total * (decimal)group.Sum(v => v.Amount),

              Rate = bill.Rate,
            };
            voucherDetails.Add(voucher);
          }
        }
      }
      else
      {
        // Without cost-centre splitting, each account group becomes a single full-amount line.
        foreach (IGrouping<int?, VoucherItem> group in groups)
        {
          VoucherDetail voucher = new VoucherDetail
          {
            Id = 0,
            AccountId = group.Key,
            CurrencyId = bill.CurrencyId,
              AccountName = group.First().AccountName,
              FxAccountName = group.First().AccountName,
              AccountCode = group.First().AccountCode,
            PartnerId = bill.PartnerId,
            Description = string.Join(",", group.Select(v => v.ProductName)),
            FxAmount = SupplierUsesFxCurrency(bill)? (decimal)group.Sum(v => v.Amount): decimal.Zero,
            Debit = SupplierUsesFxCurrency(bill)? (decimal)group.Sum(v => v.Amount) * bill.Rate: (decimal)group.Sum(v=>v.Amount),
            Rate = bill.Rate
          };
          voucherDetails.Add(voucher);
        }
      }

      #region Tax
      // The tax line is added before the closing line so that its debit is included in the
      // credited total.
      if (bill.TaxApplicable)
      {
        voucherDetails.Add(GetTaxDetail(bill, voucherDetails));
      }
      #endregion

      // The receivable line must come last because it sums every line already in the list; without
      // a partner or a loaded account, the voucher gets no balancing line.
      if(bill.PartnerId.HasValue && PartnerAccount != null)
      {
        voucherDetails.Add(GetCreditDetail(bill, voucherDetails));
      }
      

      return voucherDetails;
    }

    /// <summary>
    /// Sums the tax of every item and debits it to the company's sales account, converting it at
    /// bill.Rate for a foreign-currency bill.
    /// </summary>
    public VoucherDetail GetTaxDetail(BillHeader bill, List<VoucherDetail> details)
    {
      decimal TaxAmount = (decimal)bill.VoucherItems.Sum(vi => vi.TaxAmount);
      return new VoucherDetail
      {
        Id = 0,
        CurrencyId = bill.CurrencyId,
        AccountId = company.SalesAccountId,
        AccountCode = company.salesAccountCode,
        AccountName = company.SalesAccountName,
        FxAccountName = company.SalesAccountName,
        PartnerId = bill.PartnerId,
        Description = "Tax amount for credit note",
        FxAmount = SupplierUsesFxCurrency(bill)? TaxAmount: decimal.Zero,
        Debit = SupplierUsesFxCurrency(bill)? TaxAmount * bill.Rate : TaxAmount,
        Rate = bill.Rate,
      };
    }

    /// <summary>
    /// Balances the voucher by crediting the customer's receivable account with the total of the
    /// given lines. For a foreign-currency bill, Credit is the summed FxAmount times Rate and
    /// FxAmount is that sum negated: FX lines of 120 and 80 at Rate 2 give FxAmount -200 and Credit
    /// 400. Otherwise Credit equals the summed Debit. It throws if PartnerAccount is null.
    /// </summary>
    public VoucherDetail GetCreditDetail(BillHeader bill, List<VoucherDetail> details)
    {
      decimal debit = details.Sum(V => V.Debit);
      decimal fxDebit = details.Sum(V => V.FxAmount);
      return new VoucherDetail
      {
        Id = 0,
        CurrencyId = bill.CurrencyId,
        AccountId = PartnerAccount.RecievableAccountId,
        AccountName = PartnerAccount.RecievableAccountName,
        FxAccountName = PartnerAccount.RecievableAccountName,
        AccountCode = PartnerAccount.RecievableAccountCode,
        PartnerId = bill.PartnerId,
        PartnerName = bill.PartnerName,
        Description = $"Payment amount returned to Customer {bill.PartnerName}",
        FxAmount = SupplierUsesFxCurrency(bill)? (fxDebit) * -1 : decimal.Zero,
        Credit = SupplierUsesFxCurrency(bill)? (fxDebit) * bill.Rate : debit,
        Rate = bill.Rate,
      };
    }

  }
}
