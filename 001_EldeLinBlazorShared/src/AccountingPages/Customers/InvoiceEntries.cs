/*
 * Lists invoice entries at /InvoiceEntries for signed-in users inside AccountsLayout. It
 * configures AdvancedVoucherList with a title, the route segment, the "SIE" screen code and a data
 * route. It supplies GetBills from InvoiceEntriesBase, which fetches each page of vouchers for the
 * PaginationParams the list passes in. A ScreenExplantionComp with fixed ids follows the list.
 */
using EldeLin.Blazor.Shared.AccountingPages.Suppliers;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.ViewModels.ResponseDtos;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Logging;
using System;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.AccountingPages.Customers;

[Authorize]
[Route("/InvoiceEntries")]
[Layout(typeof(AccountsLayout))]
public class InvoiceEntries : InvoiceEntriesBase
{
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<EldeLin.Blazor.Shared.AccountingPages.Components.AdvancedVoucherList>(0);
        __builder.AddAttribute(1, "Title", "Invoice Entries");
        // "InvoiceEntries" equals the prefix of the invoice entry routes /InvoiceEntries/New and
        // /InvoiceEntries/{Id}.
        __builder.AddAttribute(2, "Route", "InvoiceEntries");
        // GetBills receives the list's paging parameters unchanged and returns a PagedList of
        // Voucher.
        __builder.AddAttribute(3, "GetVouchers", (Func<EldeLin.Blazor.Shared.RequestDto.PaginationParams, System.Threading.Tasks.Task<EldeLin.Blazor.Shared.ResponseDto.PagedList<EldeLin.Blazor.Shared.ViewModels.Accounting.Voucher>>>)((@params) => GetBills(
#nullable restore
#line 20 "E:\XML\EldeLin.Blazor.Shared\Components\AccountingPages\Customers\InvoiceEntries.razor"
                                                           @params

#line default
#line hidden
#nullable disable
        )));
        __builder.AddAttribute(4, "ScreenCode", "SIE");
        // "api/invoice" is a relative path. The invoice entry page uses "api/Invoice" as its
        // PrintUrl, which differs only in letter case.
        __builder.AddAttribute(5, "DataRoute", "api/invoice");
        __builder.CloseComponent();
        __builder.AddMarkupContent(6, "\n");
        __builder.OpenComponent<EldeLin.Blazor.Shared.Components.ScreenExplantionComp>(7);
        // Screenid 41 is also used by both explanation panels on the invoice entry page.
        __builder.AddAttribute(8, "Screenid", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(
#nullable restore
#line 23 "E:\XML\EldeLin.Blazor.Shared\Components\AccountingPages\Customers\InvoiceEntries.razor"
 41

#line default
#line hidden
#nullable disable
        ));
        __builder.AddAttribute(9, "Customid", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Int32>>(
#nullable restore
#line 22 "E:\XML\EldeLin.Blazor.Shared\Components\AccountingPages\Customers\InvoiceEntries.razor"
                      79

#line default
#line hidden
#nullable disable
        ));
        __builder.AddAttribute(10, "CallerId", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(
#nullable restore
#line 21 "E:\XML\EldeLin.Blazor.Shared\Components\AccountingPages\Customers\InvoiceEntries.razor"
          1

#line default
#line hidden
#nullable disable
        ));
        __builder.CloseComponent();
    }
}
