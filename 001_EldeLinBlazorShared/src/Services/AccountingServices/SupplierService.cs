/*
 * Manages suppliers through api/Supplier, and the currencies each supplier trades in through the
 * nested Currencies route. Supplier updates use the supplier's own Id, and deletion returns a
 * response view from the server. Currency links are added and removed by partner id and currency
 * id alone, with no body object passed.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.AccountingServices.Contracts;
using EldeLin.Blazor.Shared.ViewModels.Accounting;

namespace EldeLin.Blazor.Shared.Services.AccountingServices;

/// <summary>
/// Client for api/Supplier: suppliers and the currencies they trade in.
/// </summary>
public class SupplierService : ISupplierService
{
    private readonly HttpClientHelper httpClientHelper;

    public SupplierService(HttpClientHelper httpClientHelper)
    {
        this.httpClientHelper = httpClientHelper;
    }

    public async Task<IEnumerable<SupplierDto>> GetSuppliers()
    {
        return await httpClientHelper.Get<IEnumerable<SupplierDto>>("api/Supplier", true);
    }

    public async Task<SupplierDto> GetSupplier(int id)
    {
        return await httpClientHelper.Get<SupplierDto>($"api/Supplier/{id}", true);
    }

    public async Task<SupplierDto> AddSupplier(SupplierDto Supplier)
    {
        return await httpClientHelper.Add<SupplierDto, SupplierDto>("api/Supplier", Supplier, true);
    }

    public async Task<SupplierDto> UpdateSupplier(SupplierDto Supplier)
    {
        return await httpClientHelper.Update<SupplierDto, SupplierDto>($"api/Supplier/{Supplier.Id}", Supplier, true);
    }

    public async Task<SupplierActionResponseView> DeleteSupplier(int id)
    {
        // Unlike DeleteSupplierCurrency, this returns the server's SupplierActionResponseView, so
        // the caller can read the outcome.
        return await httpClientHelper.Delete<SupplierActionResponseView>($"api/Supplier/{id}", true);
    }

    public async Task<bool> SupplierHasTemplate(byte PaymentTemplateId)
    {
        // The template id is a byte, so only values from 0 to 255 can be asked about.
        return await httpClientHelper.Get<bool>($"api/Supplier/HasTemplate/{PaymentTemplateId}", true);
    }

    public async Task<PartnerCurrencyDto> AddSupplierCurrency(int PartnerId, byte CurrencyId)
    {
        // The partner and the currency are both in the route, so adding the same pair twice sends
        // an identical request.
        return await httpClientHelper.Add<PartnerCurrencyDto>($"api/Supplier/{PartnerId}/Currencies/{CurrencyId}", true);
    }

    public async Task DeleteSupplierCurrency(int PartnerId, byte CurrencyId)
    {
        await httpClientHelper.Delete($"api/Supplier/{PartnerId}/Currencies/{CurrencyId}", true);
    }

    public async Task<IEnumerable<PartnerCurrencyDto>> GetSupplierCurrencies(int PartnerId)
    {
        return await httpClientHelper.Get<IEnumerable<PartnerCurrencyDto>>($"api/Supplier/{PartnerId}/Currencies", true);
    }
}
