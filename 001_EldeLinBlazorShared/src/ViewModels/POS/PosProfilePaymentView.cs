/*
 * A payment type linked to a POS profile. Clone copies all its fields, which are values and
 * strings.
 */
namespace EldeLin.Blazor.Shared.ViewModels.POS
{
    public class PosProfilePaymentView
    {
        public PosProfilePaymentView Clone() => (PosProfilePaymentView)MemberwiseClone();
        public int PaymentTypeId { get; set; }
        public string PaymentTypeName { get; set; }
        public int PosProfileId { get; set; }
    }
}
