namespace EldeLin.Blazor.Shared.ViewModels.Accounting.Reports
{
    /// <summary>
    /// The statement the financial report page draws; the page's parameter left unset (0) draws
    /// the balance sheet.
    /// </summary>
    public enum FinancialReportType : byte
    {
        BalanceSheet = 0,
        IncomeStatement = 1,
    }
}
