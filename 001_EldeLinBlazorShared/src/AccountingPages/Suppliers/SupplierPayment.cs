/*
 * Detail page for one supplier payment, routed by integer Id. It passes the delegates and labels
 * from SupplierPaymentBase to PaymentComp, which names linked vouchers "Bills", and then shows a
 * ScreenExplantionComp with CallerId 1.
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
    [Route("/SupplierPayments/{Id:int}")]
    public class SupplierPayment : SupplierPaymentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<PaymentComp>(0);
            builder.AddAttribute(1, "Id", Id);
            builder.AddAttribute(2, "GetLinkedVouchers", GetLinkedBills);
            // GetListCount from the base class wins when it is set; GetPaymentCount is used only
            // when it is null.
            builder.AddAttribute(3, "GetList", GetListCount ?? GetPaymentCount);
            builder.AddAttribute(4, "GetVoucher", GetPayment);
            builder.AddAttribute(5, "VoucherName", Title);
            builder.AddAttribute(6, "PartnerType", "Supplier");
            builder.AddAttribute(7, "LinkedVouchersName", "Bills");
            builder.AddAttribute(8, "BaseRoute", BaseRoute);
            // BaseRoute, ScreenCode and Title come from SupplierPaymentBase, so this page fixes
            // only the partner type and the linked-voucher label.
            builder.AddAttribute(9, "ScreenCode", ScreenCode);
            builder.CloseComponent();
            builder.OpenComponent<ScreenExplantionComp>(10);
            builder.AddAttribute(11, "Screenid", 47);
            builder.AddAttribute(12, "Customid", (int?)92);
            builder.AddAttribute(13, "CallerId", 1);
            builder.CloseComponent();
        }
    }
}
