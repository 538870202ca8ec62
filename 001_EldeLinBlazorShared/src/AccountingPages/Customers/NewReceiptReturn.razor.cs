/*
 * Builds the new client receipt-return page on the same PartnerPayment component as the new
 * receipt page. GetBills loads vouchers for a BatchPaymentRequestDto and a date, and HandlePay
 * turns the batch into a Payment. The client row is a template that reads langDictionary and batch
 * from the PartnerPayment it receives, and the rendered instance is kept in payComp.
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
    [Route("/ClientReceiptReturns/New")]
    public class NewReceiptReturn : NewReceiptReturnBase
    {
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<PartnerPayment>(0);
            // BYDEA is the same screen code that the receipt-return list page passes, so the list
            // and entry screens share it.
            __builder.AddAttribute(1, "ScreenCode", "BYDEA");
            // Unlike the new receipt page, this one asks PartnerPayment to show the amounts
            // already paid in linked bills.
            __builder.AddAttribute(2, "ShowAmountPaidInLinkedBills", true);
            __builder.AddAttribute(3, "Heading", "Client Receipt Returns");
            __builder.AddAttribute(4, "BaseRoute", "ClientReceiptReturns");
            // IsPurchase is true here, the opposite of the setting on the new client receipt page.
            __builder.AddAttribute(5, "IsPurchase", true);
            __builder.AddAttribute(6, "GetVouchers", new Func<BatchPaymentRequestDto, DateTime, Task<IEnumerable<CheckedVoucher>>>(GetBills));
            __builder.AddAttribute(7, "PayVouchers", new Func<BatchPaymentRequestDto, Task<Payment>>(HandlePay));
            __builder.AddAttribute(8, "PartnerSelection", (Microsoft.AspNetCore.Components.RenderFragment<PartnerPayment>)((PartnerPayment context) => (__builder2) =>
            {
                __builder2.OpenElement(9, "tr");
                __builder2.OpenElement(10, "td");
                __builder2.AddContent(11, context.langDictionary["Client"]);
                __builder2.CloseElement();
                __builder2.AddMarkupContent(12, "\n\t\t\t");
                __builder2.OpenElement(13, "td");
                __builder2.OpenComponent<EldeLin.Blazor.Shared.Inventory_Pages.SearchCustomers>(14);
                // Only the starting PartnerId is passed to the search. Changes reach the batch
                // through HandleClientSelected, which is given both the chosen customer and
                // context.batch.
                __builder2.AddAttribute(15, "CustomerIdValue", context.batch.PartnerId);
                __builder2.AddAttribute(16, "CustomerChosen", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<SearchCustomers.CustomerDTO>(this, e => HandleClientSelected(e, context.batch)));
                __builder2.CloseComponent();
                __builder2.CloseElement();
                __builder2.CloseElement();
            }
            ));
            // The reference is filled in once PartnerPayment renders, and code that reads payComp
            // earlier finds no instance.
            __builder.AddComponentReferenceCapture(17, __value => { payComp = (PartnerPayment)__value; });
            __builder.CloseComponent();
            __builder.AddMarkupContent(18, "\n");
            __builder.OpenComponent<EldeLin.Blazor.Shared.Components.ScreenExplantionComp>(19);
            __builder.AddAttribute(20, "Screenid", 160);
            __builder.AddAttribute(21, "Customid", 105);
            __builder.CloseComponent();
        }
    }
}
