/*
 * Shows one client's statement at /ClientStatements/{Id} to signed-in users. It passes Id to
 * StatementComp, set up for clients. From ClientStatementBase it supplies GetInvoices, which loads
 * statement vouchers for a partner, a date range, paging parameters and a grouping flag, and
 * GetName, which looks up the partner's display name. StatementComp decides when to call these and
 * with which arguments; the page only adapts them into delegates. Voucher links point at the
 * InvoiceEntries route, and a ScreenExplantionComp with fixed ids follows.
 */
using EldeLin.Blazor.Shared.AccountingPages.Suppliers;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.ViewModels.ResponseDtos;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.AccountingPages.Customers;

[Authorize]
[Route("/ClientStatements/{Id:int}")]
[Layout(typeof(AccountsLayout))]
public class ClientStatement : ClientStatementBase
{
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<EldeLin.Blazor.Shared.AccountingPages.StatementComp>(0);
        __builder.AddAttribute(1, "Id", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(
#nullable restore
#line 17 "E:\XML\EldeLin.Blazor.Shared\Pages\Components\AccountingPages\Customers\ClientStatement.razor"
             Id

#line default
#line hidden
#nullable disable
        ));
        // "SCS" is the same screen code the statements list page uses. The client side is set
        // twice, through PartnerType "Client" here and IsClient true below, so a change to one
        // needs the same change to the other.
        __builder.AddAttribute(2, "ScreenCode", "SCS");
        __builder.AddAttribute(3, "PartnerType", "Client");
        // All five arguments reach GetInvoices in the order StatementComp supplies them. from and
        // to are both DateTime, so swapping them would still compile and would only show up as a
        // wrong date range.
        __builder.AddAttribute(4, "GetVouchers", (Func<System.Int32, System.DateTime, System.DateTime, EldeLin.Blazor.Shared.RequestDto.PaginationParams, System.Boolean, System.Threading.Tasks.Task<IEnumerable<EldeLin.Blazor.Shared.ViewModels.Accounting.StatementVoucher>>>)((partnerId, from, to, @params, group) => GetInvoices(
#nullable restore
#line 20 "E:\XML\EldeLin.Blazor.Shared\Pages\Components\AccountingPages\Customers\ClientStatement.razor"
                                                                                        partnerId, from, to, @params, group

#line default
#line hidden
#nullable disable
        )));
        // GetName resolves the partner id to the name StatementComp shows for the statement.
        __builder.AddAttribute(5, "GetPartnerName", (Func<System.Int32, System.Threading.Tasks.Task<System.String>>)((id) => GetName(
#nullable restore
#line 22 "E:\XML\EldeLin.Blazor.Shared\Pages\Components\AccountingPages\Customers\ClientStatement.razor"
                                                        id

#line default
#line hidden
#nullable disable
        )));
        // "InvoiceEntries" matches the route prefix of the invoice entry pages,
        // /InvoiceEntries/New and /InvoiceEntries/{Id}.
        __builder.AddAttribute(6, "VoucherRoute", "InvoiceEntries");
        __builder.AddAttribute(7, "IsClient", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(
#nullable restore
#line 24 "E:\XML\EldeLin.Blazor.Shared\Pages\Components\AccountingPages\Customers\ClientStatement.razor"
              true

#line default
#line hidden
#nullable disable
        ));
        __builder.CloseComponent();
        __builder.AddMarkupContent(8, "\n");
        __builder.OpenComponent<EldeLin.Blazor.Shared.Components.ScreenExplantionComp>(9);
        __builder.AddAttribute(10, "Screenid", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(
#nullable restore
#line 28 "E:\XML\EldeLin.Blazor.Shared\Pages\Components\AccountingPages\Customers\ClientStatement.razor"
 44

#line default
#line hidden
#nullable disable
        ));
        // Customid 107 here and 106 on the statements list differ, while Screenid 44 is shared by
        // both pages.
        __builder.AddAttribute(11, "Customid", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Int32>>(
#nullable restore
#line 27 "E:\XML\EldeLin.Blazor.Shared\Pages\Components\AccountingPages\Customers\ClientStatement.razor"
                      107

#line default
#line hidden
#nullable disable
        ));
        __builder.AddAttribute(12, "CallerId", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(
#nullable restore
#line 26 "E:\XML\EldeLin.Blazor.Shared\Pages\Components\AccountingPages\Customers\ClientStatement.razor"
          1

#line default
#line hidden
#nullable disable
        ));
        __builder.CloseComponent();
    }
}
