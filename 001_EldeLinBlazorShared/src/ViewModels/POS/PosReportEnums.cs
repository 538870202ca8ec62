namespace EldeLin.Blazor.Shared.ViewModels.POS
{
    /// <summary>
    /// What a POS report is filtered by.
    /// </summary>
    public enum POSReportFilterBys : byte
    {
        DateRange = 1
    }

    /// <summary>
    /// Second-level filter of a POS report.
    /// </summary>
    public enum POSSubReportFilterBys : byte
    {
        NoFilter = 0
    }

    /// <summary>
    /// The kinds of POS sales report.
    /// </summary>
    public enum POSReports : byte
    {
        Summary = 1
    }
}
