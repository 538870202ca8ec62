/*
 * Code-behind for the invoice entries list. GetBills passes the paging parameters and the IsDue
 * flag together to InvoiceService.GetInvoices.
 */
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.Services.AccountingServices;
using Microsoft.AspNetCore.Components;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.AccountingPages.Customers
{
    using ViewModels = EldeLin.Blazor.Shared.ViewModels.Accounting;
    public class InvoiceEntriesBase : ComponentBase
    {
        [Inject]
        public InvoiceService InvoiceService { get; set; }

        /// <summary>
        /// Can be filled from an IsDue value in the page's query string. When that value is absent,
        /// the flag keeps its default of false.
        /// </summary>
        [SupplyParameterFromQuery]
        [Parameter]
        public bool IsDue { get; set; } 

        public async Task<PagedList<ViewModels.Voucher>> GetBills(PaginationParams paginationParams)
        {
            return await InvoiceService.GetInvoices(paginationParams , IsDue);
        }
    }
}
