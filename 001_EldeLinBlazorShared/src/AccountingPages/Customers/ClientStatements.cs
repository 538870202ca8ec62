/*
 * Lists client statements at /ClientStatements for signed-in users inside AccountsLayout. It
 * configures StatementsComp with the "SCS" screen code and the client partner type. It supplies
 * GetStatements from ClientStatementsBase, which returns one PagedList of Statement for each
 * PaginationParams that StatementsComp passes in. Selection, paging and display happen inside
 * StatementsComp. A ScreenExplantionComp with fixed ids is rendered underneath.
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
[Route("/ClientStatements")]
[Layout(typeof(AccountsLayout))]
public class ClientStatements : ClientStatementsBase
{
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<EldeLin.Blazor.Shared.AccountingPages.StatementsComp>(0);
        __builder.AddAttribute(1, "ScreenCode", "SCS");
        // The parameter name is written "partnerType" here but "PartnerType" on the
        // single-statement page. Blazor matches component parameter names without regard to case.
        __builder.AddAttribute(2, "partnerType", "Client");
        // The paging parameters go straight to GetStatements, and its PagedList is returned
        // without change.
        __builder.AddAttribute(3, "GetPartnersStatements", (Func<EldeLin.Blazor.Shared.RequestDto.PaginationParams, System.Threading.Tasks.Task<EldeLin.Blazor.Shared.ResponseDto.PagedList<EldeLin.Blazor.Shared.ViewModels.Accounting.Statement>>>)((@params) => GetStatements(
#nullable restore
#line 18 "E:\XML\EldeLin.Blazor.Shared\Pages\Components\AccountingPages\Customers\ClientStatements.razor"
                                                                @params

#line default
#line hidden
#nullable disable
        )));
        __builder.CloseComponent();
        __builder.AddMarkupContent(4, "\n");
        __builder.OpenComponent<EldeLin.Blazor.Shared.Components.ScreenExplantionComp>(5);
        __builder.AddAttribute(6, "Screenid", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(
#nullable restore
#line 20 "E:\XML\EldeLin.Blazor.Shared\Pages\Components\AccountingPages\Customers\ClientStatements.razor"
 44

#line default
#line hidden
#nullable disable
        ));
        // Customid 106 and CallerId 1 are fixed, so every visit to the list shows the same
        // explanation.
        __builder.AddAttribute(7, "Customid", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Int32>>(
#nullable restore
#line 19 "E:\XML\EldeLin.Blazor.Shared\Pages\Components\AccountingPages\Customers\ClientStatements.razor"
                      106

#line default
#line hidden
#nullable disable
        ));
        __builder.AddAttribute(8, "CallerId", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(
#nullable restore
#line 18 "E:\XML\EldeLin.Blazor.Shared\Pages\Components\AccountingPages\Customers\ClientStatements.razor"
          1

#line default
#line hidden
#nullable disable
        ));
        __builder.CloseComponent();
    }
}
