/*
 * Declares asynchronous payment term CRUD keyed by byte ids. TermHasTemplate answers a bool for a
 * byte PaymentTermTemplateId.
 */
using EldeLin.Blazor.Shared.ViewModels;

namespace EldeLin.Blazor.Shared.Services.Contracts
{
    public interface IPaymentTermService
    {
        Task<IEnumerable<PaymentTermView>> GetPaymentTerms();
        Task<PaymentTermView> GetPaymentTermById(byte id);
        Task<PaymentTermView> AddPaymentTerm(PaymentTermView paymentTermView);
        Task<PaymentTermView> UpdatePaymentTerm(PaymentTermView paymentTermView);
        Task DeletePaymentTermById(byte id);
        Task<bool> TermHasTemplate(byte PaymentTermTemplateId);
    }
}
