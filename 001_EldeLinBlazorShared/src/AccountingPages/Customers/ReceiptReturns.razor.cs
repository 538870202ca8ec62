/*
 * Lists client receipt returns at "/ClientReceiptReturns" through PaymentsList. For each page it
 * shows, PaymentsList calls the inherited GetReceipts with PaginationParams and gets back a
 * PagedList of Payment.
 */
using EldeLin.Blazor.Shared.AccountingPages.Components;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.AccountingPages.Customers
{
    [Layout(typeof(AccountsLayout))] [Authorize][Route("/ClientReceiptReturns")]
    public class ReceiptReturns : ReceiptReturnsBase
    {
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<EldeLin.Blazor.Shared.AccountingPages.Components.PaymentsList>(0);
            __builder.AddAttribute(1, "Title", "Client Receipt Returns");
            __builder.AddAttribute(2, "Route", "ClientReceiptReturns");
            __builder.AddAttribute(3, "GetPayments", new System.Func<PaginationParams, Task<PagedList<Payment>>>(GetReceipts));
            // This list page and the new receipt-return page pass the same BYDEA code, while the
            // detail page takes ScreenCode from its base class.
            __builder.AddAttribute(4, "ScreenCode", "BYDEA");
            __builder.CloseComponent();
            __builder.AddMarkupContent(5, "\n");
            // The Screenid matches the one used on the other receipt-return pages, and only the
            // Customid differs.
            __builder.OpenComponent<EldeLin.Blazor.Shared.Components.ScreenExplantionComp>(6);
            __builder.AddAttribute(7, "Screenid", 160);
            __builder.AddAttribute(8, "Customid", 103);
            __builder.CloseComponent();
        }
    }
}
