/*
 * Code-behind for the client receipts list. GetReceipts forwards the pagination request unchanged
 * to ReceiptService and returns the paged result it gets back.
 */
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.Services.AccountingServices;
using Microsoft.AspNetCore.Components;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.AccountingPages.Customers
{
    using ViewModels = EldeLin.Blazor.Shared.ViewModels.Accounting;
    public class ClientReceiptsBase : ComponentBase
    {
        [Inject] public ReceiptService receiptService { get; set; }

        public async Task<PagedList<ViewModels.Payment>> GetReceipts(PaginationParams pagination)
        {
            return await receiptService.GetReceipts(pagination);
        }
    }

}
