/*
 * Holds one account row of a financial report, carrying the account's names, debit, credit and
 * balance amounts, and whether the row is a group.
 */
namespace EldeLin.Blazor.Shared.ViewModels.Accounting.Reports
{
    public class FinancialReportView
    {
        public string AccountCode { get; set; }
        public string AccountName { get; set; }
        public string AccountName2 { get; set; }
        public decimal Balance { get; set; }
        public string CodeAndName { get; set; }
        public decimal Credit { get; set; }
        public decimal Debit { get; set; }
        public int Id { get; set; }
        public bool IsGroup { get; set; }
        /// <summary>
        /// Stored as a byte, unlike the int Id of the account itself.
        /// </summary>
        public byte RootAccountId { get; set; }
    }
}
