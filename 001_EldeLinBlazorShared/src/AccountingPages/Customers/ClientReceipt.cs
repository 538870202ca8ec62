/*
 * Shows one client receipt at /ClientReceipts/{Id} to signed-in users inside AccountsLayout. It
 * passes the route Id to the shared PaymentComp, along with lookups from ClientReceiptBase:
 * GetLinkedInvoices finds the invoices linked to a receipt, GetReceipt loads the receipt header,
 * and a list-count source supplies totals. PaymentComp calls these delegates with ids of its own
 * choosing, so the page keeps no data itself. Only Id, Title, BaseRoute, ScreenCode and
 * GetListCount vary between renders. A ScreenExplantionComp with fixed ids is rendered after the
 * payment component.
 */
using EldeLin.Blazor.Shared.AccountingPages.Suppliers;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.ViewModels.ResponseDtos;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.AccountingPages.Customers;

/// <summary>
/// The {Id:int} constraint means only an integer segment matches this page. A path like
/// /ClientReceipts/abc does not, and the bare /ClientReceipts path belongs to the receipts list
/// page.
/// </summary>
[Authorize]
[Route("/ClientReceipts/{Id:int}")]
[Layout(typeof(AccountsLayout))]
public class ClientReceipt : ClientReceiptBase
{
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<EldeLin.Blazor.Shared.AccountingPages.PaymentComp>(0);
        __builder.AddAttribute(1, "Id", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(
#nullable restore
#line 14 "E:\XML\EldeLin.Blazor.Shared\AccountingPages\Customers\ClientReceipt.razor"
             Id

#line default
#line hidden
#nullable disable
        ));
        // The lambda forwards whatever id PaymentComp supplies to GetLinkedInvoices unchanged. It
        // is cast to the exact Func type so the parameter receives a delegate of the expected
        // signature.
        __builder.AddAttribute(2, "GetLinkedVouchers", (Func<System.Int32, System.Threading.Tasks.Task<IEnumerable<EldeLin.Blazor.Shared.ViewModels.Accounting.Voucher>>>)((id) => GetLinkedInvoices(
#nullable restore
#line 15 "E:\XML\EldeLin.Blazor.Shared\AccountingPages\Customers\ClientReceipt.razor"
                                                                                  id

#line default
#line hidden
#nullable disable
        )));
        // A non-null GetListCount takes precedence; only when it is null is GetReceiptCount
        // wrapped in a new Func. For example, a page opened without a count source falls back to
        // GetReceiptCount.
        __builder.AddAttribute(3, "GetList", (GetListCount ?? new Func<Task<ListCount>>(GetReceiptCount)));
        __builder.AddAttribute(4, "GetVoucher", (Func<System.Int32, System.Threading.Tasks.Task<EldeLin.Blazor.Shared.ViewModels.Accounting.PaymentHeader>>)((id) => GetReceipt(
#nullable restore
#line 17 "E:\XML\EldeLin.Blazor.Shared\AccountingPages\Customers\ClientReceipt.razor"
                                                                              id

#line default
#line hidden
#nullable disable
        )));
        __builder.AddAttribute(5, "VoucherName", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(
#nullable restore
#line 19 "E:\XML\EldeLin.Blazor.Shared\AccountingPages\Customers\ClientReceipt.razor"
                   Title

#line default
#line hidden
#nullable disable
        ));
        // "Client" and "Invoices" point the shared PaymentComp at clients and their invoices.
        // ScreenCode defaults to "CRTE", the same as on the receipts list page.
        __builder.AddAttribute(6, "PartnerType", "Client");
        __builder.AddAttribute(7, "LinkedVouchersName", "Invoices");
        __builder.AddAttribute(8, "BaseRoute", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(
#nullable restore
#line 22 "E:\XML\EldeLin.Blazor.Shared\AccountingPages\Customers\ClientReceipt.razor"
                           BaseRoute

#line default
#line hidden
#nullable disable
        ));
        __builder.AddAttribute(9, "ScreenCode", (ScreenCode ?? "CRTE"));
        __builder.CloseComponent();
        // The newline markup only separates the two components in the output and carries no data.
        __builder.AddMarkupContent(10, "\n");
        __builder.OpenComponent<EldeLin.Blazor.Shared.Components.ScreenExplantionComp>(11);
        // Screenid and Customid are literals, so every receipt shows the same explanation whatever
        // its Id. Screenid 158 is shared with the receipts list page, which uses Customid 100
        // instead of 101.
        __builder.AddAttribute(12, "Screenid", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(
#nullable restore
#line 25 "E:\XML\EldeLin.Blazor.Shared\AccountingPages\Customers\ClientReceipt.razor"
                 158

#line default
#line hidden
#nullable disable
        ));
        __builder.AddAttribute(13, "Customid", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Int32>>(
#nullable restore
#line 24 "E:\XML\EldeLin.Blazor.Shared\AccountingPages\Customers\ClientReceipt.razor"
                              101

#line default
#line hidden
#nullable disable
        ));
        __builder.CloseComponent();
    }
}
