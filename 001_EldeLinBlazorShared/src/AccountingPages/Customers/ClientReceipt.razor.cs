/*
 * Code-behind for a single receipt page, made of thin wrappers around the injected ReceiptService.
 * They load one receipt by id, the receipt count, and the invoices linked to a receipt. The screen
 * code, title and base route parameters default to client-receipt values, so reusing the page for
 * another screen means overriding them.
 */
using EldeLin.Blazor.Shared.Services.AccountingServices;
using Microsoft.AspNetCore.Components;
using System.Threading.Tasks;
using System.Collections.Generic;
using System;
using ViewModelsResponse = EldeLin.Blazor.Shared.ViewModels.ResponseDtos;


namespace EldeLin.Blazor.Shared.AccountingPages.Customers
{
    using ViewModels = EldeLin.Blazor.Shared.ViewModels.Accounting;
    public class ClientReceiptBase : ComponentBase
    {
        [Inject]
        public ReceiptService receiptService { get; set; }

        [Parameter]
        public int Id { get; set; }

        [Parameter]
        public Func<Task<ViewModelsResponse.ListCount>> GetListCount { get; set; }

        [Parameter]
		public string ScreenCode { get; set; } = "CRTE";

        [Parameter]
        public string Title { get; set; } = "Client Receipts";

        [Parameter]
        public string BaseRoute { get; set; } = "ClientReceipts";

        /// <summary>
        /// The id argument is what gets forwarded, not the Id parameter property, so the caller
        /// chooses which receipt to load.
        /// </summary>
        public async Task<ViewModels.PaymentHeader> GetReceipt(int Id)
        {
            return await receiptService.GetReceipt(Id);
        }
        public async Task<ViewModelsResponse.ListCount>GetReceiptCount()
        {
            return await receiptService.GetReceiptCount();
        }
        public async Task<IEnumerable<ViewModels.Voucher>> GetLinkedInvoices(int Id)
        {
            return await receiptService.GetReceiptInvoices(Id);
        }
    }
}
