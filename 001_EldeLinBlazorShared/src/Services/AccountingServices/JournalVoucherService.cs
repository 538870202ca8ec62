/*
 * Client for the journal-voucher endpoints: paged and single reads, print output, reverse links,
 * detail search, create, update, post, unpost, reverse, delete and validation. Its one piece of
 * state is the VoucherCount cache. GetVoucherCount loads it lazily, and CreateVoucher and
 * DeleteVoucher then adjust it locally so the count and id list follow changes without a refetch.
 * Those adjustments happen only after the cache has been loaded; before that they are skipped.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.ViewModels.ResponseDtos;

namespace EldeLin.Blazor.Shared.Services.AccountingServices;

public class JournalVoucherService
{
    private readonly HttpClientHelper httpClientHelper;
    /// <summary>
    /// Cached count and id list; null means they are not loaded yet.
    /// </summary>
    public ListCount VoucherCount { get; set; }
    public JournalVoucherService(HttpClientHelper httpClientHelper)
    {
        this.httpClientHelper = httpClientHelper;
    }
    public async Task<ListCount> GetVoucherCount()
    {
        if (VoucherCount == null)
        {
            VoucherCount = await httpClientHelper.Get<ListCount>("api/Voucher/VoucherCount",true);
        }
        return VoucherCount;
    }
    public async Task<PagedList<VoucherHeader>> GetVoucherHeaders(PaginationParams Params)
    {
        return await httpClientHelper.Get<PagedList<VoucherHeader>>($"api/Voucher?SearchString={Uri.EscapeDataString(Params.SearchString ?? string.Empty)}&PageNumber={Params.PageNumber}&PageSize={Params.PageSize}",true);
    }
    public async Task<VoucherHeader> GetVoucherHeader(int Id)
    {
        return await httpClientHelper.Get<VoucherHeader>($"api/Voucher/{Id}",true);
    }
    public async Task<IEnumerable<VoucherCode>> GetReverseVouchers(int Id)
    {
        return await httpClientHelper.Get<IEnumerable<VoucherCode>>($"api/Voucher/{Id}/ReverseVouchers",true);
    }
    /// <summary>
    /// This overload is chosen when a second argument is passed, and it returns the response as a
    /// string. A null IsPrint puts an empty IsPrint value in the query.
    /// </summary>
    public async Task<string> GetVoucherHeader(int Id,bool? IsPrint=false)
    {
        return await httpClientHelper.Get<string>($"api/Voucher/{Id}?IsPrint={IsPrint}",true);
    }
    public async Task<IEnumerable<VoucherDetail>> GetVoucherDetails(string SearchString)
    {
        return await httpClientHelper.Get<IEnumerable<VoucherDetail>>("api/Voucher/VoucherDetails?SearchString=" + Uri.EscapeDataString(SearchString ?? string.Empty),true);
    }
    /// <summary>
    /// After the server returns the saved voucher, its Id is appended to the cached list and the
    /// count goes up by one.
    /// </summary>
    public async Task<VoucherHeader> CreateVoucher(VoucherHeader  voucherHeader)
    {
        var voucher = await httpClientHelper.Add<VoucherHeader, VoucherHeader>("api/Voucher", voucherHeader,true);

        if (VoucherCount != null)
        {
            VoucherCount.count++;
            VoucherCount.ints.Add(voucher.Id);
        }

        return voucher;
    }
    public async Task<VoucherHeader> UpdateVoucher(VoucherHeader voucherHeader)
    {
        return await httpClientHelper.Update<VoucherHeader, VoucherHeader>("api/Voucher", voucherHeader,true);
    }
    public async Task<VoucherHeader> PostVoucher(int Id)
    {
        return await httpClientHelper.Update<VoucherHeader>($"api/Voucher/Post/{Id}",true);
    }
    public async Task<VoucherHeader> UnPostVoucher(int Id)
    {
        return await httpClientHelper.Update<VoucherHeader>($"api/Voucher/UnPost/{Id}",true);
    }
    public async Task<VoucherHeader> ReverseVoucher(int Id)
    {
        return await httpClientHelper.Update<VoucherHeader>($"api/Voucher/Reverse/{Id}",true);
    }
    /// <summary>
    /// A null Reason sends an empty value. Afterwards the cached count drops by one and every copy
    /// of Id is removed from the cached list.
    /// </summary>
    public async Task<VoucherHeader> DeleteVoucher(int Id,string Reason=null)
    {
       var voucher = await httpClientHelper.Delete<VoucherHeader>($"api/Voucher/{Id}?Reason={Reason}",true);

        if (VoucherCount != null)
        {
            VoucherCount.count--;

            VoucherCount.ints.RemoveAll(I => I == Id);
        }

        return voucher;
    }
    public async Task<IEnumerable<DocumentBranchType>> GetBranchTypes(byte Id)
    {
        return await httpClientHelper.Get<IEnumerable<DocumentBranchType>>($"api/Voucher/VoucherTypes?DocumentTypeId={Id}",true);
    }
    /// <summary>
    /// The ids are sent as repeated voucherIds parameters built by GetIdsString.
    /// </summary>
    public async Task<IEnumerable<VoucherItem>> GetItemsBatch(IEnumerable<int> ids)
    {
        return await httpClientHelper.Get<IEnumerable<VoucherItem>>("api/Voucher/BatchItems?" + GetIdsString(ids),true);
    }
    public async Task<IEnumerable<VoucherDetail>> ValidateDetails(IEnumerable<VoucherDetail> voucherDetails)
    {
        return await httpClientHelper.Add<IEnumerable<VoucherDetail>, IEnumerable<VoucherDetail>>("api/Voucher/Validate", voucherDetails,true);
    }
    /// <summary>
    /// Joins ids as voucherIds=N pairs separated by &amp;, with no trailing separator. For example,
    /// ids 4 and 9 give "voucherIds=4&amp;voucherIds=9", and an empty sequence gives "". The last
    /// item is found by comparing its index with ids.Count().
    /// </summary>
    string GetIdsString(IEnumerable<int> ids)
    {
        var text = "";
        foreach (var prop in ids.Select((id, i) => new { id = id, i = i }))
        {
            if (prop.i == ids.Count() - 1)
            {
                text = text + "voucherIds=" + prop.id;
            }
            else
            {
                text = text + "voucherIds=" + prop.id + "&";
            }
        }
        return text;
    }
}
