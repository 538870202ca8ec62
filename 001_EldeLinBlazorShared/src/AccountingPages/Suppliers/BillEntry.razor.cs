/*
 * Backs a supplier bill entry page. It loads, saves, updates, deletes and pays bills through
 * injected services, and turns a bill's item lines into journal lines. Only Initialize sets
 * company, so it must run before SupplierUsesFxCurrency, GetVoucherDetails or GetTaxDetail, which
 * all read company. PartnerAccount, set by Initialize or SupplierChosen, decides whether a payable
 * check runs and whether a payable credit line is added. GetVoucherDetails groups items by
 * account, optionally splits them by cost centre, then appends a tax debit and finally a payable
 * credit that totals every earlier debit.
 */
using Blazored.Toast.Services;
using Microsoft.AspNetCore.Components;
using static EldeLin.Blazor.Shared.Components.SearchSuppliers;
using EldeLin.Blazor.Shared.Services.AccountingServices;
using EldeLin.Blazor.Shared.Services.AccountingServices.Contracts;
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.ViewModels.ResponseDtos;

namespace EldeLin.Blazor.Shared.AccountingPages.Suppliers;

public class BillEntryBase : ComponentBase
{
    [Inject] public IToastService toastService { get; set; }
    [Parameter] public int Id { get; set; }
    [Inject] public BillService billService { get; set; }
    [Inject] public SharedAuthService sharedAuthService { get; set; }

    [Inject] public ICurrencyService CurrencyService { get; set; }

    [Inject] public NavigationManager NavigationManager { get; set; }

    [Inject] public PartnerAccountService PartnerAccountService { get; set; }
    [Inject] public PaymentService PaymentService { get; set; }

    [Parameter] public Func<Task<ListCount>>? GetListCount { get; set; }

    /// <summary>
    /// These defaults apply whenever the parent component passes no value.
    /// </summary>
    [Parameter] public string ScreenCode { get; set; } = "PBE";
    [Parameter] public string Title { get; set; } = "Bill Entry";
    [Parameter] public string BaseRoute { get; set; } = "BillEntries";

    /// <summary>
    /// An Id of zero or below is treated as a new, unsaved bill.
    /// </summary>
    public bool IsEditPage => Id > 0;

    /// <summary>
    /// Dereferenced without a null check by SupplierUsesFxCurrency and GetTaxDetail.
    /// </summary>
    public ComanySettings company { get; set; }
    /// <summary>
    /// Left null when no supplier is known, which suppresses the payable credit line in
    /// GetVoucherDetails.
    /// </summary>
    public PartnerAccount PartnerAccount { get; set; }

    /// <summary>
    /// This and the following service wrappers return whatever the bill or payment service returns,
    /// with no extra handling.
    /// </summary>
    public async Task<BillHeader> GetBill(int Id)
    {
        return await billService.GetBill(Id);
    }

    public async Task<IEnumerable<VoucherCode>> GetPayments(int Id)
    {
        return await PaymentService.GetBillPayments(Id);
    }

    public async Task<ListCount> GetListCountHanlder()
    {
        return await billService.GetVoucherCount();
    }

    /// <summary>
    /// The partner account is fetched only when the bill already names a partner; otherwise
    /// PartnerAccount keeps its earlier value.
    /// </summary>
    public async Task Initialize(BillHeader billHeader, ComanySettings comanySettings)
    {
        if (billHeader.PartnerId.HasValue)
        {
            var partnerAccount = await PartnerAccountService.GetPartnerAccount(billHeader.PartnerId.Value);
            PartnerAccount = partnerAccount;
        }
        company = comanySettings;
    }

    /// <summary>
    /// Copies the supplier's defaults onto the bill and reloads PartnerAccount for the chosen
    /// supplier.
    /// </summary>
    public async Task SupplierChosen(SupplierDTO supplierDto, BillHeader bill)
    {
        bill.PartnerName = supplierDto.SupplierName;
        bill.PaymentTemplateName = supplierDto.PaymentTemplateName;
        bill.PaymentTerms = supplierDto.PaymentTerms.ToList();
        bill.CurrencyId = supplierDto.CurrencyId;
        PartnerAccount = await PartnerAccountService.GetPartnerAccount(supplierDto.Id);
        // A DefaultTax of 3 turns tax off, 1 makes it tax-inclusive, and any other value applies
        // tax on top of the amounts.
        if (supplierDto.DefaultTax == 3)
        {
            bill.TaxApplicable = false;
            bill.TaxInclusive = false;
        }
        else
        {
            bill.TaxApplicable = true;
            bill.TaxInclusive = supplierDto.DefaultTax == 1;
        }
    }

    /// <summary>
    /// When the currencies differ, lines record the foreign amount in FxAmount and convert Debit by
    /// bill.Rate.
    /// </summary>
    public bool SupplierUsesFxCurrency(BillHeader bill) => company.MainCurrencyId != bill.CurrencyId;

    public async Task<BillHeader> Save(BillHeader bill)
    {
        return await billService.CreateBill(bill);
    }

    public async Task<BillHeader> Update(BillHeader bill)
    {
        return await billService.UpdateBill(bill);
    }

    public async Task Delete(BillHeader bill)
    {
        await billService.DeleteVoucher(bill.Id);
    }

    public async Task<BillHeader> Pay(PaymentRequestDto paymentRequestDto)
    {
        return await PaymentService.PayBill(paymentRequestDto);
    }

    /// <summary>
    /// Builds the journal lines for a bill, or returns an empty list after a toast warning when the
    /// data cannot be posted.
    /// </summary>
    public List<VoucherDetail> GetVoucherDetails(BillHeader bill)
    {
        // Any item without an account aborts the whole build rather than producing a line with a
        // null account.
        if (bill.VoucherItems.Any(v => v.AccountId == null))
        {
            toastService.ShowWarning("A line does not have an account");
            return new List<VoucherDetail>();
        }

        // The payable account is checked only when a partner account is loaded; without one, no
        // credit line is produced later.
        if (PartnerAccount != null)
        {
            if (!PartnerAccount.PayableAccountId.HasValue)
            {
                toastService.ShowWarning("Supplier does not have a payable account");
                return new List<VoucherDetail>();
            }
        }

        // Items sharing an account merge into one line whose amount is their summed Amount and
        // whose description joins their product names.
        var groupedItems = bill.VoucherItems.GroupBy(x => x.AccountId);
        var billDetails = new List<VoucherDetail>();
        if (bill.CostCenterByLine)
        {

            // Each cost centre gets one line per account group, debiting its Percentage share of
            // that group's total.
            foreach (var costCenter in bill.VoucherCostCenters)
            {
                foreach (var item in groupedItems)
                {
                    var detail = new VoucherDetail
                    {
                        Id = 0,
                        AccountId = item.Key,
                        CurrencyId = bill.CurrencyId,
                        Rate = bill.Rate,
                        CurrencyName = bill.CurrencyName,
                        AccountName = item.First().AccountName,
                        FxAccountName = item.First().AccountName,
                        AccountCode = item.First().AccountCode,
                        PartnerId = bill.PartnerId,
                        Description = string.Join(",", item.Select(v => v.ProductName)),
                        FxAmount = SupplierUsesFxCurrency(bill) ? costCenter.Percentage / 100 * (decimal)item.Sum(v => v.Amount) : decimal.Zero,
                        Debit = SupplierUsesFxCurrency(bill) ? costCenter.Percentage / 100 * (decimal)item.Sum(v => v.Amount) * bill.Rate : costCenter.Percentage / 100 * (decimal)item.Sum(v => v.Amount),
                        CostCenterName = costCenter.CostCenterName,
                        CostCentreId = costCenter.CostCenterId
                    };
                    billDetails.Add(detail);
                }
            }
            // Any percentage not given to a cost centre is posted as extra lines with no cost
            // centre; centres at 30 and 50 leave a remainder of 20, while totals of 100 or more
            // add nothing.
            var remainder = 100 - bill.VoucherCostCenters.Sum(VC => VC.Percentage);
            if (remainder > 0)
            {
                // Turns the remainder into a fraction before it scales each group's total.
                remainder /= 100;
                foreach (var item in groupedItems)
                {
                    var detail = new VoucherDetail
                    {
                        Id = 0,
                        AccountId = item.Key,
                        CurrencyId = bill.CurrencyId,
                        Rate = bill.Rate,
                        CurrencyName = bill.CurrencyName,
                        AccountName = item.First().AccountName,
                        FxAccountName = item.First().AccountName,
                        AccountCode = item.First().AccountCode,
                        PartnerId = bill.PartnerId,
                        Description = string.Join(",", item.Select(v => v.ProductName)),
                        FxAmount = SupplierUsesFxCurrency(bill) ? remainder * (decimal)item.Sum(v => v.Amount) : decimal.Zero,
                        Debit = SupplierUsesFxCurrency(bill) ? remainder * (decimal)item.Sum(v => v.Amount) * bill.Rate : remainder * (decimal)item.Sum(v => v.Amount),
                    };

                    billDetails.Add(detail);
                }
            }
        }
        else
        {
            // Without cost centres, each account group gives exactly one line; a group summing 100
            // at rate 1.2 in a foreign currency gets FxAmount 100 and Debit 120, and in the main
            // currency FxAmount 0 and Debit 100.
            foreach (var item in groupedItems)
            {
                var detail = new VoucherDetail
                {
                    Id = 0,
                    AccountId = item.Key,
                    CurrencyId = bill.CurrencyId,
                    Rate = bill.Rate,
                    CurrencyName = bill.CurrencyName,
                    AccountName = item.First().AccountName,
                    FxAccountName = item.First().AccountName,
                    AccountCode = item.First().AccountCode,
                    PartnerId = bill.PartnerId,
                    Description = string.Join(",", item.Select(v => v.ProductName)),
                    FxAmount = SupplierUsesFxCurrency(bill) ? (decimal)item.Sum(v => v.Amount) : decimal.Zero,
                    Debit = SupplierUsesFxCurrency(bill) ? (decimal)item.Sum(v => v.Amount) * bill.Rate : (decimal)item.Sum(v => v.Amount),
                };

                billDetails.Add(detail);
            }
        }

        // Added before the credit line so that the tax debit is included in its total.
        if (bill.TaxApplicable)
        {
            billDetails.Add(GetTaxDetail(bill, billDetails));
        }

        // Must stay last because GetCreditDetail sums the Debit of every line built so far.
        if (bill.PartnerId.HasValue && PartnerAccount != null)
        {
            billDetails.Add(GetCreditDetail(bill, billDetails));
        }
        return billDetails;
    }

    /// <summary>
    /// Debits the total of all items' TaxAmount to the company's purchase account, converting by
    /// bill.Rate for a foreign currency.
    /// </summary>
    public VoucherDetail GetTaxDetail(BillHeader bill, List<VoucherDetail> details)
    {
        var taxAmount = (decimal)bill.VoucherItems.Sum(vi => vi.TaxAmount);
        var voucherDetail = new VoucherDetail
        {
            Id = 0,
            CurrencyId = bill.CurrencyId,
            Rate = bill.Rate,
            CurrencyName = bill.CurrencyName,
            AccountId = company.PurchaseAccountId,
            AccountCode = company.PurchaseAccountCode,
            AccountName = company.PurchaseAccountName,
            FxAccountName = company.PurchaseAccountName,
            PartnerId = bill.PartnerId,
            Description = "Tax paid for bill",
            FxAmount = SupplierUsesFxCurrency(bill) ? taxAmount : decimal.Zero,
            Debit = SupplierUsesFxCurrency(bill) ? taxAmount * bill.Rate : taxAmount,
        };
        return voucherDetail;
    }

    /// <summary>
    /// Credits the supplier's payable account with the sum of all debits, so the voucher balances.
    /// FxAmount is the negated sum of absolute FX amounts; debits of 120 and 12 with FX amounts of
    /// 100 and 10 give Credit 132 and FxAmount -110.
    /// </summary>
    public VoucherDetail GetCreditDetail(BillHeader bill, List<VoucherDetail> details)
    {
        var debitAmount = details.Sum(V => V.Debit);
        var fxDebitAmount = details.Sum(V => Math.Abs(V.FxAmount));
        var voucherDetail = new VoucherDetail
        {
            Id = 0,
            CurrencyId = bill.CurrencyId,
            Rate = bill.Rate,
            CurrencyName = bill.CurrencyName,
            AccountId = PartnerAccount.PayableAccountId,
            AccountName = PartnerAccount.PayableAccountName,
            FxAccountName = PartnerAccount.PayableAccountName,
            AccountCode = PartnerAccount.PayableAccountCode,
            PartnerId = bill.PartnerId,
            PartnerName = bill.PartnerName,
            Description = "bill payment for vendor " + bill.PartnerName,
            FxAmount = SupplierUsesFxCurrency(bill) ? -1 * fxDebitAmount : decimal.Zero,
            Credit = debitAmount,
        };
        return voucherDetail;
    }
}
