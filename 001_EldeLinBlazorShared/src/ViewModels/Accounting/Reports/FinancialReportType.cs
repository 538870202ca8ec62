namespace EldeLin.Blazor.Shared.ViewModels.Accounting.Reports
{
    /// <summary>
    /// The statement the financial report page draws: its report type id on the server.
    /// </summary>
    public enum FinancialReportType : byte
    {
        BalanceSheet = 1,
        IncomeStatement = 2,
    }
}
