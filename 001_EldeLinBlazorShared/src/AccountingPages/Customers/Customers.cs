/*
 * Renders the customer screen at /ACC/Customers for signed-in users inside AccountsLayout. It
 * shows a ScreenExplantionComp followed by CustomersComp, and both receive CallerId 1. Unlike the
 * other pages in this folder, it derives directly from ComponentBase and provides no data
 * delegates, so customer loading and editing happen entirely inside CustomersComp.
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

namespace EldeLin.Blazor.Shared.AccountingPages.Customers;

[Authorize]
[Route("/ACC/Customers")]
[Layout(typeof(AccountsLayout))]
public class Customers : ComponentBase
{
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        // On this page the explanation panel comes before the main component; on the other pages
        // in this folder it comes after.
        __builder.OpenComponent<EldeLin.Blazor.Shared.Components.ScreenExplantionComp>(0);
        __builder.AddAttribute(1, "Screenid", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(
#nullable restore
#line 16 "E:\XML\EldeLin.Blazor.Shared\Pages\Components\AccountingPages\Customers\Customers.razor"
 19

#line default
#line hidden
#nullable disable
        ));
        __builder.AddAttribute(2, "CallerId", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(
#nullable restore
#line 18 "E:\XML\EldeLin.Blazor.Shared\Pages\Components\AccountingPages\Customers\Customers.razor"
          1

#line default
#line hidden
#nullable disable
        ));
        // Screenid 19 and Customid 97 are fixed values, unchanged by anything on the page.
        __builder.AddAttribute(3, "Customid", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Int32>>(
#nullable restore
#line 17 "E:\XML\EldeLin.Blazor.Shared\Pages\Components\AccountingPages\Customers\Customers.razor"
                      97

#line default
#line hidden
#nullable disable
        ));
        __builder.CloseComponent();
        __builder.AddMarkupContent(4, "\n");
        // CallerId 1 is passed as an int here, while the invoice entry page passes the same value
        // to SearchCustomers as a byte.
        __builder.OpenComponent<EldeLin.Blazor.Shared.Pages.CustomersComp>(5);
        __builder.AddAttribute(6, "CallerId", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(
#nullable restore
#line 20 "E:\XML\EldeLin.Blazor.Shared\Pages\Components\AccountingPages\Customers\Customers.razor"
          1

#line default
#line hidden
#nullable disable
        ));
        __builder.CloseComponent();
    }
}
