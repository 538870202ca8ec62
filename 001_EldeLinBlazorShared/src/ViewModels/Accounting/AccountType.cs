namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    /// <summary>
    /// Account types (AccountTypeId) of the ledger accounts the payment screens tell apart: cash
    /// funds, banks, trade receivables and supplier (advances and payables) accounts.
    /// </summary>
    public enum AccountType : byte
    {
        Cash = 1,
        Bank = 2,
        Trade = 3,
        Advances = 9
    }
}
