/*
 * Holds one trial balance row: an account's debit and credit amounts in the opening, current and
 * closing columns, plus whether the row is a group.
 */
namespace EldeLin.Blazor.Shared.ViewModels.Accounting.Reports
{
    public class TrialBalanceView
    {
        public int Id { get; set; }
        public string AccountName { get; set; }
        public string AccountName2 { get; set; }
        public string CodeAndName { get; set; }
        public decimal CreditClosing { get; set; }
        public decimal CreditCurrent { get; set; }
        public decimal CreditOpening { get; set; }
        public decimal DebitClosing { get; set; }
        public decimal DebitCurrent { get; set; }
        public decimal DebitOpening { get; set; }
        /// <summary>
        /// Group rows are skipped when TrialBalanceViewModel adds up the column totals.
        /// </summary>
        public bool IsGroup { get; set; }
    }
}
