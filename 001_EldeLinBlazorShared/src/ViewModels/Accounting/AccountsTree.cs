/*
 * One node of the accounts tree, carrying an account's code, names, path, balance and flags. It
 * links to its parent through a nullable ParentId. It also carries the screen's state for whether
 * the node is expanded or selected. Every value is set from outside.
 */
namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    public class AccountsTree
    {
        public string AccountCode { get; set; }
        public string AccountName { get; set; }
        public string AccountName2 { get; set; }
        public string AccountPath { get; set; }
        public decimal Balance { get; set; }
        public string BalanceAndCurrency { get; set; }
        public string CodeAndName { get; set; }
        public string CodeAndName2 { get; set; }
        public bool Expanded { get; set; }
        public bool HasTransaction { get; set; }
        public int Id { get; set; }
        public bool IsDebitAccount { get; set; }
        public bool IsGroup { get; set; }
        public int? ParentId { get; set; }
        public string Remarks { get; set; }
        public byte? RootAccountId { get; set; }
        public bool Selected { get; set; }
    }
}
