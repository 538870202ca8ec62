/*
 * Wraps the discount voucher endpoints and keeps a lazily loaded count of vouchers in
 * VoucherCount. GetCount fetches the count on first use and returns the same object afterwards.
 * AddVoucher keeps that object in step by bumping its count and appending the new voucher's Id.
 * Updating, posting and approving leave the cached count as it is.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.ViewModels.ResponseDtos;

namespace EldeLin.Blazor.Shared.Services.AccountingServices;

/// <summary>
/// Client for api/DiscountVoucher: allowed-discount vouchers from draft to posted. Keeps the count
/// once loaded and adds new vouchers to it.
/// </summary>
public class DiscountVoucherService
{
    private readonly HttpClientHelper httpClientHelper;

    public DiscountVoucherService(HttpClientHelper httpClientHelper)
    {
        this.httpClientHelper = httpClientHelper;
    }

    /// <summary>
    /// Null until GetCount first loads it. Because the setter is public, setting it back to null
    /// makes the next GetCount fetch from the server again.
    /// </summary>
    public ListCount VoucherCount { get; set; }

    public async Task<ListCount> GetCount()
    {
        if (VoucherCount == null)
        {
            VoucherCount = await httpClientHelper.Get<ListCount>("api/DiscountVoucher/DiscountVoucherCount", true);
        }
        return VoucherCount;
    }

    public async Task<PagedList<DiscountVoucher>> GetDiscountVouchers(PaginationParams paginationParams)
    {
        return await httpClientHelper.Get<PagedList<DiscountVoucher>>($"api/DiscountVoucher?SearchString={Uri.EscapeDataString(paginationParams.SearchString ?? string.Empty)}&PageNumber={paginationParams.PageNumber}&PageSize={paginationParams.PageSize}", true);
    }

    public async Task<DiscountVoucher> GetDiscountVoucher(int Id)
    {
        return await httpClientHelper.Get<DiscountVoucher>($"api/DiscountVoucher/{Id}", true);
    }

    public async Task<DiscountVoucher> AddVoucher(DiscountVoucher voucher)
    {
        var created = await httpClientHelper.Add<DiscountVoucher, DiscountVoucher>("api/DiscountVoucher", voucher, true);
        // When the count has not been loaded yet there is nothing to keep in step, and the next
        // GetCount reads it from the server. Example: a loaded count of 12 becomes 13, and the
        // created voucher's Id is appended to ints.
        if (VoucherCount != null)
        {
            VoucherCount.count++;
            VoucherCount.ints.Add(created.Id);
        }
        return created;
    }

    public async Task<DiscountVoucher> UpdateVoucher(DiscountVoucher voucher)
    {
        return await httpClientHelper.Update<DiscountVoucher, DiscountVoucher>("api/DiscountVoucher", voucher, true);
    }

    public async Task<DiscountVoucher> PostVoucher(int Id)
    {
        return await httpClientHelper.Update<DiscountVoucher>($"api/DiscountVoucher/Post/{Id}", true);
    }

    public async Task<DiscountVoucher> ApproveVoucher(int Id)
    {
        // Approving, like posting, passes only the voucher id in the route, and the voucher comes
        // back as the server returns it.
        return await httpClientHelper.Update<DiscountVoucher>($"api/DiscountVoucher/Approve/{Id}", true);
    }
}
