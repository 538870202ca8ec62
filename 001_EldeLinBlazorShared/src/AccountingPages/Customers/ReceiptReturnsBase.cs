/*
 * Base for a Blazor list page of client receipt returns, loading pages through the injected
 * ReceiptReturnService.
 */
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.Services.AccountingServices;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using Microsoft.AspNetCore.Components;

namespace EldeLin.Blazor.Shared.AccountingPages.Customers
{
    public class ReceiptReturnsBase : ComponentBase
    {
        [Inject]
        public ReceiptReturnService? receiptService { get; set; }

        /// <summary>
        /// The pagination object goes to the service as is, with no checks here.
        /// </summary>
        public async Task<PagedList<Payment?>?> GetReceipts(PaginationParams pagination)
        {
            return await receiptService.GetReceipts(pagination);
        }
    }
}
