/*
 * Base class for a Blazor page showing one client receipt return. Each method awaits the injected
 * ReceiptReturnService and returns its result unchanged, so derived markup fetches the header, a
 * count and linked vouchers through it.
 */
using EldeLin.Blazor.Shared.Services.AccountingServices;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.ViewModels.ResponseDtos;
using Microsoft.AspNetCore.Components;

namespace EldeLin.Blazor.Shared.AccountingPages.Customers
{
    public class ReceiptReturnBase : ComponentBase
    {
        #region "Reference Field"

        [Inject]
        public ReceiptReturnService? receiptService { get; set; }

        #endregion

        #region "Paramter"

        /// <summary>
        /// These defaults apply only when the parent component passes no value for the parameter.
        /// </summary>
        [Parameter]
        public string ScreenCode { get; set; } = "BYDEA";

        [Parameter]
        public string Title { get; set; } = "Client Receipt Returns";

        [Parameter]
        public int Id { get; set; }

        [Parameter]
        public string BaseRoute { get; set; } = "ClientReceiptReturns";

        [Parameter]
        public Func<Task<ListCount>>? GetListCount { get; set; }

        #endregion

        public async Task<PaymentHeader?> GetReceipt(int Id)
        {
            return await receiptService.GetReceipt(Id);
        }

        public async Task<ListCount?> GetReceiptCount()
        {
            return await receiptService.GetReceiptCount();
        }

        /// <summary>
        /// Forwards Id to GetReceiptInvoices; the name differs, but the call is a direct
        /// pass-through.
        /// </summary>
        public async Task<IEnumerable<Voucher?>> GetLinkedInvoices(int Id)
        {
            return await receiptService.GetReceiptInvoices(Id);
        }
    }
}
