/*
 * Declares asynchronous tax operations. AddTax is overloaded with and without a nullable byte Id,
 * and GetTaxesForCompany takes a nullable byte CompanyId.
 */
using EldeLin.Blazor.Shared.ViewModels;

namespace EldeLin.Blazor.Shared.Services.Contracts
{
    public interface ITaxesService
    {
        Task<IEnumerable<TaxesView>> GetTaxes();
        Task<TaxesView> AddTax(TaxesView taxes,byte? Id);
        Task<TaxesView> AddTax(TaxesView taxes);
        Task<TaxesView> UpdateTax(TaxesView taxes);
        Task DeleteTax(byte id);
        Task<IEnumerable<TaxesView>> GetTaxesForCompany(byte? CompanyId);
    }
}
