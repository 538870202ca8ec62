/*
 * Creates and edits a single client invoice for signed-in users. /InvoiceEntries/New supplies no
 * Id route value, while /InvoiceEntries/{Id} binds one. All behaviour is handed to
 * AdvancedVoucher: fetching (GetInvoice, GetReceipts and a list count), writing (Save, Update,
 * Delete and Pay), and detail building through GetVoucherDetails, all from InvoiceEntryBase.
 * AfterFetching then passes the loaded header and company settings to Initialize. Client selection
 * is rendered through the PartnerSelection fragment, where SearchCustomers is bound two-way to the
 * bill's PartnerId. Last, an explanation panel picks its Customid depending on whether Id is 0.
 */
using EldeLin.Blazor.Shared.AccountingPages.Suppliers;
using EldeLin.Blazor.Shared.Inventory_Pages;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.ViewModels.ResponseDtos;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Logging;
using Neodynamic.Blazor.JSPrintManager;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.AccountingPages.Customers;

/// <summary>
/// "New" is a literal segment and cannot satisfy {Id:int}, so the two routes never match the same
/// path.
/// </summary>
[Authorize]
[Route("/InvoiceEntries/New")]
[Route("/InvoiceEntries/{Id:int}")]
[Layout(typeof(AccountsLayout))]
public class InvoiceEntry : InvoiceEntryBase
{
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        // AdvancedVoucher receives every operation as a parameter; this method only wires
        // delegates and keeps no state of its own.
        __builder.OpenComponent<EldeLin.Blazor.Shared.AccountingPages.Components.AdvancedVoucher>(0);
        __builder.AddAttribute(1, "VoucherName", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(
#nullable restore
#line 17 "E:\XML\EldeLin.Blazor.Shared\Pages\Components\AccountingPages\Customers\InvoiceEntry\Index.razor"
                  Title

#line default
#line hidden
#nullable disable
        ));
        __builder.AddAttribute(2, "Id", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(
#nullable restore
#line 18 "E:\XML\EldeLin.Blazor.Shared\Pages\Components\AccountingPages\Customers\InvoiceEntry\Index.razor"
        Id

#line default
#line hidden
#nullable disable
        ));
        // The same fallback as on the receipt page: a supplied GetListCount wins, and only a null
        // one is replaced by GetListCountHandler.
        __builder.AddAttribute(3, "GetListCount", (GetListCount ?? new Func<Task<ListCount>>(GetListCountHandler)));
        // GetReceipts returns the VoucherCode entries for the invoice id that AdvancedVoucher
        // passes in.
        __builder.AddAttribute(4, "GetPayments", (Func<System.Int32, System.Threading.Tasks.Task<IEnumerable<EldeLin.Blazor.Shared.ViewModels.Accounting.VoucherCode>>>)((id) => GetReceipts(
#nullable restore
#line 21 "E:\XML\EldeLin.Blazor.Shared\Pages\Components\AccountingPages\Customers\InvoiceEntry\Index.razor"
                                                                       id

#line default
#line hidden
#nullable disable
        )));
        __builder.AddAttribute(5, "GetVoucher", (Func<System.Int32, System.Threading.Tasks.Task<EldeLin.Blazor.Shared.ViewModels.Accounting.BillHeader>>)((id) => GetInvoice(
#nullable restore
#line 20 "E:\XML\EldeLin.Blazor.Shared\Pages\Components\AccountingPages\Customers\InvoiceEntry\Index.razor"
                                                                 id

#line default
#line hidden
#nullable disable
        )));
        // Created with this as the receiver, so after Initialize runs Blazor re-renders this page.
        // The (BillHeader, ComanySettings) tuple is split into Initialize's two arguments.
        __builder.AddAttribute(6, "AfterFetching", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.ValueTuple<EldeLin.Blazor.Shared.ViewModels.Accounting.BillHeader, EldeLin.Blazor.Shared.ViewModels.ComanySettings>>(this, ((System.ValueTuple<EldeLin.Blazor.Shared.ViewModels.Accounting.BillHeader, EldeLin.Blazor.Shared.ViewModels.ComanySettings> args) => Initialize(args.Item1, args.Item2))));
        __builder.AddAttribute(7, "IsEditPage", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(
#nullable restore
#line 22 "E:\XML\EldeLin.Blazor.Shared\Pages\Components\AccountingPages\Customers\InvoiceEntry\Index.razor"
           IsEditPage

#line default
#line hidden
#nullable disable
        ));
        // Pay takes the payment request and returns a BillHeader, giving AdvancedVoucher the
        // header that results from the payment.
        __builder.AddAttribute(8, "PayHeader", (Func<EldeLin.Blazor.Shared.ViewModels.Accounting.PaymentRequestDto, System.Threading.Tasks.Task<EldeLin.Blazor.Shared.ViewModels.Accounting.BillHeader>>)((payment) => Pay(
#nullable restore
#line 20 "E:\XML\EldeLin.Blazor.Shared\Pages\Components\AccountingPages\Customers\InvoiceEntry\Index.razor"
                                                                    payment

#line default
#line hidden
#nullable disable
        )));
        // Save and Update are both supplied, each returning a BillHeader; AdvancedVoucher decides
        // which one a given action calls.
        __builder.AddAttribute(9, "CreateHeader", (Func<EldeLin.Blazor.Shared.ViewModels.Accounting.BillHeader, System.Threading.Tasks.Task<EldeLin.Blazor.Shared.ViewModels.Accounting.BillHeader>>)((entity) => Save(
#nullable restore
#line 20 "E:\XML\EldeLin.Blazor.Shared\Pages\Components\AccountingPages\Customers\InvoiceEntry\Index.razor"
                                                                                     entity

#line default
#line hidden
#nullable disable
        )));
        __builder.AddAttribute(10, "UpdateHeader", (Func<EldeLin.Blazor.Shared.ViewModels.Accounting.BillHeader, System.Threading.Tasks.Task<EldeLin.Blazor.Shared.ViewModels.Accounting.BillHeader>>)((entity) => Update(
#nullable restore
#line 20 "E:\XML\EldeLin.Blazor.Shared\Pages\Components\AccountingPages\Customers\InvoiceEntry\Index.razor"
                                                                                         entity

#line default
#line hidden
#nullable disable
        )));
        // DeleteHeader is an EventCallback rather than a Func, so no result comes back, and the
        // page re-renders after Delete completes.
        __builder.AddAttribute(11, "DeleteHeader", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<EldeLin.Blazor.Shared.ViewModels.Accounting.BillHeader>(this, ((EldeLin.Blazor.Shared.ViewModels.Accounting.BillHeader entity)=>Delete(entity))));
        // BackLink and the fixed PaymentLink "ClientReceipts" are route segments; the latter
        // matches the client receipts list route.
        __builder.AddAttribute(12, "BackLink", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(
#nullable restore
#line 26 "E:\XML\EldeLin.Blazor.Shared\Pages\Components\AccountingPages\Customers\InvoiceEntry\Index.razor"
              BaseRoute

#line default
#line hidden
#nullable disable
        ));
        __builder.AddAttribute(13, "PaymentLink", "ClientReceipts");
        // Unlike the other lookups, GetVoucherDetails is synchronous: it builds the List of
        // VoucherDetail straight from the header it is given.
        __builder.AddAttribute(14, "GetDetails", (Func<EldeLin.Blazor.Shared.ViewModels.Accounting.BillHeader, System.Collections.Generic.List<EldeLin.Blazor.Shared.ViewModels.Accounting.VoucherDetail>>)((entity) => GetVoucherDetails(
#nullable restore
#line 21 "E:\XML\EldeLin.Blazor.Shared\Pages\Components\AccountingPages\Customers\InvoiceEntry\Index.razor"
                                                                                                    entity

#line default
#line hidden
#nullable disable
        )));
        __builder.AddAttribute(15, "IsPurchase", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(
#nullable restore
#line 31 "E:\XML\EldeLin.Blazor.Shared\Pages\Components\AccountingPages\Customers\InvoiceEntry\Index.razor"
            false

#line default
#line hidden
#nullable disable
        ));
        // DocumentTypeId is typed as a byte, so the literal 17 must stay within 0 to 255.
        __builder.AddAttribute(16, "DocumentTypeId", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Byte>(
#nullable restore
#line 24 "E:\XML\EldeLin.Blazor.Shared\Pages\Components\AccountingPages\Customers\InvoiceEntry\Index.razor"
                 17

#line default
#line hidden
#nullable disable
        ));
        __builder.AddAttribute(17, "PrintUrl", "api/Invoice");
        __builder.AddAttribute(18, "ScreenCode", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(
#nullable restore
#line 19 "E:\XML\EldeLin.Blazor.Shared\Pages\Components\AccountingPages\Customers\InvoiceEntry\Index.razor"
                   ScreenCode

#line default
#line hidden
#nullable disable
        ));
        // AdvancedVoucher invokes this fragment with the current bill. The Cell inside gets its
        // own BillHeader context for each of its two templates.
        __builder.AddAttribute(19, "PartnerSelection", (Microsoft.AspNetCore.Components.RenderFragment<EldeLin.Blazor.Shared.ViewModels.Accounting.BillHeader>)((bill) => (__builder2) => {
            __builder2.OpenComponent<EldeLin.Blazor.Shared.AccountingPages.Components.Cell>(20);
            // EditOnlyDraft true and the caption "Client" are fixed for every bill.
            __builder2.AddAttribute(21, "EditOnlyDraft", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(
#nullable restore
#line 29 "E:\XML\EldeLin.Blazor.Shared\Pages\Components\AccountingPages\Customers\InvoiceEntry\Index.razor"
                   true

#line default
#line hidden
#nullable disable
            ));
            __builder2.AddAttribute(22, "Name", "Client");
            __builder2.AddAttribute(23, "EditTemplate", (Microsoft.AspNetCore.Components.RenderFragment<EldeLin.Blazor.Shared.ViewModels.Accounting.BillHeader>)((context) => (__builder3) => {
                __builder3.OpenComponent<EldeLin.Blazor.Shared.Inventory_Pages.SearchCustomers>(24);
                // CallerId is typed as a byte here, unlike the int CallerId used by the
                // explanation panels.
                __builder3.AddAttribute(25, "CallerId", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Byte>(
#nullable restore
#line 31 "E:\XML\EldeLin.Blazor.Shared\Pages\Components\AccountingPages\Customers\InvoiceEntry\Index.razor"
                          1

#line default
#line hidden
#nullable disable
                ));
                __builder3.AddAttribute(26, "AllowEdit", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(
#nullable restore
#line 32 "E:\XML\EldeLin.Blazor.Shared\Pages\Components\AccountingPages\Customers\InvoiceEntry\Index.razor"
                true

#line default
#line hidden
#nullable disable
                ));
                // ClientChosen receives both the picked customer and the header being edited, so
                // the choice lands on that specific bill.
                __builder3.AddAttribute(27, "CustomerChosen", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<EldeLin.Blazor.Shared.Inventory_Pages.SearchCustomers.CustomerDTO>(this, ((SearchCustomers.CustomerDTO e) => ClientChosen(e, context))));
                // The method group is wrapped in an Action<bool>, so PartnerCurrencyUpdated runs
                // with each new editing state SearchCustomers reports.
                __builder3.AddAttribute(28, "IsEditingChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Boolean>(this, new Action<System.Boolean>(PartnerCurrencyUpdated)));
                __builder3.AddAttribute(29, "CustomerIdValue", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Int32>>(
#nullable restore
#line 30 "E:\XML\EldeLin.Blazor.Shared\Pages\Components\AccountingPages\Customers\InvoiceEntry\Index.razor"
                                             context.PartnerId

#line default
#line hidden
#nullable disable
                ));
                // Together with CustomerIdValue, this setter forms a two-way binding: each value
                // SearchCustomers reports, including null, is written back into context.PartnerId.
                __builder3.AddAttribute(30, "CustomerIdValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<System.Int32>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => context.PartnerId = __value, context.PartnerId)));
                __builder3.CloseComponent();
            }
            ));
            // Outside edit mode the cell shows PartnerName rather than the numeric PartnerId.
            __builder2.AddAttribute(31, "Template", (Microsoft.AspNetCore.Components.RenderFragment<EldeLin.Blazor.Shared.ViewModels.Accounting.BillHeader>)((context) => (__builder3) => {
                __builder3.AddContent(32, 
#nullable restore
#line 33 "E:\XML\EldeLin.Blazor.Shared\Pages\Components\AccountingPages\Customers\InvoiceEntry\Index.razor"
                 context.PartnerName

#line default
#line hidden
#nullable disable
                );
            }
            ));
            __builder2.CloseComponent();
        }
        ));
        __builder.CloseComponent();
        // Screenid 41 stays the same, and only Customid depends on Id. For example,
        // /InvoiceEntries/New leaves Id at 0 and shows 83, while /InvoiceEntries/12 shows 135. The
        // branches use distinct sequence numbers (33 to 36 and 37 to 40), so Blazor treats them as
        // different components when Id changes.
        if (Id == 0)
        {
            __builder.OpenComponent<EldeLin.Blazor.Shared.Components.ScreenExplantionComp>(33);
            __builder.AddAttribute(34, "Screenid", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(41));
            __builder.AddAttribute(35, "Customid", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Int32>>(83));
            __builder.AddAttribute(36, "CallerId", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(1));
            __builder.CloseComponent();
        }
        else
        {
            __builder.OpenComponent<EldeLin.Blazor.Shared.Components.ScreenExplantionComp>(37);
            __builder.AddAttribute(38, "Screenid", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(41));
            __builder.AddAttribute(39, "Customid", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Int32>>(135));
            __builder.AddAttribute(40, "CallerId", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(1));
            __builder.CloseComponent();
        }
    }
}
