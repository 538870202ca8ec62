/*
 * Base class for a Blazor customer invoice screen. It passes load, save, update, delete and pay
 * requests to InvoiceService and ReceiptService, and turns a bill into journal lines. Initialize
 * must run before GetVoucherDetails, because it sets settings, which every currency check reads.
 * ClientChosen or Initialize supplies PartnerAccount, which decides whether a receivable debit
 * line is added. GetVoucherDetails groups invoice items by account into credit lines, optionally
 * splits them by cost center, then appends a tax line and a balancing debit line. Rendering is
 * switched on and off through PartnerCurenncyUpdated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Blazored.Toast.Services;
using static EldeLin.Blazor.Shared.Inventory_Pages.SearchCustomers;
using EldeLin.Blazor.Shared.Services.AccountingServices;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.ViewModels.ResponseDtos;
using Microsoft.AspNetCore.Components;

namespace EldeLin.Blazor.Shared.AccountingPages.Customers
{
    public class InvoiceEntryBase : ComponentBase
    {
        [Parameter]
        public string ScreenCode { get; set; } = "SIE";
        [Parameter]
        public string Title { get; set; } = "Invoice Entry";
        [Parameter]
        public string BaseRoute { get; set; } = "InvoiceEntries";

        [Inject]
        public IToastService toastService { get; set; }

        [Parameter]
        public int Id { get; set; }

        [Inject]
        public InvoiceService InvoiceService { get; set; } = default!;
        [Inject]
        public NavigationManager NavigationManager { get; set; }
        [Inject]
        public PartnerAccountService PartnerAccountService { get; set; }
        [Inject]
        public ReceiptService ReceiptService { get; set; }

        /// <summary>
        /// Same delegate type as GetListCountHandler, so that method can be passed in here.
        /// </summary>
        [Parameter]
        public Func<Task<ListCount>> GetListCount { get; set; }

        /// <summary>
        /// Any Id of zero or less is treated as a new invoice.
        /// </summary>
        public bool IsEditPage => Id > 0;

        public PartnerAccount PartnerAccount { get; set; }

        /// <summary>
        /// Null until Initialize runs; ClientUsesFxCurrency and GetTaxDetail read it without a null
        /// check.
        /// </summary>
        public ComanySettings settings { get; set; }

        /// <summary>
        /// Read by ShouldRender, so while this is false the component does not re-render after its
        /// first render.
        /// </summary>
        public bool PartnerCurenncyUpdated { get; set; } = false;

        public async Task<BillHeader> GetInvoice(int Id)
        {
            return await InvoiceService.GetInvoice(Id);
        }
        public async Task<IEnumerable<VoucherCode>> GetReceipts(int Id)
        {
            return await ReceiptService.GetInvoiceReceipts(Id);
        }
        public async Task<ListCount> GetListCountHandler()
        {
            return await InvoiceService.GetVoucherCount();
        }
        /// <summary>
        /// When the bill has no PartnerId, PartnerAccount keeps whatever value it already held.
        /// </summary>
        public async Task Initialize(BillHeader billHeader, ComanySettings comanySettings)
        {
            if (billHeader.PartnerId.HasValue)
            {
                var account = await PartnerAccountService.GetPartnerAccount(billHeader.PartnerId.Value);
                PartnerAccount = account;
            }
            settings = comanySettings;
        }
        /// <summary>
        /// Copies the customer's name, payment template, terms and currency onto the bill, then
        /// loads that customer's ledger accounts. ToList gives the bill its own list of the terms.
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
        /// A bill is foreign-currency whenever its currency differs from the company's main
        /// currency, so every amount helper depends on settings being set.
        /// </summary>
        public bool ClientUsesFxCurrency(BillHeader bill)
        {
            return settings.MainCurrencyId != bill.CurrencyId;
        }
        public async Task<BillHeader> Save(BillHeader bill)
        {
            return await InvoiceService.CreateBill(bill);
        }
        public async Task<BillHeader> Update(BillHeader bill)
        {
            return await InvoiceService.UpdateBill(bill);
        }
        public async Task Delete(BillHeader bill)
        {
            await InvoiceService.DeleteVoucher(bill.Id);
        }
        public async Task<BillHeader> Pay(PaymentRequestDto paymentRequestDto)
        {
            return await ReceiptService.PayInvoice(paymentRequestDto);
        }
        public List<VoucherDetail> GetVoucherDetails(BillHeader bill)
        {

            // A missing receivable account stops the build with an empty list. A null
            // PartnerAccount passes this check, and the debit line is simply left out later.
            if (PartnerAccount != null && PartnerAccount.RecievableAccountId == null)
            {
                toastService.ShowWarning("Supplier does not have a payable account");
                return new List<VoucherDetail>();
            }
            // One item without an account rejects the whole bill, because grouping by account
            // would otherwise make a line with no account.
            if (bill.VoucherItems.Any(v => v.AccountId == null))
            {
                toastService.ShowWarning("A line does not have an account");
                return new List<VoucherDetail>();
            }
            // One credit line is made per distinct AccountId. Name, code and account name come
            // from the first item in each group, and the product names are joined into the
            // description.
            var grouped = from x in bill.VoucherItems
                          group x by x.AccountId;

            List<VoucherDetail> voucherDetails = new List<VoucherDetail>();
            // For each cost center, every account group gets a share of its total equal to
            // Percentage / 100. With decimal percentages, a group total of 200 and centers at 60
            // and 30 give credits of 120 and 60.
            if (bill.CostCenterByLine)
            {
                foreach (var VC in bill.VoucherCostCenters)
                {
                    foreach (var y in grouped)
                    {
                        VoucherDetail voucherDetail = new VoucherDetail
                        {
                            Id = 0,
                            AccountId = y.Key,
                            CurrencyId = bill.CurrencyId,
                            FxAccountName = y.First().AccountName,
                            AccountName = y.First().AccountName,
                            AccountCode = y.First().AccountCode,
                            PartnerId = bill.PartnerId,
                            Description = string.Join(",", y.Select(v => v.ProductName)),
                            FxAmount = VC.Percentage / 100 * (ClientUsesFxCurrency(bill) ? (decimal)y.Sum(v => v.Amount) : 0),
                            Credit = VC.Percentage / 100 * (ClientUsesFxCurrency(bill) ? (decimal)y.Sum(v => v.Amount) * bill.Rate : (decimal)y.Sum(v => v.Amount)),
                            CostCenterName = VC.CostCenterName,
                            CostCentreId = VC.CostCenterId,
                            Rate=bill.Rate,
                        };
                        voucherDetails.Add(voucherDetail);
                    }

                }

                // Any percentage left unassigned gets extra lines with no cost center. In the
                // example above, 10 remains, so the 200 group adds a line of 20. If the
                // percentages reach 100 or more, no extra lines are added.
                var remainder = 100 - bill.VoucherCostCenters.Sum(VC => VC.Percentage);
                if (remainder > 0)
                {
                    remainder = remainder / 100;

                    foreach (var y in grouped)
                    {
                        VoucherDetail voucherDetail = new VoucherDetail
                        {
                            Id = 0,
                            AccountId = y.Key,
                            CurrencyId = bill.CurrencyId,
                            AccountName = y.First().AccountName,
                            FxAccountName = y.First().AccountName,
                            AccountCode = y.First().AccountCode,
                            PartnerId = bill.PartnerId,
                            Description = string.Join(",", y.Select(v => v.ProductName)),
                            FxAmount = ClientUsesFxCurrency(bill) ? (decimal)y.Sum(v => v.Amount) * remainder : 0,
                            Credit = ClientUsesFxCurrency(bill) ? (decimal)y.Sum(v => v.Amount) * bill.Rate * remainder : (decimal)y.Sum(v => v.Amount) * remainder,
                            Rate = bill.Rate,
                        };
                        voucherDetails.Add(voucherDetail);
                    }

                }

            }
            else
            {
                // With no cost center split, each account group becomes exactly one credit line
                // for its full amount.
                foreach (var y in grouped)
                {
                    VoucherDetail voucherDetail = new VoucherDetail
                    {
                        Id = 0,
                        AccountId = y.Key,
                        CurrencyId = bill.CurrencyId,
                        AccountName = y.First().AccountName,
                        FxAccountName = y.First().AccountName,
                        AccountCode = y.First().AccountCode,
                        PartnerId = bill.PartnerId,
                        Description = string.Join(",", y.Select(v => v.ProductName)),
                        FxAmount = ClientUsesFxCurrency(bill) ? (decimal)y.Sum(v => v.Amount) : 0,
                        Credit = ClientUsesFxCurrency(bill) ? (decimal)y.Sum(v => v.Amount) * bill.Rate : (decimal)y.Sum(v => v.Amount),
                        Rate = bill.Rate,
                    };
                    voucherDetails.Add(voucherDetail);
                }

            }


            // The tax line is added before the debit line, so the debit total includes the tax.
            if (bill.TaxApplicable)
            {
                voucherDetails.Add(GetTaxDetail(bill));
            }
            // The receivable debit is built from the lines gathered so far, so it must be added
            // last to balance them.
            if (bill.PartnerId.HasValue && PartnerAccount != null)
            {
                voucherDetails.Add(GetDebitDetail(bill, voucherDetails));
            }

            return voucherDetails;

        }

        /// <summary>
        /// Totals TaxAmount across all items and credits it to the sales account from settings, so
        /// settings must already be loaded.
        /// </summary>
        public VoucherDetail GetTaxDetail(BillHeader bill)
        {
            var TaxTotal = (decimal)bill.VoucherItems.Sum(I => I.TaxAmount);

            VoucherDetail taxDetail = new VoucherDetail
            {
                Id = 0,
                CurrencyId = bill.CurrencyId,
                AccountId = settings.SalesAccountId,
                AccountCode = settings.salesAccountCode,
                AccountName = settings.SalesAccountName,
                FxAccountName = settings.SalesAccountName,
                PartnerId = bill.PartnerId,
                Description = "Tax paid for invoice",
                FxAmount = ClientUsesFxCurrency(bill) ? TaxTotal : 0,
                Credit = ClientUsesFxCurrency(bill) ? TaxTotal * bill.Rate : TaxTotal,
                Rate = bill.Rate,
            };
            Console.WriteLine(settings.SalesAccountName);
            return taxDetail;
        }

        /// <summary>
        /// Debits the partner's receivable account with the sum of the given lines. PartnerAccount
        /// must be non-null, which the caller checks.
        /// </summary>
        public VoucherDetail GetDebitDetail(BillHeader bill, List<VoucherDetail> details)
        {

            // Totals come only from the list passed in: the item lines and any tax line at the
            // time of the call.
            var total = details.Sum(V => V.Credit);
            var fxTotal = details.Sum(V => V.FxAmount);

            // In foreign currency the debit is recomputed as fxTotal times Rate rather than
            // reusing the credit total. For lines of FxAmount 100 and 20 at rate 1.5, the debit is
            // 180.
            VoucherDetail debitDetail = new VoucherDetail
            {
                Id = 0,
                CurrencyId = bill.CurrencyId,
                AccountId = PartnerAccount.RecievableAccountId,
                AccountName = PartnerAccount.RecievableAccountName,
                FxAccountName = PartnerAccount.RecievableAccountName,
                AccountCode = PartnerAccount.RecievableAccountCode,
                PartnerId = bill.PartnerId,
                PartnerName = bill.PartnerName,
                Description = "payment from Customer " + bill.PartnerName,
                FxAmount = ClientUsesFxCurrency(bill) ? fxTotal : 0,
                Debit = ClientUsesFxCurrency(bill) ? fxTotal * bill.Rate : total,
                Rate = bill.Rate,
            };

            return debitDetail;
        }
        /// <summary>
        /// Sets the render flag and asks for a render. When the flag is false, ShouldRender blocks
        /// that render.
        /// </summary>
        public void PartnerCurrencyUpdated(bool currencyupdated)
        {
            PartnerCurenncyUpdated = currencyupdated;
            StateHasChanged();
        }
        /// <summary>
        /// Blazor does not call this on the first render, so it only gates later renders.
        /// </summary>
        protected override bool ShouldRender()
        {
            return PartnerCurenncyUpdated;
        }
    }


}
