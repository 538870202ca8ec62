/*
 * Carries one ledger account of a chart of accounts as a flat record: codes and names in two
 * languages, balance, currency, type and the link to its parent account by ParentId and
 * ParentCode. AccountChartTemplateVm inherits it unchanged, so any change here also reaches
 * template accounts.
 */
namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    public class AccountChartDto
    {
        public string AccountCode { get; set; }
        public string AccountName { get; set; }
        public string AccountName2 { get; set; }
        public decimal Balance { get; set; }
        public string BalanceAndCurrency { get; set; }
        /// <summary>
        /// Nullable int, while the AccountType enum it is read against is byte-sized, so comparing
        /// the two needs a cast.
        /// </summary>
        public int? AccountTypeId { get; set; }
        public string CodeAndName { get; set; }
        public string CodeAndName2 { get; set; }
        public int CurrencyId { get; set; }
        public string CurrencyName { get; set; }
        public decimal CurrencyRate { get; set; }
        public bool Expanded { get; set; }
        public bool HasTransaction { get; set; }
        public int Id { get; set; }
        public bool IsActive { get; set; }
        public bool IsDebitAccount { get; set; }
        public bool IsGroup { get; set; }
        public string ParentCode { get; set; }
        public int? ParentId { get; set; }
        public string Remarks { get; set; }
        public byte? RootAccountId { get; set; }
    }
}
