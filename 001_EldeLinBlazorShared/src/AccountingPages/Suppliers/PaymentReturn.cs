/*
 * Detail page for one supplier payment return, routed by integer Id. It hands the delegates and
 * labels from PaymentReturnBase to the shared PaymentComp, which shows linked vouchers under the
 * name "Bill Returns", and then shows a ScreenExplantionComp.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.ViewModels.ResponseDtos;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.AccountingPages.Suppliers
{
    [Authorize]
    [Layout(typeof(AccountsLayout))]
    [Route("/SupplierPaymentReturns/{Id:int}")]
    public class PaymentReturn : PaymentReturnBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<PaymentComp>(0);
            builder.AddAttribute(1, "Id", Id);
            // AddAttribute takes the value as object, and a bare method group has no type to
            // convert from. The explicit delegate casts give each method a concrete delegate type.
            builder.AddAttribute(2, "GetLinkedVouchers", (Func<int, Task<IEnumerable<Voucher>>>)GetLinkedBills);
            // A non-null GetListCount from the base class takes precedence; GetPaymentCount is
            // used only when it is null.
            builder.AddAttribute(3, "GetList", GetListCount ?? (Func<Task<ListCount>>)GetPaymentCount);
            builder.AddAttribute(4, "GetVoucher", (Func<int, Task<PaymentHeader>>)GetPayment);
            builder.AddAttribute(5, "VoucherName", Title);
            builder.AddAttribute(6, "PartnerType", "Supplier");
            builder.AddAttribute(7, "LinkedVouchersName", "Bill Returns");
            builder.AddAttribute(8, "BaseRoute", BaseRoute);
            builder.AddAttribute(9, "ScreenCode", ScreenCode);
            builder.CloseComponent();
            builder.OpenComponent<ScreenExplantionComp>(10);
            builder.AddAttribute(11, "Screenid", 161);
            builder.AddAttribute(12, "Customid", (int?)94);
            builder.CloseComponent();
        }
    }
}
