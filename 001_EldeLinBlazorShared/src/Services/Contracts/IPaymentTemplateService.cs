/*
 * Declares asynchronous payment template operations keyed by byte ids. Listing and adding take an
 * IsSupplier bool, which get-by-id, update and delete do not take.
 */
using EldeLin.Blazor.Shared.ViewModels;

namespace EldeLin.Blazor.Shared.Services.Contracts
{
    public interface IPaymentTemplateService
    {
        Task<IEnumerable<PaymentTemplateView>> GetAllPaymentTemplate(bool IsSupplier);
        Task<PaymentTemplateView> GetPaymentTemplateById(byte id);
        Task<PaymentTemplateView> AddPaymentTemplate(PaymentTemplateView paymentTemplateView, bool IsSupplier);
        Task<PaymentTemplateView> UpdatePaymentTemplate(PaymentTemplateView paymentTemplateView);
        Task DeletePaymentTemplateById(byte id);
    }
}
