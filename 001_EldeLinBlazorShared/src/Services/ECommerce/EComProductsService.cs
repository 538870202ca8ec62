/*
 * Checks a location's price group and adds e-commerce products by calling the EComProducts
 * endpoints through the injected HttpClientHelper.
 */
using EldeLin.Blazor.Shared.ViewModels.ECommerce;
using EldeLin.Blazor.Shared.helper;


namespace EldeLin.Blazor.Shared.Services.ECommerce ;


public class EComProductsService
{
    private readonly HttpClientHelper httpClientHelper;

    public EComProductsService(HttpClientHelper httpClientHelper)
    {
        this.httpClientHelper = httpClientHelper;
    }


    public async Task<bool> CheckPriceGroup(int LocationId)
    {
        return await httpClientHelper.Get<bool>($"api/EComProducts/CheckPriceGroup/{LocationId}");
    }


    public async Task<bool> AddProduct(int Type, int CategoryId, string DateFrom, string DateTo,string Barcode, short TargetLocationId)
    {
        // No body is sent; every value goes into the route or the query string as given. For
        // example, Type 1 and TargetLocationId 5 give "AddEComProducts/1/5?CategoryId=...". The
        // boolean reply is returned.
        return await httpClientHelper.Update<bool>($"api/EComProducts/AddEComProducts/{Type}/{TargetLocationId}?CategoryId={CategoryId}&DateFrom={DateFrom}&DateTo={DateTo}&Barcode={Barcode}");
    }
}
