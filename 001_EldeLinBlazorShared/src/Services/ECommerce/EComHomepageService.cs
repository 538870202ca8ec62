/*
 * Wraps the e-commerce homepage endpoints for the client. Each method builds a relative URL,
 * passes it to the injected HttpClientHelper, and returns whatever that helper deserializes. Reads
 * go through Get, new headers through Add, and edits, ordinal swaps and header removal through
 * Update. The only state is the shared helper, so the calls can be made in any order.
 */
using EldeLin.Blazor.Shared.ViewModels.ECommerce;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.RequestDto;

namespace EldeLin.Blazor.Shared.Services.ECommerce ;


public class EComHomePageService
{
    /// <summary>
    /// Set once by the constructor and used by every method, so all requests share this helper's
    /// base address and error handling.
    /// </summary>
    private readonly HttpClientHelper httpClientHelper;

    public EComHomePageService(HttpClientHelper httpClientHelper)
    {
        this.httpClientHelper = httpClientHelper;
    }

    public async Task<IEnumerable<EComHomepageSectionsView>> GetEComHomepageSections()
    {
        return await httpClientHelper.Get<IEnumerable<EComHomepageSectionsView>>("api/EComHomepage/GetAllSections");
    }


    public async Task<int> GetNewOrderValue()
    {
       return await httpClientHelper.Get<int>($"api/EComHomepage/GetNewOrderValue");
    }


    public async Task<int> GetHeadersCount()
    {
       return await httpClientHelper.Get<int>($"api/EComHomepage/GetHeadersCount");
    }


    /// <summary>
    /// A null SearchString is sent as an empty value, so the parameter is always present. For
    /// example, PageNumber 2 and PageSize 10 end the URL with "&amp;PageNumber=2&amp;PageSize=10".
    /// </summary>
    public async Task<PagedList<EComHomepageHeadersView>> GetEComHomepageHeaders(PaginationParams paginationParams)
    {
        // The search text is escaped; the paging values are put into the query string as given.
        return await httpClientHelper.Get<PagedList<EComHomepageHeadersView>>($"api/EComHomepage/GetAllHeaders?SearchString={Uri.EscapeDataString(paginationParams.SearchString ?? string.Empty)}&PageNumber={paginationParams.PageNumber}&PageSize={paginationParams.PageSize}");
    }


    public async Task<EComHomepageHeadersView> AddnewHeader(EComHomepageHeadersView newHeader)
    {
        // The same view type is used for the request body and the response, so the caller gets
        // back the header as the server returns it.
        return await httpClientHelper.Add<EComHomepageHeadersView, EComHomepageHeadersView>("api/EComHomepage/AddHeader", newHeader);
    }


    public async Task<EComHomepageHeadersView> UpdateHeader(EComHomepageHeadersView Header)
    {
        return await httpClientHelper.Update<EComHomepageHeadersView, EComHomepageHeadersView>("api/EComHomepage/UpdateHeader", Header);
    }


    /// <summary>
    /// The request body is a HeadersOrderSwitchView, but the response is read as a single
    /// EComHomepageHeadersView.
    /// </summary>
    public async Task<EComHomepageHeadersView> SwitchFieldsOrder(HeadersOrderSwitchView switchdto)
    {
        return await httpClientHelper.Update<EComHomepageHeadersView, HeadersOrderSwitchView>($"api/EComHomepage/SwitchHeaderOrdinals", switchdto);
    }


    /// <summary>
    /// Removal goes through Update. The header's Id is placed in the route and the whole view is
    /// also sent as the body, so HeaderDto must not be null.
    /// </summary>
    public async Task<EComHomepageHeadersView> DeleteLocation(EComHomepageHeadersView HeaderDto)
    {
        return await httpClientHelper.Update<EComHomepageHeadersView, EComHomepageHeadersView>($"api/EComHomepage/DeleteHeader/{HeaderDto.Id}", HeaderDto);
    }
}
