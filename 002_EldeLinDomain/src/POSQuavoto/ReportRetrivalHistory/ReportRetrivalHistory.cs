/*
 * Logs one retrieval of a report: its type, the user, the date, an optional free-text reason and
 * reason type, a shift association and an optional second user. User and UserAssociation both
 * reference ApplicationUserView, paired by name with UserId and UserAssociationId, so the two must
 * not be swapped.
 */
using EldeLin.Domain.Entities;

namespace EldeLin.Domain.POSQuavoto.ReportRetrivalHistory;

public class ReportRetrivalHistory
{
    public int Id { get; set; }
    public int ReportTypeid { get; set; }
    public int UserId { get; set; }
    public DateTime RetrivalDate { get; set; }
    public string? Reason { get; set; }
    public int? ReasonTypeid { get; set; }
    public int ShiftAssocationId { get; set; }
    public int? UserAssociationId { get; set; }
    public virtual ReportRetrivalRznType? ReasonType { get; set; }

    public virtual PosReportTypes? ReportType { get; set; }
    public virtual ApplicationUserView? User { get; set; }

    public virtual ApplicationUserView? UserAssociation { get; set; }

}
