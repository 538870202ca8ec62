/*
 * Declares asynchronous supplier operations: CRUD over SupplierDto keyed by int id, a check that
 * reports a bool for a byte payment template id, and supplier currency links keyed by an int
 * PartnerId and a byte CurrencyId.
 */
using EldeLin.Blazor.Shared.ViewModels.Accounting;

namespace EldeLin.Blazor.Shared.Services.AccountingServices.Contracts
{
    public interface ISupplierService
    {
        Task<IEnumerable<SupplierDto>> GetSuppliers();
        Task<SupplierDto> GetSupplier(int id);
        Task<SupplierDto> AddSupplier(SupplierDto Supplier);
        Task<SupplierDto> UpdateSupplier(SupplierDto Supplier);
        /// <summary>
        /// Deletion returns a SupplierActionResponseView rather than a bare Task, so callers
        /// receive a response object to inspect.
        /// </summary>
        Task<SupplierActionResponseView> DeleteSupplier(int id);
        Task<bool> SupplierHasTemplate(byte PaymentTemplateId);
        Task<PartnerCurrencyDto> AddSupplierCurrency(int PartnerId, byte CurrencyId);
        Task DeleteSupplierCurrency(int PartnerId, byte CurrencyId);
        Task<IEnumerable<PartnerCurrencyDto>> GetSupplierCurrencies(int PartnerId);
    }
}
