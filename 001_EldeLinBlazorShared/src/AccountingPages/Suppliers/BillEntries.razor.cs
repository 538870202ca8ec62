/*
 * Backs the supplier bills page. Each paging request goes to the bill service together with the
 * IsDue flag taken from the URL query string.
 */
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.Services.AccountingServices;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using Microsoft.AspNetCore.Components;

namespace EldeLin.Blazor.Shared.AccountingPages.Suppliers
{
    public class BillEntriesBase : ComponentBase
    {
        [Inject]
        public BillService billService { get; set; }
        /// <summary>
        /// Read from the query string, so the URL alone decides which flag every GetBills call
        /// sends.
        /// </summary>
        [Parameter, SupplyParameterFromQuery]
        public bool IsDue { get; set; }


        public async Task<PagedList<Voucher>> GetBills(PaginationParams Params)
        {
            return await billService.GetBills(Params,IsDue);
        }
    }
}
