/*
 * Renders the invoice-return page at "/InvoiceReturns/New" or "/InvoiceReturns/{Id}" by handing an
 * AdvancedVoucher component the loaders, save, update, pay and delete handlers inherited from
 * InvoiceReturnBase. Data moves from those base methods into the voucher component, and user edits
 * come back through the same delegates rather than being handled here. The client column is passed
 * in as a template: in edit mode it shows a customer search bound to the bill's PartnerId,
 * otherwise only the partner name. A ScreenExplantionComp follows, and its Customid depends on
 * whether Id is zero.
 */
using EldeLin.Blazor.Shared.AccountingPages.Components;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.ViewModels.ResponseDtos;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.AccountingPages.Customers
{
    /// <summary>
    /// Two routes share this class. The "New" route carries no Id segment, so the page relies on
    /// the Id == 0 branch at the end to tell a new return from an existing one.
    /// </summary>
    [Layout(typeof(AccountsLayout))]
    [Authorize]
    [Route("/InvoiceReturns/{Id:int}")]
    [Route("/InvoiceReturns/New")]
    public class InvoiceReturn : InvoiceReturnBase
    {
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<EldeLin.Blazor.Shared.AccountingPages.Components.AdvancedVoucher>(0);
            __builder.AddAttribute(1, "VoucherName", Title);
            __builder.AddAttribute(2, "Id", Id);
            // A GetListCount delegate already set on the page takes precedence.
            // GetListCountHandler is used only when that value is null.
            __builder.AddAttribute(3, "GetListCount", GetListCount ?? new Func<Task<ListCount>>(GetListCountHandler));
            __builder.AddAttribute(4, "GetPayments", new Func<int, Task<IEnumerable<VoucherCode>>>(GetReceipts));
            __builder.AddAttribute(5, "GetVoucher", new Func<int, Task<BillHeader>>(GetInvoice));
            // AfterFetching receives a tuple of the fetched bill and its ComanySettings. The
            // lambda unpacks it and returns the task from Initialize, so the callback waits for
            // initialization to finish.
            __builder.AddAttribute(6, "AfterFetching", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<(BillHeader bill, ComanySettings Setting)>(this, args => { return Initialize(args.bill, args.Setting); }));
            __builder.AddAttribute(7, "IsEditPage", IsEditPage);
            __builder.AddAttribute(8, "PayHeader", new Func<PaymentRequestDto, Task<BillHeader>>(Pay));
            __builder.AddAttribute(9, "CreateHeader", new Func<BillHeader, Task<BillHeader>>(Save));
            __builder.AddAttribute(10, "UpdateHeader", new Func<BillHeader, Task<BillHeader>>(Update));
            // Delete is wrapped as an EventCallback rather than a Func, so, unlike create and
            // update, it returns no BillHeader to AdvancedVoucher.
            __builder.AddAttribute(11, "DeleteHeader", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<BillHeader>(this, Delete));
            __builder.AddAttribute(12, "BackLink", BaseRoute);
            // Payments against this return link to the ClientReceiptReturns route, which is where
            // the receipt-return pages are served.
            __builder.AddAttribute(13, "PaymentLink", "ClientReceiptReturns");
            __builder.AddAttribute(14, "GetDetails", new Func<BillHeader, List<VoucherDetail>>(GetVoucherDetails));
            // The cast makes the document type arrive as a byte rather than an int.
            __builder.AddAttribute(15, "DocumentTypeId", (byte)24);
            __builder.AddAttribute(16, "IsPurchase", false);
            __builder.AddAttribute(17, "AllowImporting", true);
            // Importing is turned on, and the vouchers offered for import come from this api
            // route.
            __builder.AddAttribute(18, "GetVouchersToImportRoute", "api/InvoiceReturn/ClientInvoices");
            __builder.AddAttribute(19, "PrintUrl", "api/InvoiceReturn");
            __builder.AddAttribute(20, "PrintUrl2", "api/InvoiceReturn");
            __builder.AddAttribute(21, "ScreenCode", ScreenCode);
            // The template is called with the current BillHeader. It wraps the client field in a
            // Cell marked EditOnlyDraft and gives it separate edit and display templates.
            __builder.AddAttribute(22, "PartnerSelection", (Microsoft.AspNetCore.Components.RenderFragment<EldeLin.Blazor.Shared.ViewModels.Accounting.BillHeader>)((EldeLin.Blazor.Shared.ViewModels.Accounting.BillHeader bill) => (__builder2) => {
                __builder2.OpenComponent<EldeLin.Blazor.Shared.AccountingPages.Components.Cell>(23);
                __builder2.AddAttribute(24, "EditOnlyDraft", true);
                __builder2.AddAttribute(25, "Name", "Client");
                __builder2.AddAttribute(26, "EditTemplate", (Microsoft.AspNetCore.Components.RenderFragment<EldeLin.Blazor.Shared.ViewModels.Accounting.BillHeader>)((EldeLin.Blazor.Shared.ViewModels.Accounting.BillHeader voucher) => (__builder3) => {
                    __builder3.OpenComponent<EldeLin.Blazor.Shared.Inventory_Pages.SearchCustomers>(27);
                    __builder3.AddAttribute(28, "CallerId", (byte)1);
                    // The lambda passes ClientChosen both the chosen CustomerDTO and the voucher
                    // this template was rendered for, so the choice is applied to that bill.
                    __builder3.AddAttribute(29, "CustomerChosen", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<EldeLin.Blazor.Shared.Inventory_Pages.SearchCustomers.CustomerDTO>(this, e => ClientChosen(e, voucher)));
                    __builder3.AddAttribute(30, "CustomerIdValue", voucher.PartnerId);
                    // This is two-way binding: a new id reported by the search is written straight
                    // into voucher.PartnerId. The trailing PartnerId argument only fixes the
                    // callback's type.
                    __builder3.AddAttribute(31, "CustomerIdValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<int?>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<int?>(this, __value => voucher.PartnerId = __value, voucher.PartnerId)));
                    __builder3.CloseComponent();
                }
            ));
                __builder2.AddAttribute(32, "Template", (Microsoft.AspNetCore.Components.RenderFragment<EldeLin.Blazor.Shared.ViewModels.Accounting.BillHeader>)((EldeLin.Blazor.Shared.ViewModels.Accounting.BillHeader voucher) => (__builder3) => {
                    // Outside edit mode the cell shows only the PartnerName text, not the id.
                    __builder3.AddContent(33, voucher.PartnerName);
                }
            ));
                __builder2.CloseComponent();
            }));
            __builder.CloseComponent();
            // The new-return case and the existing-return case render the same Screenid with
            // different Customid values.
            if (Id == 0)
            {
                __builder.OpenComponent<EldeLin.Blazor.Shared.Components.ScreenExplantionComp>(34);
                __builder.AddAttribute(35, "Screenid", 42);
                __builder.AddAttribute(36, "Customid", 84);
                __builder.AddAttribute(37, "CallerId", 1);
                __builder.CloseComponent();
            }
            else
            {
                __builder.OpenComponent<EldeLin.Blazor.Shared.Components.ScreenExplantionComp>(38);
                __builder.AddAttribute(39, "Screenid", 42);
                __builder.AddAttribute(40, "Customid", 114);
                __builder.AddAttribute(41, "CallerId", 1);
                __builder.CloseComponent();
            }
        }
    }
}
