/*
 * Declares asynchronous tax scope CRUD keyed by byte ids. Add and update take a TaxScopesView
 * parameter named taxTypesView, and delete returns a TaxScopesView.
 */
using EldeLin.Blazor.Shared.ViewModels;

namespace EldeLin.Blazor.Shared.Services.Contracts
{
    public interface ITaxScopesService
    {
        Task<IEnumerable<TaxScopesView>> GetTaxScopes();
        Task<TaxScopesView> GetTaxScope(byte id);
        Task<TaxScopesView> AddTaxScope(TaxScopesView taxTypesView);
        Task<TaxScopesView> UpdateTaxScope(TaxScopesView taxTypesView);
        Task<TaxScopesView> DeleteTaxScope(byte id);
    }
}
