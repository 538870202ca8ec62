/*
 * Client for bill return vouchers, built on AdvancedVoucherService with the api/BillReturns base
 * route. It adds count, lookup, paging, supplier bill and delete calls, and keeps its own
 * reference to the same helper it passes to the base.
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
    public class BillReturnsService : AdvancedVoucherService
    {
        private readonly HttpClientHelper httpClientHelper;
        public BillReturnsService(HttpClientHelper httpClientHelper) : base(httpClientHelper, "api/BillReturns")
        {
            this.httpClientHelper = httpClientHelper;
        }
        
        /// <summary>
        /// The inherited VoucherCount is fetched on the first call and reused while it stays
        /// non-null.
        /// </summary>
        public async Task<ListCount> GetVoucherCount()
        {
            if (VoucherCount is null)
            {
                VoucherCount = await httpClientHelper.Get<ListCount>("api/BillReturns/BillReturnCount");
            }
            return VoucherCount;
        }
        public async Task<BillHeader> GetBillReturn(int Id)
        {
            return await httpClientHelper.Get<BillHeader>($"api/BillReturns/{Id}");
        }
        public async Task<PagedList<Voucher>> GetBillReturns(PaginationParams paginationParams)
        {
            return await httpClientHelper.Get<PagedList<Voucher>>($"api/BillReturns?SearchString={Uri.EscapeDataString(paginationParams.SearchString ?? "")}&PageNumber={paginationParams.PageNumber}&PageSize={paginationParams.PageSize}");
        }
        public async Task<PagedList<Voucher>> GetSuppBills(PaginationParams paginationParams, int SuppId)
        {
            // The supplier id goes in the path, while paging and the escaped search text go in the
            // query; a null search is sent as empty.
            return await httpClientHelper.Get<PagedList<Voucher>>($"api/BillReturns/SupplierBills/{SuppId}?SearchString={Uri.EscapeDataString(paginationParams.SearchString ?? "")}&PageNumber={paginationParams.PageNumber}&PageSize={paginationParams.PageSize}");
        }
        public async Task<VoucherHeader> DeleteVoucher(int Id)
        {
            // Deletion goes to the general api/Voucher route rather than the bill returns route.
            return await httpClientHelper.Delete<VoucherHeader>($"api/Voucher/{Id}");
        }
    }
}
