/*
 * Routable Blazor page that renders the generic AdvancedVoucher editor for asset invoices and
 * passes it delegates that fetch, count, create, update, delete and pay bills through the injected
 * services. When the editor loads a bill it raises AfterFetching, and Initialize then stores the
 * company settings and the partner account. The editor later calls GetVoucherDetails to build the
 * journal lines, which reads both of those values. The lines are credits per account group, an
 * optional tax credit and a balancing debit on the partner's receivable account. Because
 * ClientUsesFxCurrency dereferences settings, GetVoucherDetails throws a NullReferenceException if
 * it runs before Initialize.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using EldeLin.Blazor.Shared.AccountingPages.Components;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Inventory_Pages;
using Microsoft.JSInterop;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Inputs;
using EldeLin.Blazor.Shared.Services.AccountingServices;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.ViewModels.ResponseDtos;


namespace EldeLin.Blazor.Shared.FixedAssets;

/// <summary>
/// The New route carries no Id, so Id stays 0 there and IsEditPage is false; the second route
/// accepts only integer ids.
/// </summary>
[Route("/AssetInvoices/New")]
[Route("/AssetInvoices/{Id:int}")]
[Layout(typeof(FixedAssetsLayout))]
[Authorize]
public class AssetInvoiceEntry:ComponentBase
{

    [Parameter]
    public int Id { get; set; }
    [Inject] public AssetInvoiceService InvoiceService { get; set; }
    [Inject] public NavigationManager NavigationManager { get; set; }
    [Inject] public PartnerAccountService PartnerAccountService { get; set; }
    [Inject] public ReceiptService ReceiptService { get; set; }
    /// <summary>
    /// Any positive Id counts as editing an existing invoice; 0 or a negative value is treated as a
    /// new one.
    /// </summary>
    public bool IsEditPage => Id > 0;
    /// <summary>
    /// Set by Initialize or ClientChosen; GetVoucherDetails adds the receivable debit line only
    /// while this is non-null.
    /// </summary>
    public PartnerAccount PartnerAccount { get; set; }
    public ComanySettings settings { get; set; }
    public async Task<BillHeader> GetInvoice(int Id)
    {
        return await InvoiceService.GetInvoice(Id);
    }

    public async Task<IEnumerable<VoucherCode>> GetReceipts(int Id)
    {
        return await ReceiptService.GetInvoiceReceipts(Id);
    }

    public async Task<ListCount> GetListCount()
    {
        return await InvoiceService.GetVoucherCount();
    }

    /// <summary>
    /// When the fetched bill has no partner, PartnerAccount is left as it was rather than cleared,
    /// while settings is always replaced.
    /// </summary>
    public async Task Initialize(BillHeader billHeader, ComanySettings comanySettings)
    {
        if (billHeader.PartnerId.HasValue)
        {
            PartnerAccount=await PartnerAccountService.GetPartnerAccount(billHeader.PartnerId.Value);
        }
        settings = comanySettings;
    }

    /// <summary>
    /// Copies display name and payment terms onto the bill; the bill's PartnerId itself is set
    /// separately by the CustomerIdValueChanged callback in the render tree.
    /// </summary>
    public async Task ClientChosen(SearchCustomers.CustomerDTO ClientDto,BillHeader bill)
    {
        bill.PartnerName = ClientDto.CustomerName;
        bill.PaymentTemplateName = ClientDto.PaymentTemplateName;
        bill.PaymentTerms = ClientDto.PaymentTerms.ToList();
        PartnerAccount = await PartnerAccountService.GetPartnerAccount(ClientDto.Id);
    }


    /// <summary>
    /// True whenever the bill's currency differs from the company's main currency; every amount
    /// below switches on this to fill FxAmount and convert Credit by bill.Rate.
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
    
    /// <summary>
    /// Items are grouped by AccountId, so each account produces one credit line whose description
    /// joins the product names and whose amount is the group's summed Amount.
    /// </summary>
    public List<VoucherDetail> GetVoucherDetails(BillHeader bill)
    {
        var InventoryDetails = bill.VoucherItems.GroupBy(x => x.AccountId);
        List<VoucherDetail> voucherDetails = new List<VoucherDetail>();
        // With cost centers by line, every account group is repeated once per cost center, scaled
        // by that center's percentage.
        if (bill.CostCenterByLine)
        {
            foreach (var voucherCostCenter in bill.VoucherCostCenters)
            {
                foreach (var detail in  InventoryDetails)
                {

                    VoucherDetail voucherDetail = new VoucherDetail()
                    {
                        Id = default,
                        AccountId = detail.Key,
                        CurrencyId = bill.CurrencyId,
                        AccountName = detail.First().AccountName,
                        FxAccountName = detail.First().AccountName,
                        AccountCode = detail.First().AccountCode,
                        PartnerId = bill.PartnerId,
                        Description = String.Join(",",detail.Select(v=>v.ProductName)),
                        FxAmount = voucherCostCenter.Percentage/100 * (ClientUsesFxCurrency(bill)?(decimal)detail.Sum(v=>v.Amount):0),
                        Credit = voucherCostCenter.Percentage/100 *(ClientUsesFxCurrency(bill)?(decimal)detail.Sum(v=>v.Amount) * bill.Rate: (decimal)detail.Sum(v=>v.Amount)),
                        CostCenterName = voucherCostCenter.CostCenterName,
                        CostCentreId = voucherCostCenter.CostCenterId,
                    };
                    
                    voucherDetails.Add(voucherDetail);
                    
                }
            }

            // Whatever share the cost centers leave unassigned gets one extra line per account
            // group with no cost center, e.g. centers of 60 and 30 leave diff 10, so a group
            // totalling 150 gets a remainder line with Credit 0.1 × 150 = 15. If the percentages
            // reach or pass 100, no remainder line is written.
            decimal diff =  100 - bill.VoucherCostCenters.Sum(VC => VC.Percentage);
            if (diff > 0)
            {
                diff /= 100;
                foreach (var detail in InventoryDetails)
                {
                    VoucherDetail voucherDetail = new VoucherDetail()
                    {
                        Id = default,
                        AccountId = detail.Key,
                        CurrencyId = bill.CurrencyId,
                        AccountName = detail.First().AccountName,
                        FxAccountName = detail.First().AccountName,
                        AccountCode = detail.First().AccountCode,
                        PartnerId = bill.PartnerId,
                        Description = String.Join(",", detail.Select(v => v.ProductName)),
                        FxAmount = diff * (ClientUsesFxCurrency(bill)?(decimal)detail.Sum(v => v.Amount):0),
                        Credit = diff * (ClientUsesFxCurrency(bill)?(decimal)detail.Sum(v => v.Amount) * 
                                 bill.Rate:(decimal)detail.Sum(v => v.Amount)),
                      
                         
                    };
                    voucherDetails.Add(voucherDetail);
                }
            }
        }
        else
        {
            // Without cost centers each account group becomes exactly one line carrying its full
            // amount.
            foreach (var detail in  InventoryDetails)
            {

                VoucherDetail voucherDetail = new VoucherDetail()
                {
                    Id = default,
                    AccountId = detail.Key,
                    CurrencyId = bill.CurrencyId,
                    AccountName = detail.First().AccountName,
                    FxAccountName = detail.First().AccountName,
                    AccountCode = detail.First().AccountCode,
                    PartnerId = bill.PartnerId,
                    Description = String.Join(",",detail.Select(v=>v.ProductName)),
                    FxAmount =ClientUsesFxCurrency(bill)?(decimal)detail.Sum(v=>v.Amount):0,
                    Credit = ClientUsesFxCurrency(bill)?(decimal)detail.Sum(v=>v.Amount) * bill.Rate:(decimal)detail.Sum(v=>v.Amount)


                };
                
                voucherDetails.Add(voucherDetail);
            }
        }

        // The tax line is added before the debit line so that GetDebitDetail includes it in the
        // total it balances against.
        if (bill.TaxApplicable)
        {
           voucherDetails.Add( GetTaxDetail(bill));
        }
        // The debit line must come last because it sums the Credit and FxAmount of every line
        // already in the list.
        if (bill.PartnerId.HasValue && PartnerAccount != null)
        {
            voucherDetails.Add(GetDebitDetail(bill, voucherDetails));
        }
        return voucherDetails;
    }

    

    public VoucherDetail GetTaxDetail(BillHeader bill)
    {
        // Total tax is summed across all items, regardless of account or cost center, into a
        // single line.
        var TotalTaxes = (decimal)bill.VoucherItems.Sum(I => I.TaxAmount);
        VoucherDetail Taxdetail = new VoucherDetail()
        {
            Id = default,
            CurrencyId = bill.CurrencyId,
            AccountId = settings.SalesAccountId,
            AccountCode = settings.salesAccountCode,
            AccountName = settings.SalesAccountName,
            FxAccountName = settings.SalesAccountName,
            PartnerId = bill.PartnerId,
            Description = "Tax paid for bill",
        };
        // In foreign currency the tax keeps its original amount in FxAmount and Credit is
        // converted at bill.Rate; otherwise FxAmount is 0 and Credit is the raw total.
        Taxdetail.FxAmount = ClientUsesFxCurrency(bill)?TotalTaxes:0;
        Taxdetail.Credit = ClientUsesFxCurrency(bill)?TotalTaxes * bill.Rate:TotalTaxes;
        Console.WriteLine(settings.SalesAccountName);
        return Taxdetail;
    }
    /// <summary>
    /// Builds the balancing debit on the partner's receivable account. In main currency, Debit
    /// equals the sum of all credits. In foreign currency it is the summed FxAmount times
    /// bill.Rate; for example, foreign credits of 90 and 10 at rate 2 give FxAmount 100 and Debit
    /// 200.
    /// </summary>
    public VoucherDetail GetDebitDetail(BillHeader bill, List<VoucherDetail> details)
    {
        var credit = details.Sum(V => V.Credit);
        var fxCredit = details.Sum(V => V.FxAmount);
        VoucherDetail BillDetail = new VoucherDetail()
        {
            Id = default,
            CurrencyId = bill.CurrencyId,
            AccountId = PartnerAccount.RecievableAccountId,
            AccountName = PartnerAccount.RecievableAccountName,
            FxAccountName = PartnerAccount.RecievableAccountName,
            AccountCode = PartnerAccount.RecievableAccountCode,
            PartnerId = bill.PartnerId,
            Description = $"bill payment for vendor {bill.PartnerName}",
            FxAmount =ClientUsesFxCurrency(bill)?fxCredit:0,
            Debit =ClientUsesFxCurrency(bill)? fxCredit * bill.Rate:credit,
        };
        return BillDetail;
    }

    /// <summary>
    /// The render tree is built by hand; sequence numbers are fixed literals, with nested fragments
    /// using 21–30 and the trailing component continuing from 31, so Blazor's diffing can match
    /// elements across renders.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<AdvancedVoucher>(0);
        builder.AddAttribute(1, "VoucherName", "Invoice Entry");
        builder.AddAttribute(2, "Id", Id);
        builder.AddAttribute(3, "GetListCount", new Func<Task<ListCount>>(GetListCount));
        builder.AddAttribute(4, "GetPayments", new Func<int, Task<IEnumerable<VoucherCode>>>(GetReceipts));
        builder.AddAttribute(5, "GetVoucher", new Func<int, Task<BillHeader>>(GetInvoice));
        // The editor reports the fetched bill and company settings as one tuple, which is unpacked
        // into Initialize.
        builder.AddAttribute(6, "AfterFetching",
            EventCallback.Factory.Create<(BillHeader, ComanySettings)>(this, data => Initialize(data.Item1, data.Item2)));
        builder.AddAttribute(7, "IsEditPage", IsEditPage);
        builder.AddAttribute(8, "PayHeader", new Func<PaymentRequestDto, Task<BillHeader>>(Pay));
        builder.AddAttribute(9, "CreateHeader", new Func<BillHeader, Task<BillHeader>>(Save));
        builder.AddAttribute(10, "UpdateHeader", new Func<BillHeader, Task<BillHeader>>(Update));
        // Delete is passed as an EventCallback, so the component re-renders after the deletion
        // completes.
        builder.AddAttribute(11, "DeleteHeader", EventCallback.Factory.Create<BillHeader>(this, Delete));
        builder.AddAttribute(12, "BackLink", "AssetInvoices");
        builder.AddAttribute(13, "PaymentLink", "ClientReceipts");
        // The editor calls this synchronously to get the journal lines for the current bill.
        builder.AddAttribute(14, "GetDetails", new Func<BillHeader, List<VoucherDetail>>(GetVoucherDetails));
        builder.AddAttribute(15, "IsPurchase", false);
        builder.AddAttribute(16, "DocumentTypeId", (byte)17);
        builder.AddAttribute(17, "DocumentBranchId", (byte?)5);
        builder.AddAttribute(18, "ScreenCode", "RQOQJ");
        builder.AddAttribute(19, "PrintUrl", "api/Invoice");
        // Supplies the partner cell: when the bill may be edited, the editor template shows a
        // customer search, and otherwise the display template shows only the stored partner name.
        builder.AddAttribute(20, "PartnerSelection", (RenderFragment<BillHeader>)(bill => partnerBuilder =>
        {
            partnerBuilder.OpenComponent<Cell>(21);
            partnerBuilder.AddAttribute(22, "EditOnlyDraft", true);
            partnerBuilder.AddAttribute(23, "Name", "Client");
            partnerBuilder.AddAttribute(24, "EditTemplate", (RenderFragment<BillHeader>)(context => editBuilder =>
            {
                editBuilder.OpenComponent<SearchCustomers>(25);
                // Choosing a customer fills name, terms and PartnerAccount on the bill passed into
                // the template.
                editBuilder.AddAttribute(26, "CustomerChosen",
                    EventCallback.Factory.Create<SearchCustomers.CustomerDTO>(this, customer => ClientChosen(customer, context)));
                editBuilder.AddAttribute(27, "CustomerIdValue", context.PartnerId);
                editBuilder.AddAttribute(28, "CustomerIdValueChanged",
                    EventCallback.Factory.Create<int?>(this, value => { context.PartnerId = value; }));
                editBuilder.CloseComponent();
            }));
            partnerBuilder.AddAttribute(29, "Template", (RenderFragment<BillHeader>)(context => templateBuilder =>
            {
                templateBuilder.AddContent(30, context.PartnerName);
            }));
            partnerBuilder.CloseComponent();
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(31, "\n");
        // Rendered after the voucher editor as a sibling component rather than inside it.
        builder.OpenComponent<ScreenExplantionComp>(32);
        builder.AddAttribute(33, "Screenid", 142);
        builder.AddAttribute(34, "Customid", (int?)279);
        builder.AddAttribute(35, "CallerId", 6);
        builder.CloseComponent();
    }
}
