/*
 * A payment template with an IsSupplier flag.
 */
namespace EldeLin.Blazor.Shared.ViewModels
{
    public class PaymentTemplateView
    {
        public byte Id { get; set; }
        public string PaymentTemplateName { get; set; }
        public bool IsSupplier { get; set; }
    }
}
