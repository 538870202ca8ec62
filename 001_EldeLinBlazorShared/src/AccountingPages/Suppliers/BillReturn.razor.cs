/*
 * Backs a bill return screen: it loads, creates, updates, deletes and pays bill returns through
 * the injected services, and turns a bill's item lines into balanced voucher details. Initialize
 * or SupplierChosen fills the shared PartnerAccount, and Initialize stores the company settings
 * that ClientUsesFxCurrency and GetTaxDetail read, so Initialize must run before voucher details
 * are built. GetVoucherDetails posts one credit per account, which can be split by cost-centre
 * percentages, then adds a tax credit and a debit to the supplier's payable account equal to all
 * the credits. When the bill's currency differs from the main currency, credits are converted by
 * the bill's rate and the foreign amount is kept in FxAmount.
 */
using Blazored.Toast.Services;
using static EldeLin.Blazor.Shared.Components.SearchSuppliers;
using EldeLin.Blazor.Shared.Services.AccountingServices;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.ViewModels.ResponseDtos;
using Microsoft.AspNetCore.Components;

namespace EldeLin.Blazor.Shared.AccountingPages.Suppliers
{
    public class BillReturnBase : ComponentBase
    {
        [Inject] public IToastService toastService { get; set; }
        [Parameter] public string ScreenCode { get; set; } = "PBR";
        [Parameter] public string Title { get; set; } = "Bill Return";
        [Parameter] public string BaseRoute { get; set; } = "BillReturns";
        [Parameter] public int Id { get; set; } = 0;
        /// <summary>
        /// A positive Id marks an existing bill return being edited; the default 0 means a new one.
        /// </summary>
        public bool IsEditPage => Id > 0;
        [Inject] public BillReturnsService BillReturnsService { get; set; }
        [Inject] public NavigationManager NavigationManager { get; set; }
        [Inject] public PartnerAccountService PartnerAccountService { get; set; }
        [Inject] public PaymentReturnService paymentReturnService { get; set; }
        /// <summary>
        /// The supplier's account, set by Initialize or SupplierChosen; while it is null, the
        /// payable-account check is skipped and GetVoucherDetails adds no debit line.
        /// </summary>
        public PartnerAccount PartnerAccount { get; set; } = null;
        /// <summary>
        /// Company settings stored by Initialize; read for the main currency and for the purchase
        /// account that takes the tax line.
        /// </summary>
        public ComanySettings settings { get; set; } = null;

        [Parameter] public Func<Task<ListCount>> GetListCount { get; set; }

        public async Task<BillHeader> GetBillReturn(int Id)
        {
            return await BillReturnsService.GetBillReturn(Id);
        }
        public async Task<IEnumerable<VoucherCode>> GetReceipts(int Id)
        {
            return await paymentReturnService.GetBillPayments(Id);
        }
        public async Task<ListCount> GetListCountHandler()
        {
            return await BillReturnsService.GetVoucherCount();
        }

        /// <summary>
        /// Loads the partner account only when the bill has a partner, so a bill without one leaves
        /// PartnerAccount as it was.
        /// </summary>
        public async Task Initialize(BillHeader billHeader, ComanySettings comanySettings)
        {
            if (billHeader.PartnerId.HasValue)
            {
                PartnerAccount = await PartnerAccountService.GetPartnerAccount(billHeader.PartnerId.Value);
            }
            settings = comanySettings;
        }

        /// <summary>
        /// Copies the chosen supplier's name, payment terms and currency onto the bill, clears its
        /// reference and fetches the supplier's account. A DefaultTax of 3 turns tax off, 1 makes
        /// tax inclusive, and any other value applies tax on top of prices.
        /// </summary>
        public async Task SupplierChosen(SupplierDTO supplierDto, BillHeader bill)
        {
            bill.PartnerName = supplierDto.SupplierName;
            bill.PaymentTemplateName = supplierDto.PaymentTemplateName;
            bill.PaymentTerms = supplierDto.PaymentTerms.ToList();
            bill.CurrencyId = supplierDto.CurrencyId;
            PartnerAccount = await PartnerAccountService.GetPartnerAccount(supplierDto.Id);
            bill.VoucherReference = string.Empty;
            if (supplierDto.DefaultTax == 3)
            {
                bill.TaxApplicable = false;
                bill.TaxInclusive = false;
                return;
            }
            bill.TaxApplicable = true;
            bill.TaxInclusive = supplierDto.DefaultTax == 1;
        }

        /// <summary>
        /// True when the bill's currency differs from the company's main currency; amounts are then
        /// converted by the bill's rate and the foreign amount goes in FxAmount. Needs settings
        /// from Initialize.
        /// </summary>
        public bool ClientUsesFxCurrency(BillHeader bill) => settings.MainCurrencyId != bill.CurrencyId;

        public async Task<BillHeader> Save(BillHeader bill)
        {
            return await BillReturnsService.CreateBill(bill);
            
        }
        public async Task<BillHeader> Update(BillHeader bill)
        {
            return await BillReturnsService.UpdateBill(bill);
           
        }

        public async Task Delete(BillHeader bill)
        {
            await BillReturnsService.DeleteVoucher(bill.Id);
        }

        public async Task<BillHeader> Pay(PaymentRequestDto paymentRequestDto)
        {
            return await paymentReturnService.PayBill(paymentRequestDto);
        }

        /// <summary>
        /// Builds the credit lines, the tax line and the balancing debit line for the bill. A
        /// failed check is shown as a warning toast and yields an empty list instead of an
        /// exception.
        /// </summary>
        public List<VoucherDetail> GetVoucherDetails(BillHeader bill)
        {
            try
            {
                // Every item must have an account, because lines are grouped by AccountId below.
                if (bill.VoucherItems.Any(v => v.AccountId.HasValue == false))
                    throw new Exception("A line does not have an account");
                if (PartnerAccount != null)
                    if (PartnerAccount.PayableAccountId.HasValue == false)
                        throw new Exception("Supplier does not have a payable account");


              

                // One credit line per account: the amounts of items that share an account are
                // summed and their product names joined into the description.
                var linesAmounts = bill.VoucherItems.GroupBy(x => x.AccountId);
                var details = new List<VoucherDetail>();


                // Splits each account's total across the bill's cost centres by percentage.
                // Example: a total of 200, centres at 60% and 30%, same currency: credits of 120
                // and 60, then a 10% remainder line of 20 with no cost centre.
                if (bill.CostCenterByLine)
                {
                    foreach (var item in bill.VoucherCostCenters)
                    {
                        foreach (var line in linesAmounts)
                        {
                            // In a foreign currency, the credit is the share of the foreign total
                            // times the rate, and FxAmount holds the negative foreign share: a
                            // total of 200 at rate 3 and 60% gives Credit 360 and FxAmount -120.
                            VoucherDetail voucherDetail = new()
                            {
                                Id = 0,
                                AccountId = line.Key,
                                CurrencyId = bill.CurrencyId,
                                AccountName = line.First().AccountName,
                                FxAccountName = line.First().AccountName,
                                AccountCode = line.First().AccountCode,
                                PartnerId = bill.PartnerId,
                                Description = string.Join(",", line.Select(v => v.ProductName)),
                                FxAmount = (-1 * (item.Percentage / 100)) * (ClientUsesFxCurrency(bill) ? (decimal)line.Sum(v => v.Amount) : 0),
                                Credit = item.Percentage / 100 * (ClientUsesFxCurrency(bill) ? (decimal)line.Sum(v => v.Amount) * bill.Rate : (decimal)line.Sum(v => v.Amount)),
                                CostCenterName = item.CostCenterName,
                                CostCentreId = item.CostCenterId,
                                Rate = bill.Rate
                            };
                            details.Add(voucherDetail);
                        }
                    }
                    // This is the part of 100 that no cost centre takes; when the centres total
                    // 100 or more, no remainder line is added.
                    decimal TotalPercentage = 100 - bill.VoucherCostCenters.Sum(VC => VC.Percentage);
                    if (TotalPercentage > 0)
                    {
                        // Turned into a fraction so it scales the totals the same way
                        // item.Percentage / 100 does above.
                        TotalPercentage = TotalPercentage / 100;
                        foreach (var line in linesAmounts)
                        {
                            VoucherDetail voucherDetail = new()
                            {
                                Id = 0,
                                AccountId = line.Key,
                                CurrencyId = bill.CurrencyId,
                                AccountName = line.First().AccountName,
                                FxAccountName = line.First().AccountName,
                                AccountCode = line.First().AccountCode,
                                PartnerId = bill.PartnerId,
                                Description = string.Join(",", line.Select(v => v.ProductName)),
                                FxAmount = -1 * TotalPercentage * (ClientUsesFxCurrency(bill) ? (decimal)line.Sum(v => v.Amount) : 0),
                                Credit = TotalPercentage * (ClientUsesFxCurrency(bill) ? (decimal)line.Sum(v => v.Amount) * bill.Rate : (decimal)line.Sum(v => v.Amount)),
                                Rate = bill.Rate
                            };
                            details.Add(voucherDetail);
                        }
                    }
                    

                }
                else
                {
                    // Without cost-centre splitting, each account gets its whole total as a single
                    // credit.
                    foreach (var line in linesAmounts)
                    {
                        VoucherDetail voucherDetail = new()
                        {
                            Id = 0,
                            AccountId = line.Key,
                            CurrencyId = bill.CurrencyId,
                            AccountName = line.First().AccountName,
                            FxAccountName = line.First().AccountName,
                            AccountCode = line.First().AccountCode,
                            PartnerId = bill.PartnerId,
                            Description = string.Join(",", line.Select(v => v.ProductName)),
                            FxAmount = -1 * (ClientUsesFxCurrency(bill) ? (decimal)line.Sum(v => v.Amount) : 0),
                            Credit = ClientUsesFxCurrency(bill) ? (decimal)line.Sum(v => v.Amount) * bill.Rate : (decimal)line.Sum(v => v.Amount),
                            Rate = bill.Rate
                        };
                        details.Add(voucherDetail);
                    }
                }

                


                // Tax is not split by cost centre. Like the item lines, it stores a negative
                // FxAmount.
                if (bill.TaxApplicable)
                    details.Add(GetTaxDetail(bill));

                // The debit goes last because it sums the credits already in details, the tax line
                // included.
                if (bill.PartnerId.HasValue && PartnerAccount != null)
                    details.Add(GetDebitDetail(bill, details));

                return details;
            }
            catch (Exception e)
            {

                toastService.ShowWarning(e.Message);
                return new List<VoucherDetail>();
            }
        }

        /// <summary>
        /// Sums the tax of all items into one credit on the company's purchase account from
        /// settings. Example: taxes of 10 and 5 in a foreign currency at rate 2 give Credit 30 and
        /// FxAmount -15.
        /// </summary>
        public VoucherDetail GetTaxDetail(BillHeader bill)
        {
            decimal TotalTax = (decimal)bill.VoucherItems.Sum(I => I.TaxAmount);
            return new VoucherDetail()
            {
                Id = 0,
                CurrencyId = bill.CurrencyId,
                AccountId = settings.PurchaseAccountId,
                AccountCode = settings.PurchaseAccountCode,
                AccountName = settings.PurchaseAccountName,
                FxAccountName = settings.PurchaseAccountName,
                PartnerId = bill.PartnerId,
                Description = "Tax amount for debit note",
                FxAmount = -1 * (ClientUsesFxCurrency(bill) ? TotalTax : 0),
                Credit = ClientUsesFxCurrency(bill) ? TotalTax * bill.Rate : TotalTax,
                Rate = bill.Rate
            };
        }

        /// <summary>
        /// The debit equals the sum of all credits, so the voucher balances. Absolute values turn
        /// the negative credit FxAmounts into a positive total: -100 and -15 give 115.
        /// </summary>
        public VoucherDetail GetDebitDetail(BillHeader bill, List<VoucherDetail> details)
        {
            // In the main currency every FxAmount is 0, so fxCredit is 0 as well.
            decimal Credit = details.Sum(V => V.Credit);
            decimal fxCredit = details.Sum(V => Math.Abs(V.FxAmount));

            return new VoucherDetail()
            {
                Id = 0,
                CurrencyId = bill.CurrencyId,
                AccountId = PartnerAccount.PayableAccountId,
                AccountName = PartnerAccount.PayableAccountName,
                FxAccountName = PartnerAccount.PayableAccountName,
                AccountCode = PartnerAccount.PayableAccountCode,
                PartnerId = bill.PartnerId,
                PartnerName = bill.PartnerName,
                Description = "payment return from vendor " + bill.PartnerName,
                FxAmount = (ClientUsesFxCurrency(bill) ? fxCredit : 0),
                Debit = Credit,
                Rate = bill.Rate
            };
        }
    }
}
