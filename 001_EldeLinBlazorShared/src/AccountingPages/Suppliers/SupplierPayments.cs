/*
 * List page at /SupplierPayments that renders PaymentsList with the title "Supplier Payments",
 * followed by a ScreenExplantionComp. It passes the route segment that matches the
 * /SupplierPayments/{Id} detail page, the GetReceipts loader from SupplierPaymentsBase and the
 * screen code "PSPE".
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
    [Route("/SupplierPayments")]
    public class SupplierPayments : SupplierPaymentsBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<PaymentsList>(0);
            builder.AddAttribute(1, "Title", "Supplier Payments");
            builder.AddAttribute(2, "Route", "SupplierPayments");
            builder.AddAttribute(3, "GetPayments", GetReceipts);
            builder.AddAttribute(4, "ScreenCode", "PSPE");
            builder.CloseComponent();
            // Uses Screenid 47, the same as the single-payment page, but with its own Customid.
            builder.OpenComponent<ScreenExplantionComp>(5);
            builder.AddAttribute(6, "Screenid", 47);
            builder.AddAttribute(7, "Customid", (int?)91);
            builder.AddAttribute(8, "CallerId", 1);
            builder.CloseComponent();
        }
    }
}
