/*
 * Builds the new client receipt page by configuring a PartnerPayment component. GetBills supplies
 * the vouchers for a BatchPaymentRequestDto and a date, and HandlePay turns that batch into a
 * Payment. The partner row is passed as a template that reads langDictionary and batch from the
 * PartnerPayment instance it receives, so the customer search works on the batch that component
 * holds. The rendered PartnerPayment instance is captured into payComp.
 */
using EldeLin.Blazor.Shared.AccountingPages.Components;
using EldeLin.Blazor.Shared.Inventory_Pages;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.AccountingPages.Customers
{
    [Layout(typeof(AccountsLayout))]
    [Authorize]
    [Route("/ClientReceipts/New")]
    public class NewReceipt : NewReceiptBase
    {
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<PartnerPayment>(0);
            __builder.AddAttribute(1, "ScreenCode", "CRTE");
            __builder.AddAttribute(2, "Heading", "Client Receipts");
            __builder.AddAttribute(3, "BaseRoute", "ClientReceipts");
            __builder.AddAttribute(4, "IsPurchase", false);
            __builder.AddAttribute(5, "GetVouchers", new Func<BatchPaymentRequestDto, DateTime, Task<IEnumerable<CheckedVoucher>>>(GetBills));
            __builder.AddAttribute(6, "PayVouchers", new Func<BatchPaymentRequestDto, Task<Payment>>(HandlePay));
            __builder.AddAttribute(7, "PartnerSelection", (Microsoft.AspNetCore.Components.RenderFragment<PartnerPayment>)((PartnerPayment context) => (__builder2) =>
            {
                __builder2.OpenElement(8, "tr");
                __builder2.OpenElement(9, "td");
                // The label text is looked up in the component's langDictionary under "Client"
                // rather than being written here.
                __builder2.AddContent(10, context.langDictionary["Client"]);
                __builder2.CloseElement();
                __builder2.AddMarkupContent(11, "\n\t\t\t");
                __builder2.OpenElement(12, "td");
                __builder2.OpenComponent<EldeLin.Blazor.Shared.Inventory_Pages.SearchCustomers>(13);
                // Only the starting id is passed in, with no CustomerIdValueChanged binding, so
                // any change to PartnerId has to come from HandleClientSelected, which receives
                // the chosen customer and the batch.
                __builder2.AddAttribute(14, "CustomerIdValue", context.batch.PartnerId);
                __builder2.AddAttribute(15, "CustomerChosen", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<SearchCustomers.CustomerDTO>(this, e => HandleClientSelected(e, context.batch)));
                __builder2.CloseComponent();
                __builder2.CloseElement();
                __builder2.CloseElement();
            }
            ));
            // Blazor sets component references during rendering, so payComp stays unset until
            // PartnerPayment has rendered at least once.
            __builder.AddComponentReferenceCapture(16, __value => { payComp = (PartnerPayment)__value; });
            __builder.CloseComponent();
            __builder.AddMarkupContent(17, "\n");
            __builder.OpenComponent<EldeLin.Blazor.Shared.Components.ScreenExplantionComp>(18);
            __builder.AddAttribute(19, "Screenid", 158);
            __builder.AddAttribute(20, "Customid", 102);
            __builder.CloseComponent();
        }
    }
}
