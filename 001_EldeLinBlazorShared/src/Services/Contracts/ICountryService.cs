/*
 * Declares asynchronous country listing, add, update and delete keyed by byte ids; Delete returns
 * a plain object.
 */
using EldeLin.Blazor.Shared.ViewModels;

namespace EldeLin.Blazor.Shared.Services.Contracts
{
    public interface ICountryService
    {
        Task<IEnumerable<CountryView>> GetCountries();
        Task<CountryView> Add(CountryView CountryView);
        Task<object> Delete(byte id);
        Task<CountryView> Update(byte id, CountryView CountryView);
    }
}
