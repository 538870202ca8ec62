/*
 * Lists supplier payment returns page by page: GetReceipts hands the pagination parameters to the
 * payment return service and returns its paged list of payments unchanged.
 */
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.Services.AccountingServices;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using Microsoft.AspNetCore.Components;

namespace EldeLin.Blazor.Shared.AccountingPages.Suppliers
{
    public class PaymentReturnsBase : ComponentBase
    {
        [Inject] public PaymentReturnService PaymentService { get; set; }
        
        public async Task<PagedList<Payment>> GetReceipts(PaginationParams pagination)
        {
            return await PaymentService.GetPaymentReturns(pagination);
        }
    }
}
