/*
 * A payment term. Its template id, percent and period are nullable bytes, so each holds 0 to 255
 * or nothing.
 */
namespace EldeLin.Blazor.Shared.ViewModels
{
    public class PaymentTermView
    {
        public byte Id { get; set; }
        public byte? PaymentTermTemplateId { get; set; }
        public byte? PaymentPercent { get; set; }
        public string PaymentTermDescription { get; set; }
        public string PaymentTermName { get; set; }
        public byte? PaymentTermPeriod { get; set; }
    }
}
