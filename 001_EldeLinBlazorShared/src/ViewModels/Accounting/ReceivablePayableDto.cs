namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    /// <summary>
    /// A ledger account offered in the account pickers (receivable, payable, cash, tax accounts).
    /// </summary>
    public class ReceivablePayableDto
    {
        public int Id { get; set; }
        public string AccountName { get; set; }
    }
}
