/*
 * Lists invoice returns at "/InvoiceReturns" through AdvancedVoucherList. For each page it
 * requests, AdvancedVoucherList calls the inherited GetInvoiceReturns with PaginationParams and
 * gets back a PagedList of Voucher.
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
    [Layout(typeof(AccountsLayout))]
    [Authorize]
    [Route("/InvoiceReturns")]
    public class InvoiceReturns : InvoiceReturnsBase
    {
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<EldeLin.Blazor.Shared.AccountingPages.Components.AdvancedVoucherList>(0);
            __builder.AddAttribute(1, "Title", "Invoice Returns");
            // Route matches this page's own path. DataRoute points at the same api/InvoiceReturn
            // prefix that the detail page uses for printing.
            __builder.AddAttribute(2, "Route", "InvoiceReturns");
            __builder.AddAttribute(3, "GetVouchers", new System.Func<PaginationParams, Task<PagedList<Voucher>>>(GetInvoiceReturns));
            // The screen code here is the literal "SIR", while the detail page takes ScreenCode
            // from its base class.
            __builder.AddAttribute(4, "ScreenCode", "SIR");
            __builder.AddAttribute(5, "DataRoute", "api/InvoiceReturn");
            __builder.CloseComponent();
            __builder.AddMarkupContent(6, "\n");
            __builder.OpenComponent<EldeLin.Blazor.Shared.Components.ScreenExplantionComp>(7);
            __builder.AddAttribute(8, "Screenid", 42);
            __builder.AddAttribute(9, "Customid", 80);
            __builder.AddAttribute(10, "CallerId", 1);
            __builder.CloseComponent();
        }
    }
}
