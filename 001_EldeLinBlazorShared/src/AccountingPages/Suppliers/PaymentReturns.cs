/*
 * List page for supplier payment returns that renders PaymentsList titled "Supplier Payment
 * Returns", followed by a ScreenExplantionComp. It passes the route segment that matches the
 * /SupplierPaymentReturns/{Id} detail page.
 */
using System;
using System.Threading.Tasks;
using EldeLin.Blazor.Shared.AccountingPages.Components;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.AccountingPages.Suppliers
{
    [Authorize]
    [Layout(typeof(AccountsLayout))]
    [Route("/SupplierPaymentReturns")]
    public class PaymentReturns : PaymentReturnsBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<PaymentsList>(0);
            builder.AddAttribute(1, "Title", "Supplier Payment Returns");
            builder.AddAttribute(2, "Route", "SupplierPaymentReturns");
            // GetReceipts from PaymentReturnsBase is the only loader handed to the list. The
            // screen code "TGKGO" is a literal here rather than a value taken from the base class.
            builder.AddAttribute(3, "GetPayments", GetReceipts);
            builder.AddAttribute(4, "ScreenCode", "TGKGO");
            builder.CloseComponent();
            builder.OpenComponent<ScreenExplantionComp>(5);
            builder.AddAttribute(6, "Screenid", 161);
            builder.AddAttribute(7, "Customid", (int?)93);
            builder.CloseComponent();
        }
    }
}
