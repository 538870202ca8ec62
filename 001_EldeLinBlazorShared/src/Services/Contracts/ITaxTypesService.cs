/*
 * Declares asynchronous tax type CRUD keyed by byte ids. Add and update take a TaxTypesView, and
 * delete returns the TaxTypesView rather than a bare Task.
 */
using EldeLin.Blazor.Shared.ViewModels;

namespace EldeLin.Blazor.Shared.Services.Contracts
{
    public interface ITaxTypesService
    {
        Task<IEnumerable<TaxTypesView>> GetTaxTypes();
        Task<TaxTypesView> GetTaxType(byte id);
        Task<TaxTypesView> AddTaxTypes(TaxTypesView taxTypesView);
        Task<TaxTypesView> UpdateTaxTypes(TaxTypesView taxTypesView);
        Task<TaxTypesView> DeleteTaxType(byte id);
    }
}
