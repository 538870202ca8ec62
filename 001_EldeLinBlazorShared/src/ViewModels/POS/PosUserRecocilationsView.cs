/*
 * Holds one reconciliation row: a user, a payment type, a date and an amount.
 */
namespace EldeLin.Blazor.Shared.ViewModels.POS
{
    public class PosUserRecocilationsView
    {
        public string UserName { get; set; }=string.Empty;
        public string PaymentTypeName { get; set; }=string.Empty;
        public DateTime Date { get; set; }
        public double Amount { get; set; }
    }
}
