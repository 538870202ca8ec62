/*
 * Holds a partner's debit, credit and account balance totals.
 */
namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    public class Statement
    {
        public decimal AccBalance { get; set; }
        public decimal Credit { get; set; }
        public decimal Debit { get; set; }
        public int PartnerId { get; set; }
    }
}
