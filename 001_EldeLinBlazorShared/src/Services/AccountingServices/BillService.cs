/*
 * Client for bills, built on AdvancedVoucherService with base route api/Bill, adding a cached
 * count, single bill lookup, paged listing and delete.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.ViewModels.ResponseDtos;
using System;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.Services.AccountingServices
{
    public class BillService : AdvancedVoucherService
    {
        private readonly HttpClientHelper httpClientHelper;
        public BillService(HttpClientHelper httpClientHelper) : base(httpClientHelper, "api/Bill")
        {
            this.httpClientHelper = httpClientHelper;
        }
        public async Task<ListCount> GetVoucherCount()
        {
            // VoucherCount comes from the base class; once set, later calls return it without a
            // request.
            if (VoucherCount is null)
            {
                VoucherCount = await httpClientHelper.Get<ListCount>("api/Bill/BillCount");
            }
            return VoucherCount;
        }
        public async Task<BillHeader> GetBill(int Id)
        {

            return await httpClientHelper.Get<BillHeader>($"api/Bill/{Id}");
        }
        public async Task<PagedList<Voucher>> GetBills(PaginationParams paginationParams, bool IsDue = false)
        {
            // IsDue is appended as True or False, so the default call lists with IsDue=False.
            return await httpClientHelper.Get<PagedList<Voucher>>($"api/Bill?SearchString={Uri.EscapeDataString(paginationParams.SearchString ?? string.Empty)}&PageNumber={paginationParams.PageNumber}&PageSize={paginationParams.PageSize}&IsDue={IsDue}");
        }
        public async Task<VoucherHeader> DeleteVoucher(int Id)
        {
            // As with bill returns, deletion uses the shared api/Voucher route.
            return await httpClientHelper.Delete<VoucherHeader>($"api/Voucher/{Id}");
        }
    }
}
