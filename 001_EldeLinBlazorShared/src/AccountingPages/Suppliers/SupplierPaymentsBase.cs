/*
 * Serves a supplier payments list page by handing paging parameters to the injected PaymentService
 * and returning its paged result unchanged.
 */
using Microsoft.AspNetCore.Components;
using System.Threading.Tasks;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.Services.AccountingServices;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.ViewModels.ResponseDtos;

namespace EldeLin.Blazor.Shared.AccountingPages.Suppliers
{
    /// <summary>
    /// methods used in suppliers page
    /// </summary>
    public class SupplierPaymentsBase : ComponentBase
    {
        [Inject] public PaymentService PaymentService{ get; set; }

        /// <summary>
        /// The data comes from the service's bill payment query, so each page holds bill payments
        /// for the requested page.
        /// </summary>
        public async Task<PagedList<Payment>> GetReceipts(PaginationParams pagination)
        {
           
            return await PaymentService.GetBillPayments(pagination);
        }
    }

}
