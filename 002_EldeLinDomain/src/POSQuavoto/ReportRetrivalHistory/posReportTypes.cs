/*
 * Names a report type and collects its retrieval history rows, in a set created empty by the
 * constructor so new instances can take rows at once.
 */
using EldeLin.Domain.Entities;

namespace EldeLin.Domain.POSQuavoto.ReportRetrivalHistory;

public class PosReportTypes
{
    public PosReportTypes()
    {
        ReportRetrivalHistories = new HashSet<ReportRetrivalHistory>();
    }
    public int Id { get; set; }
    public string? ReportTypeName { get; set; }
    public virtual ICollection<ReportRetrivalHistory> ReportRetrivalHistories { get; set; }
}
