/*
 * Wraps the e-commerce invoice and stock-update endpoints through the injected HttpClientHelper.
 * Each method builds a relative URL and returns the helper's deserialized result, or nothing in
 * the case of UpdateStatus. Invoice reads go to the EComInvoices routes, and the two stock-update
 * calls go to EComStockUpdate.
 */
using EldeLin.Blazor.Shared.ViewModels.ECommerce;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;

namespace EldeLin.Blazor.Shared.Services.ECommerce ;


public class EComInvoicesService
{
    private readonly HttpClientHelper httpClientHelper;

    public EComInvoicesService(HttpClientHelper httpClientHelper)
    {
        this.httpClientHelper = httpClientHelper;
    }


    
    public async Task<IEnumerable<EComInvoiceStatusView>> GetInvoiceStatuses()
    {
        return await httpClientHelper.Get<IEnumerable<EComInvoiceStatusView>>("api/EComInvoices/GetAllInvoiceStatuses");
    }


    /// <summary>
    /// StatusId becomes a route segment, and its default of 0 gives "AllInvoices/0?...". As with
    /// the homepage headers, a null SearchString is sent as an empty value.
    /// </summary>
    public async Task<PagedList<EComInvoiceHeaderView>> GetAllInvoices(PaginationParams paginationParams,int StatusId = 0)
    {
        return await httpClientHelper.Get<PagedList<EComInvoiceHeaderView>>($"api/EComInvoices/AllInvoices/{StatusId}?SearchString={Uri.EscapeDataString(paginationParams.SearchString ?? string.Empty)}&PageNumber={paginationParams.PageNumber}&PageSize={paginationParams.PageSize}");
    }


    public async Task<string> GetInvoice(string Barcode)
    {
        // Barcode is put into the query string as given, and the response body is read as a
        // string.
        return await httpClientHelper.Get<string>($"api/EComInvoices/EComA4Recipt?Barcode={Barcode}");
    }


    /// <summary>
    /// This call is a GET, yet it performs the update and returns the resulting history record.
    /// </summary>
    public async Task<EComStockUpdateHistoryView> PerformStockUpdate()
    {
        return await httpClientHelper.Get<EComStockUpdateHistoryView>($"api/EComStockUpdate/PerformStockUpdate");
    }


    public async Task UpdateStatus(UpdateStatusDto updateStatusDto)
    {
       // Uses the single-type Update overload, so no response body is read.
       await httpClientHelper.Update<UpdateStatusDto>("api/EComInvoices/status", updateStatusDto);
    }


    public async Task<bool> ShowStockUpdate()
    {
        return await httpClientHelper.Get<bool>($"api/EComStockUpdate/ShowStockUpdate");
    }
}
