/*
 * Lists client receipts at /ClientReceipts for signed-in users inside AccountsLayout. It
 * configures the shared PaymentsList with a title, a route segment and the screen code, and hands
 * it GetReceipts from ClientReceiptsBase to fetch one page of payments for a given
 * PaginationParams. Paging and display are left to PaymentsList; this page only wires the fetch
 * delegate. A ScreenExplantionComp with fixed ids is rendered below the list.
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
[Route("/ClientReceipts")]
[Layout(typeof(AccountsLayout))]
public class ClientReceipts : ClientReceiptsBase
{
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<EldeLin.Blazor.Shared.AccountingPages.Components.PaymentsList>(0);
        __builder.AddAttribute(1, "ScreenCode", "CRTE");
        __builder.AddAttribute(2, "Title", "Client Receipts");
        // "ClientReceipts" is the same segment that prefixes the single-receipt route
        // /ClientReceipts/{Id}. Keep the two in step if either changes.
        __builder.AddAttribute(3, "Route", "ClientReceipts");
        // The PaginationParams passed in by PaymentsList go to GetReceipts untouched, and the
        // resulting PagedList of Payment is returned as is.
        __builder.AddAttribute(4, "GetPayments", (Func<EldeLin.Blazor.Shared.RequestDto.PaginationParams, System.Threading.Tasks.Task<EldeLin.Blazor.Shared.ResponseDto.PagedList<EldeLin.Blazor.Shared.ViewModels.Accounting.Payment>>>)((@params) => GetReceipts(
#nullable restore
#line 17 "E:\XML\EldeLin.Blazor.Shared\Pages\Components\AccountingPages\Customers\ClientReceipts.razor"
                                                             @params

#line default
#line hidden
#nullable disable
        )));
        __builder.CloseComponent();
        __builder.AddMarkupContent(5, "\n");
        __builder.OpenComponent<EldeLin.Blazor.Shared.Components.ScreenExplantionComp>(6);
        __builder.AddAttribute(7, "Screenid", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(
#nullable restore
#line 19 "E:\XML\EldeLin.Blazor.Shared\Pages\Components\AccountingPages\Customers\ClientReceipts.razor"
 158

#line default
#line hidden
#nullable disable
        ));
        // Customid 100 differs from the 101 used on the single-receipt page, while both pages
        // share Screenid 158.
        __builder.AddAttribute(8, "Customid", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Int32>>(
#nullable restore
#line 18 "E:\XML\EldeLin.Blazor.Shared\Pages\Components\AccountingPages\Customers\ClientReceipts.razor"
                      100

#line default
#line hidden
#nullable disable
        ));
        __builder.CloseComponent();
    }
}
