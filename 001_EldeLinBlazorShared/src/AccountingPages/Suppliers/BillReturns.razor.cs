/*
 * Lists bill returns page by page: GetBills passes the pagination parameters to the injected bill
 * returns service and returns its paged list of vouchers unchanged.
 */
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.Services.AccountingServices;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using Microsoft.AspNetCore.Components;

namespace EldeLin.Blazor.Shared.AccountingPages.Suppliers
{
    public class BillReturnsBase : ComponentBase
    {
        [Inject] public BillReturnsService billService { get; set; }
       
        public async Task<PagedList<Voucher>> GetBills(PaginationParams Params)
        {
            return await billService.GetBillReturns(Params);
        }
    }
}
