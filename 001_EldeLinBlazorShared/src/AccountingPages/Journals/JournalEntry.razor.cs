/*
 * Chooses which document editor to show on a journal entry page from the numeric DocType that
 * JournalEntryBase holds. While IsLoading is true, only a spinner is rendered and the method
 * returns early. Once loading is done, DocType is matched against fixed groups of values, and a
 * value outside every group renders nothing. The voucher group gets JournalVoucherComp plus a
 * ScreenExplantionComp, and every other group goes through RenderDocument. IsLoading, DocType, Id,
 * ScreenCode and GetListCount all come from JournalEntryBase.
 */
using System;
using System.Threading.Tasks;
using EldeLin.Blazor.Shared.AccountingPages.Bank_BankAcc;
using EldeLin.Blazor.Shared.AccountingPages.Customers;
using EldeLin.Blazor.Shared.AccountingPages.Suppliers;
using EldeLin.Blazor.Shared.Areas.Accounting;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Services;
using EldeLin.Blazor.Shared.ViewModels.ResponseDtos;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.AccountingPages.Journals
{
    [Authorize]
    [Layout(typeof(AccountsLayout))]
    [Route("/JournalEntries/{Id:int}")]
    [Route("/JournalEntries/New")]
    public class JournalEntry : JournalEntryBase
    {
        /// <summary>
        /// Passed to every child editor as BaseRoute; it matches the first path segment of both
        /// routes on this class.
        /// </summary>
        private const string BaseRoute = "JournalEntries";
        private const string Title = "Journal Entries";

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Because of the early return, nothing below runs during loading, so DocType is acted
            // on only after IsLoading turns false.
            if (IsLoading)
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "loading-spinner-container");
                // This bare scoped-CSS attribute is what this component's isolated stylesheet
                // selects on to style the spinner container.
                builder.AddAttribute(2, "b-8lu4r6q18z");
                builder.OpenComponent<LoadingSpinner>(3);
                builder.CloseComponent();
                builder.CloseElement();
                return;
            }

            // Four DocType values share the voucher editor, but DocuType is always passed as 7 and
            // AllowChosingDocType as false. So a DocType of 48, for example, reaches
            // JournalVoucherComp as 7.
            if (DocType == 7 || DocType == 41 || DocType == 47 || DocType == 48)
            {
                builder.OpenComponent<JournalVoucherComp>(4);
                builder.AddAttribute(5, "ScreenCode", ScreenCode);
                builder.AddAttribute(6, "AllowChosingDocType", false);
                builder.AddAttribute(7, "DocuType", (byte)7);
                builder.AddAttribute(8, "Id", Id);
                builder.AddAttribute(9, "BaseRoute", BaseRoute);
                builder.AddAttribute(10, "Title", Title);
                // Here the callback is named GetLists, while RenderDocument names it GetListCount.
                // Each name must match a parameter on the receiving component, or Blazor throws
                // when it sets the parameter.
                builder.AddAttribute(11, "GetLists", new Func<Task<ListCount>>(GetListCount));
                builder.CloseComponent();

                builder.OpenComponent<ScreenExplantionComp>(12);
                builder.AddAttribute(13, "Screenid", 162);
                // An Id of 0 gives 127, and any other Id gives 129.
                builder.AddAttribute(14, "Customid", (int?)(Id == 0 ? 127 : 129));
                builder.CloseComponent();
            }
            else if (DocType == 8)
            {
                RenderDocument<BillEntry>(builder);
            }
            else if (DocType == 23)
            {
                RenderDocument<BillReturn>(builder);
            }
            else if (DocType == 17 || DocType == 39)
            {
                RenderDocument<InvoiceEntry>(builder);
            }
            else if (DocType == 24)
            {
                RenderDocument<InvoiceReturn>(builder);
            }
            else if (DocType == 32)
            {
                RenderDocument<DisburestmentPurchase>(builder);
            }
            else if (DocType == 33)
            {
                RenderDocument<DisburesmentSale>(builder);
            }
            else if (DocType == 10)
            {
                RenderDocument<SupplierPayment>(builder);
            }
            else if (DocType == 26)
            {
                RenderDocument<PaymentReturn>(builder);
            }
            else if (DocType == 18)
            {
                RenderDocument<ClientReceipt>(builder);
            }
            else if (DocType == 29)
            {
                RenderDocument<ReceiptReturn>(builder);
            }
            else if (DocType == 46)
            {
                RenderDocument<BankTransfer>(builder);
            }
        }

        /// <summary>
        /// Every branch that calls this opens its component at the same sequence number, 20. If
        /// DocType changes between renders, the diff finds a different component type at that
        /// position and replaces the old editor with a new instance. TComponent must declare
        /// parameters named Id, ScreenCode, GetListCount, BaseRoute and Title.
        /// </summary>
        private void RenderDocument<TComponent>(RenderTreeBuilder builder) where TComponent : IComponent
        {
            builder.OpenComponent<TComponent>(20);
            builder.AddAttribute(21, "Id", Id);
            builder.AddAttribute(22, "ScreenCode", ScreenCode);
            builder.AddAttribute(23, "GetListCount", new Func<Task<ListCount>>(GetListCount));
            builder.AddAttribute(24, "BaseRoute", BaseRoute);
            builder.AddAttribute(25, "Title", Title);
            builder.CloseComponent();
        }
    }
}
