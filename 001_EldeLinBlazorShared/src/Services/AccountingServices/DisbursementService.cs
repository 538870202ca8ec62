using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.ViewModels.ResponseDtos;

namespace EldeLin.Blazor.Shared.Services.AccountingServices;

/// <summary>
/// Client for api/Disburesment: payment vouchers to vendors. Sale disbursements use the same
/// routes (DisburesmentSaleService) and differ only in the count they keep; the two voucher
/// lists read api/Disburesment and api/DisburesmentSales.
/// </summary>
public class DisbursementService
{
    private readonly HttpClientHelper httpClientHelper;
    private readonly string countRoute;

    public ListCount DisbursmentCount { get; set; }

    public DisbursementService(HttpClientHelper httpClientHelper) : this(httpClientHelper, "api/Disburesment/PurchaseCount")
    {
    }

    protected DisbursementService(HttpClientHelper httpClientHelper, string countRoute)
    {
        this.httpClientHelper = httpClientHelper;
        this.countRoute = countRoute;
    }

    /// <summary>
    /// Fetched once; creating a voucher adds its id afterwards.
    /// </summary>
    public async Task<ListCount> GetDisbursmentCount()
    {
        if (DisbursmentCount == null)
        {
            DisbursmentCount = await httpClientHelper.Get<ListCount>(countRoute, true);
        }
        return DisbursmentCount;
    }

    public async Task<DisburesmentVoucher> GetDisbursment(int Id)
    {
        return await httpClientHelper.Get<DisburesmentVoucher>($"api/Disburesment/{Id}", true);
    }

    /// <summary>
    /// Saves the voucher and returns it as stored, with its id.
    /// </summary>
    public async Task<DisburesmentVoucher> CreateDisbursment(DisburesmentVoucher voucher)
    {
        var created = await httpClientHelper.Add<DisburesmentVoucher, DisburesmentVoucher>("api/Disburesment", voucher, true);
        if (DisbursmentCount != null && !DisbursmentCount.ints.Contains(created.Id))
        {
            DisbursmentCount.count++;
            DisbursmentCount.ints.Add(created.Id);
        }
        return created;
    }

    public async Task<DisburesmentVoucher> UpdateDisbursment(DisburesmentVoucher voucher)
    {
        return await httpClientHelper.Update<DisburesmentVoucher, DisburesmentVoucher>("api/Disburesment", voucher, true);
    }

    public async Task<DisburesmentVoucher> ApproveDisbursment(int Id)
    {
        return await httpClientHelper.Update<DisburesmentVoucher>($"api/Disburesment/Approve/{Id}", true);
    }

    public async Task<DisburesmentVoucher> PayDisbursment(int Id)
    {
        return await httpClientHelper.Update<DisburesmentVoucher>($"api/Disburesment/Pay/{Id}", true);
    }

    public async Task<DisburesmentVoucher> PostDisbursment(int Id)
    {
        return await httpClientHelper.Update<DisburesmentVoucher>($"api/Disburesment/Post/{Id}", true);
    }

    /// <summary>
    /// The server checks imported lines and returns the ones that can go on the voucher, with
    /// their accounts filled in.
    /// </summary>
    public async Task<List<PartnerItem>> ValidateItems(IEnumerable<PartnerItem> partnerItems)
    {
        return await httpClientHelper.Add<List<PartnerItem>, IEnumerable<PartnerItem>>("api/Disburesment/ValidateItems", partnerItems, true);
    }
}
