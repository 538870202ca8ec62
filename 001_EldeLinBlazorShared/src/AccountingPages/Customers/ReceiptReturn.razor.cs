/*
 * Shows one existing client receipt return at "/ClientReceiptReturns/{Id}" by passing PaymentComp
 * the Id and loaders from ReceiptReturnBase. GetReceipt fetches the PaymentHeader,
 * GetLinkedInvoices fetches the vouchers tied to it, and a count delegate supplies the list count.
 */
using EldeLin.Blazor.Shared.AccountingPages.Components;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.AccountingPages.Customers
{
    [Layout(typeof(AccountsLayout))]
    [Authorize]
    [Route("/ClientReceiptReturns/{Id:int}")]
    public class ReceiptReturn : ReceiptReturnBase
    {
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<PaymentComp>(0);
            __builder.AddAttribute(1, "Id", Id);
            __builder.AddAttribute(2, "GetLinkedVouchers", new System.Func<int, Task<IEnumerable<EldeLin.Blazor.Shared.ViewModels.Accounting.Voucher>>>(GetLinkedInvoices));
            // A GetListCount delegate already set on the page takes precedence. GetReceiptCount is
            // used only when that value is null.
            __builder.AddAttribute(3, "GetList", GetListCount ?? new System.Func<Task<EldeLin.Blazor.Shared.ViewModels.ResponseDtos.ListCount>>(GetReceiptCount));
            __builder.AddAttribute(4, "GetVoucher", new System.Func<int, Task<PaymentHeader>>(GetReceipt));
            __builder.AddAttribute(5, "VoucherName", Title);
            __builder.AddAttribute(6, "PartnerType", "Client");
            // The linked vouchers are labelled as invoice returns, the documents whose payment
            // link points to this route.
            __builder.AddAttribute(7, "LinkedVouchersName", "Invoice Returns");
            __builder.AddAttribute(8, "BaseRoute", BaseRoute);
            __builder.AddAttribute(9, "ScreenCode", ScreenCode);
            __builder.CloseComponent();
            __builder.AddMarkupContent(10, "\n");
            __builder.OpenComponent<EldeLin.Blazor.Shared.Components.ScreenExplantionComp>(11);
            __builder.AddAttribute(12, "Screenid", 160);
            __builder.AddAttribute(13, "Customid", 104);
            __builder.CloseComponent();
        }
    }
}
