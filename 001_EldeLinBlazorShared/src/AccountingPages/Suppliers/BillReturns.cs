/*
 * Builds the same page shape as the bill-entries page, but for bill returns. It is an authorized
 * page in AccountsLayout that renders an AdvancedVoucherList titled Bill Returns, with its own
 * screen code and the api/BillReturns data route, followed by a ScreenExplantionComp.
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

    [Route("/BillReturns")]
    public class BillReturns : BillReturnsBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<AdvancedVoucherList>(0);
            builder.AddAttribute(1, "Title", "Bill Returns");
            builder.AddAttribute(2, "Route", "BillReturns");
            // The delegate passed here is the GetBills inherited from BillReturnsBase, which the
            // list calls with each PaginationParams it needs.
            builder.AddAttribute(3, "GetVouchers", new Func<PaginationParams, Task<PagedList<Voucher>>>(GetBills));
            builder.AddAttribute(4, "ScreenCode", "PBR");
            builder.AddAttribute(5, "DataRoute", "api/BillReturns");
            builder.CloseComponent();
            // Two newlines of static markup separate the list from the explanation component. They
            // only change the rendered whitespace.
            builder.AddMarkupContent(6, "\n\n");
            builder.OpenComponent<ScreenExplantionComp>(7);
            builder.AddAttribute(8, "Screenid", 46);
            builder.AddAttribute(9, "Customid", (int?)78);
            builder.AddAttribute(10, "CallerId", 1);
            builder.CloseComponent();
        }
    }
}
