namespace EldeLin.Blazor.Shared.Enums
{
    /// <summary>
    /// The financial report a report template lays out (ReportTemplate.ReportTypeId).
    /// </summary>
    public enum ReportTemplateTypeEnum : byte
    {
        BalanceSheet = 1,
        IncomeStatement = 2,
        TBReport = 3,
    }
}
