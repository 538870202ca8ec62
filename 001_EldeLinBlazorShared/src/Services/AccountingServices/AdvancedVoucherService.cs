using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.ViewModels.ResponseDtos;

namespace EldeLin.Blazor.Shared.Services.AccountingServices;

/// <summary>
/// Client for the advanced vouchers (bills, invoices and their returns): each derived service
/// creates and updates its own kind under its own route (api/AdvancedVoucher for the shared one),
/// and all of them post and receive through api/AdvancedVoucher. Each derived service keeps its own
/// VoucherCount; creating adds the new id to it when it is loaded.
/// </summary>
public class AdvancedVoucherService
{
    private readonly HttpClientHelper httpClientHelper;
    private readonly string route;

    public ListCount VoucherCount { get; set; }

    public AdvancedVoucherService(HttpClientHelper httpClientHelper, string route = "api/AdvancedVoucher")
    {
        this.httpClientHelper = httpClientHelper;
        this.route = route;
    }

    public async Task<BillHeader> CreateBill(BillHeader bill)
    {
        var created = await httpClientHelper.Add<BillHeader, BillHeader>(route, bill, true);
        if (VoucherCount != null)
        {
            VoucherCount.count++;
            VoucherCount.ints.Add(created.Id);
        }
        return created;
    }

    public async Task<BillHeader> UpdateBill(BillHeader bill)
    {
        return await httpClientHelper.Update<BillHeader, BillHeader>($"{route}/{bill.Id}", bill, true);
    }

    public async Task<BillHeader> PostVoucher(int Id)
    {
        return await httpClientHelper.Update<BillHeader>($"api/AdvancedVoucher/Post/{Id}", true);
    }

    /// <summary>
    /// Marks the goods of the voucher as received; the reply carries the receipt's reference.
    /// </summary>
    public async Task<VoucherHeader> ReceieveVoucher(int Id)
    {
        return await httpClientHelper.Update<VoucherHeader>($"api/AdvancedVoucher/Receive/{Id}", true);
    }
}
