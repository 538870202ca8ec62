/*
 * Names a reason for report retrieval and collects the history rows citing it; the constructor
 * creates that set empty, so it is never null on a new instance.
 */
using EldeLin.Domain.Entities;

namespace EldeLin.Domain.POSQuavoto.ReportRetrivalHistory;

public class ReportRetrivalRznType
{
    public ReportRetrivalRznType()
    {
        ReportRetrivalHistories = new HashSet<ReportRetrivalHistory>();
    }
    public int Id { get; set; }
    public string? ReasonName { get; set; }
    public virtual ICollection<ReportRetrivalHistory> ReportRetrivalHistories { get; set; }
}
