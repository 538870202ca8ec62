/*
 * Heads a printed report with transaction and entry dates, the printing user's id, shift and
 * location, and gathers its UserReconciliations lines. That collection is nullable and not created
 * here, so code must null-check it before adding a line.
 */
using EldeLin.Domain.Entities;

namespace EldeLin.Domain.POSQuavoto.Reports;
public class ReportHeader
{
    public int Id { get; set; }
    public DateTime TransactionDate { get; set; }
    public DateTime EntryDate { get; set; }
    public int PrintedBy { get; set; }
    public int ShiftId { get; set; } 
    public short LocationId { get; set; }
    // Navigation Properties
    public virtual ApplicationUserView? User { get; set; }

    public virtual ICollection<UserReconciliation>? UserReconciliations { get; set; }
}
