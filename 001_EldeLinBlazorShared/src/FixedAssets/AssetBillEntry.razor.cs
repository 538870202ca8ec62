/*
 * Routable page for entering fixed-asset bills. It renders an AdvancedVoucher and passes it
 * delegates for loading, counting, creating, updating, deleting and paying bills, each of which
 * forwards to an injected service. The AfterFetching callback runs Initialize, which stores the
 * company settings and loads the supplier's partner account. SupplierChosen reloads that account
 * when a different supplier is picked. GetVoucherDetails, also handed to the voucher, builds the
 * journal lines from the bill and relies on both pieces of that state: company for the currency
 * test and tax account, and PartnerAccount for the payable credit line.
 */
using EldeLin.Blazor.Shared.AccountingPages.Components;
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Services.AccountingServices;
using EldeLin.Blazor.Shared.Services.AccountingServices.Contracts;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.ViewModels.ResponseDtos;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.FixedAssets
{
    /// <summary>
    /// The two routes share this component; on the New route Id is left at its default of 0.
    /// </summary>
    [Microsoft.AspNetCore.Components.Route("/AssetsBills/{Id:int}")]
    [Microsoft.AspNetCore.Components.Route("/AssetsBills/New")]
    [Authorize]
    [Layout(typeof(FixedAssetsLayout))]

    public class AssetBillEntry : ComponentBase
    {
        [Parameter]
        public int Id { get; set; }
        [Inject]
        public AssetBillService AssetbillService { get; set; }
        [Inject]
        public SharedAuthService sharedAuthService { get; set; }
        [Inject]
        public ICurrencyService CurrencyService { get; set; }
        [Inject]
        public NavigationManager NavigationManager { get; set; }
        [Inject]
        public PartnerAccountService PartnerAccountService { get; set; }
        [Inject]
        public PaymentService PaymentService { get; set; }
        /// <summary>
        /// True only for a positive Id, so the New route, where Id stays 0, counts as a new bill.
        /// </summary>
        public bool IsEditPage
        {
            get =>Id > 0;
        }
        /// <summary>
        /// Set only by Initialize and null until then, so SupplierUsesFxCurrency and GetTaxDetail
        /// need Initialize to have run first.
        /// </summary>
        public ComanySettings company { get; set; }

        /// <summary>
        /// Source of the payable account used by GetCreditDetail; if it stays null, no credit line
        /// is built.
        /// </summary>
        public PartnerAccount PartnerAccount { get; set; }
        public async Task<BillHeader> GetBill(int Id)
        {
            return await AssetbillService.GetBill(Id);
        }
        public async Task<IEnumerable<VoucherCode>> GetPayments(int Id)
        {
            return await PaymentService.GetBillPayments(Id);
        }

        public async Task<ListCount> GetListCount()
        {

            return await AssetbillService.GetVoucherCount();
        }
        /// <summary>
        /// When the bill has no PartnerId, PartnerAccount is not touched and keeps whatever an
        /// earlier call or supplier pick left there; company is replaced on every call.
        /// </summary>
        public async Task Initialize(BillHeader billHeader, ComanySettings comanySettings)
        {

            if (billHeader.PartnerId.HasValue)
            {
                PartnerAccount=await PartnerAccountService.GetPartnerAccount(billHeader.PartnerId.Value);

            }
            company = comanySettings;
       
        }

        /// <summary>
        /// Copies the supplier's name, payment template and terms onto the bill the edit template
        /// is bound to. PartnerId itself is written separately by the SupplierIdValueChanged
        /// callback.
        /// </summary>
        public async Task SupplierChosen(SearchSuppliers.SupplierDTO supplierDto, BillHeader bill)
        {
            bill.PartnerName = supplierDto.SupplierName;
            bill.PaymentTemplateName = supplierDto.PaymentTemplateName;
            bill.PaymentTerms = supplierDto.PaymentTerms.ToList();
            PartnerAccount = await PartnerAccountService.GetPartnerAccount(supplierDto.Id);

        }
        /// <summary>
        /// Compares currency ids only: any bill whose CurrencyId differs from the company's main
        /// currency is treated as foreign-currency.
        /// </summary>
        public bool SupplierUsesFxCurrency(BillHeader bill)
                => !(this.company.MainCurrencyId == bill.CurrencyId);
        public async Task<BillHeader> Save(BillHeader bill)
        {
            return await AssetbillService.CreateBill(bill);
        }
        public async Task<BillHeader> Update(BillHeader bill)
        {
            return await AssetbillService.UpdateBill(bill);
        }
        public async Task Delete(BillHeader bill)
        {
            await AssetbillService.DeleteVoucher(bill.Id);

        }
        public async Task<BillHeader> Pay(PaymentRequestDto paymentRequestDto)
        {
            return await PaymentService.PayBill(paymentRequestDto);
        }
        /// <summary>
        /// Builds the debit lines by grouping bill items per AccountId, then optionally adds a tax
        /// debit and a payable credit. For a foreign-currency bill, FxAmount holds the group total
        /// in bill currency and Debit holds that total times Rate. Otherwise FxAmount is 0 and
        /// Debit is the plain total. Example: items of 400 and 600 on one account at Rate 1.2 give
        /// FxAmount 1000 and Debit 1200.
        /// </summary>
        public List<VoucherDetail> GetVoucherDetails(BillHeader bill)
        {
            // Each group takes its account name and code from its first item, and its description
            // joins all the group's product names with commas.
            var groupedAccounts = bill.VoucherItems.GroupBy(x => x.AccountId);
            var Details = new List<VoucherDetail>();
            // With cost centers by line, every account group is split into one line per cost
            // center, scaled by that center's Percentage over 100.
            if (bill.CostCenterByLine)
            {
                foreach (var costcenter in bill.VoucherCostCenters)
                {
                    foreach (var accountGroup in groupedAccounts)
                    {
                        var detail = new VoucherDetail
                            {
                                Id = 0,
                                AccountId = accountGroup.Key,
                                CurrencyId = bill.CurrencyId,
                                AccountName = accountGroup.First().AccountName,
                                FxAccountName = accountGroup.First().AccountName,
                                AccountCode = accountGroup.First().AccountCode,
                                PartnerId = bill.PartnerId,
                                Description = string.Join(",",accountGroup.Select(v=>v.ProductName)),
                                FxAmount = (costcenter.Percentage / 100) * ( this.SupplierUsesFxCurrency(bill) ? (decimal)accountGroup.Sum(v => v.Amount) : 0),

                          

                                Debit = (costcenter.Percentage / 100) * (this.SupplierUsesFxCurrency(bill) ? (decimal)accountGroup.Sum(v => v.Amount) * bill.Rate : (decimal)accountGroup.Sum(v => v.Amount)),
                                CostCenterName=costcenter.CostCenterName,
                                CostCentreId=costcenter.CostCenterId

                            };
                        Details.Add(detail);
                    }
                }
                // The share not assigned to any cost center gets its own lines without a cost
                // center. It is skipped when the percentages add up to 100 or more.
                var summary = 100 - bill.VoucherCostCenters.Sum(VC => VC.Percentage);
                if(summary>0)
                {
                    summary=summary/100;

                    foreach (var accountGroup in groupedAccounts)
                    {
                        var detail = new VoucherDetail
                        {
                            Id = 0,
                            AccountId = accountGroup.Key,
                            CurrencyId = bill.CurrencyId,
                            AccountName = accountGroup.First().AccountName,
                            FxAccountName = accountGroup.First().AccountName,
                            AccountCode = accountGroup.First().AccountCode,
                            PartnerId = bill.PartnerId,
                            Description = string.Join(",", accountGroup.Select(v => v.ProductName)),
                            FxAmount = summary * (this.SupplierUsesFxCurrency(bill) ? (decimal)accountGroup.Sum(v => v.Amount) : 0),



                            Debit = summary * (this.SupplierUsesFxCurrency(bill) ? (decimal)accountGroup.Sum(v => v.Amount) * bill.Rate : (decimal)accountGroup.Sum(v => v.Amount)),
                         };
                        Details.Add(detail);
                    }

                }

            }
            else
            {


                // Without cost centers by line, each account group becomes exactly one line.
                foreach (var accountGroup in groupedAccounts)
                {
                    var detail = new VoucherDetail
                        {
                            Id = 0,
                            AccountId = accountGroup.Key,
                            CurrencyId = bill.CurrencyId,
                            AccountName = accountGroup.First().AccountName,
                            FxAccountName = accountGroup.First().AccountName,
                            AccountCode = accountGroup.First().AccountCode,
                            PartnerId = bill.PartnerId,
                            Description = string.Join(",", accountGroup.Select(v => v.ProductName)),
                            FxAmount = (this.SupplierUsesFxCurrency(bill) ? (decimal)accountGroup.Sum(v => v.Amount) : 0),



                            Debit = (this.SupplierUsesFxCurrency(bill) ? (decimal)accountGroup.Sum(v => v.Amount) * bill.Rate : (decimal)accountGroup.Sum(v => v.Amount)),
                        };
                    Details.Add(detail);
                }

            }



            // The tax line is added before the credit line so that the credit total includes tax.
            if (bill.TaxApplicable)
            {
                Details.Add(this.GetTaxDetail(bill, Details));
            }
            // Both the partner id and a loaded PartnerAccount are needed, because the credit
            // line's account comes from PartnerAccount.
            if (bill.PartnerId.HasValue&&PartnerAccount!=null)
            {
                Details.Add(this.GetCreditDetail(bill, Details));
            }


            return Details;
        }

        /// <summary>
        /// Sums TaxAmount over all items and debits it to the company's purchase account, using the
        /// same currency rule as the item lines. Example: tax of 50 at Rate 1.2 on a
        /// foreign-currency bill gives FxAmount 50 and Debit 60.
        /// </summary>
        public VoucherDetail GetTaxDetail(BillHeader bill, List<VoucherDetail> details)
        {
            var TaxAmount = (decimal)bill.VoucherItems.Sum(vi => vi.TaxAmount);
            return new VoucherDetail
                {
                    Id = 0,
                    CurrencyId = bill.CurrencyId,
                    AccountId = company.PurchaseAccountId,
                    AccountCode=company.PurchaseAccountCode,
                    AccountName=company.PurchaseAccountName,
                    FxAccountName=company.PurchaseAccountName,
                    PartnerId = bill.PartnerId,
                    Description = $"Tax paid for bill",
                    FxAmount = this.SupplierUsesFxCurrency(bill) ? TaxAmount : 0,
                    Debit = this.SupplierUsesFxCurrency(bill) ? TaxAmount * bill.Rate : TaxAmount,
                };




        }

        /// <summary>
        /// Must be called after all debit lines are in details, since it credits their total.
        /// FxAmount is the negated sum of their absolute FxAmounts. Example: debits of 1200 and 60
        /// with FxAmounts 1000 and 50 give Credit 1260 and FxAmount -1050.
        /// </summary>
        public VoucherDetail GetCreditDetail(BillHeader bill, List<VoucherDetail> details)
        {

            var BillAmount = details.Sum(V => V.Debit);
            var BillAmountFx = details.Sum(V => Math.Abs(V.FxAmount));


            return new VoucherDetail
                {
                    Id = 0,

                    CurrencyId = bill.CurrencyId,
                    AccountId = this.PartnerAccount.PayableAccountId,
                    AccountName = this.PartnerAccount.PayableAccountName,
                    FxAccountName = this.PartnerAccount.PayableAccountName,
                    AccountCode = this.PartnerAccount.PayableAccountCode,

                    PartnerId = bill.PartnerId,
                    Description = $"bill payment for vendor {bill.PartnerName}",
                    FxAmount = this.SupplierUsesFxCurrency(bill) ? BillAmountFx * decimal.MinusOne : 0,

                    Credit = BillAmount,


                };




        }

        /// <summary>
        /// Hand-built render tree; the sequence numbers are fixed literals that Blazor uses to diff
        /// renders, so each must stay unique and unchanged across renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<AdvancedVoucher>(0);
            builder.AddAttribute(1, "VoucherName", "Bill Entry");
            builder.AddAttribute(2, "Id", Id);
            builder.AddAttribute(3, "ScreenCode", "SCCAZ");
            // The delegates below bind this page's methods to the voucher's parameters, so data
            // loading and saving are done by AdvancedVoucher through these calls.
            builder.AddAttribute(4, "GetListCount", new Func<Task<ListCount>>(GetListCount));
            builder.AddAttribute(5, "GetPayments", new Func<int, Task<IEnumerable<VoucherCode>>>(GetPayments));
            builder.AddAttribute(6, "GetVoucher", new Func<int, Task<BillHeader>>(GetBill));
            // Unpacks the (bill, settings) tuple and runs Initialize, which sets up the state
            // GetVoucherDetails and the currency test depend on.
            builder.AddAttribute(7, "AfterFetching",
                EventCallback.Factory.Create<(BillHeader, ComanySettings)>(this, args => Initialize(args.Item1, args.Item2)));
            builder.AddAttribute(8, "IsEditPage", IsEditPage);
            builder.AddAttribute(9, "CreateHeader", new Func<BillHeader, Task<BillHeader>>(Save));
            builder.AddAttribute(10, "PayHeader", new Func<PaymentRequestDto, Task<BillHeader>>(Pay));
            builder.AddAttribute(11, "UpdateHeader", new Func<BillHeader, Task<BillHeader>>(Update));
            builder.AddAttribute(12, "DeleteHeader", EventCallback.Factory.Create<BillHeader>(this, Delete));
            builder.AddAttribute(13, "PaymentLink", "SupplierPayments");
            builder.AddAttribute(14, "BackLink", "AssetsBills");
            // The voucher gets the line builder as a plain synchronous function, so
            // GetVoucherDetails must not await anything.
            builder.AddAttribute(15, "GetDetails", new Func<BillHeader, List<VoucherDetail>>(GetVoucherDetails));
            builder.AddAttribute(16, "DocumentTypeId", (byte)8);
            builder.AddAttribute(17, "DocumentBranchId", (byte?)5);
            builder.AddAttribute(18, "AllowImporting", false);
            builder.AddAttribute(19, "PrintUrl", "api/AssetBills");
            // Supplies the supplier column as a Cell rendered for the current bill, with a search
            // box in edit mode and the partner name in display mode.
            builder.AddAttribute(20, "PartnerSelection", (RenderFragment<BillHeader>)(bill => partnerBuilder =>
            {
                partnerBuilder.OpenComponent<Cell>(21);
                partnerBuilder.AddAttribute(22, "EditOnlyDraft", true);
                partnerBuilder.AddAttribute(23, "Name", "Supplier");
                partnerBuilder.AddAttribute(24, "EditTemplate", (RenderFragment<BillHeader>)(context => editBuilder =>
                {
                    editBuilder.OpenComponent<SearchSuppliers>(25);
                    // The lambda captures the fragment's bill, so the chosen supplier's details
                    // are written straight onto that bill instance.
                    editBuilder.AddAttribute(26, "SupplierChosen",
                        EventCallback.Factory.Create<SearchSuppliers.SupplierDTO>(this, e => SupplierChosen(e, context)));
                    editBuilder.AddAttribute(27, "SupplierIdValue", context.PartnerId);
                    // Together with SupplierIdValue, this gives two-way binding of the bill's
                    // PartnerId to the search component.
                    editBuilder.AddAttribute(28, "SupplierIdValueChanged",
                        EventCallback.Factory.Create<int?>(this, value => context.PartnerId = value));
                    editBuilder.CloseComponent();
                }));
                partnerBuilder.AddAttribute(29, "Template", (RenderFragment<BillHeader>)(context => templateBuilder =>
                {
                    // Display mode shows only the stored PartnerName, which SupplierChosen fills
                    // in.
                    templateBuilder.AddContent(30, context.PartnerName);
                }));
                partnerBuilder.CloseComponent();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(31, "\n");
            // Rendered as a sibling after the voucher, not inside it, with fixed id arguments.
            builder.OpenComponent<ScreenExplantionComp>(32);
            builder.AddAttribute(33, "Screenid", 162);
            builder.AddAttribute(34, "Customid", (int?)128);
            builder.AddAttribute(35, "CallerId", 6);
            builder.CloseComponent();
        }
    }
}
