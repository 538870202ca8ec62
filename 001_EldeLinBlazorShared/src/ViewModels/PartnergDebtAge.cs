/*
 * One partner's debt split into age buckets, with a transaction count and amount. DebtAmount is
 * stored as given, not summed from the buckets here.
 */
namespace EldeLin.Blazor.Shared.ViewModels
{
    public class PartnergDebtAge
    {
        public int PartnerId { get; set; }
        public string PartnerName { get; set; }
        public double DebtAmount { get; set; }
        public double Debt30 { get; set; }
        public double Debt60 { get; set; }
        public double Debt90 { get; set; }
        public double Debt91 { get; set; }
        public int Transactions { get; set; }
        public double TransactionsAmount { get; set; }
    }
}
