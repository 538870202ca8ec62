namespace EldeLin.Blazor.Shared.ViewModels.Accounting.Reports
{
    /// <summary>
    /// A line of the cash flow statement template: a header or a line summing its accounts, and
    /// its amount once the statement is run for a period.
    /// </summary>
    public class CashFlowStatement
    {
        public short Id { get; set; }
        public string CashFlowDescription { get; set; }
        public string CashFlowDescriptionForeign { get; set; }
        public byte CashFlowBalanceTypeId { get; set; }
        public string CashFlowBalanceTypeName { get; set; }
        public short? ParentId { get; set; }
        public bool IsHeader { get; set; }
        public bool IsDebit { get; set; }
        public bool IsNetIncome { get; set; }
        public decimal Amount { get; set; }
        public List<CashFlowStatementsAccount> CashFlowStatementsAccounts { get; set; } = new List<CashFlowStatementsAccount>();
    }

    public class CashFlowStatementsAccount
    {
        public int AccountId { get; set; }
        public string AccountName { get; set; }
    }

    /// <summary>How a cash flow line takes its accounts' balances.</summary>
    public class CashFlowBalanceType
    {
        public byte Id { get; set; }
        public string CashFlowTypeDescription { get; set; }
    }

    /// <summary>An account as the statement templates list it to pick from.</summary>
    public class AccountCombo
    {
        public int Id { get; set; }
        public string AccountName { get; set; }
    }
}
