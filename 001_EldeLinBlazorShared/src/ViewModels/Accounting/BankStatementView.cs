/*
 * A bank account's balance shown next to its uncleared balance.
 */
namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    public class BankStatementView
    {
        public decimal Balance { get; set; }
        public short? BankAccountId { get; set; }
        public decimal UnClearedBalance { get; set; }
    }
}
