/*
 * Records one user's session within a shift and shift user, with a ConnectionString text and
 * optional start and end dates. ConnectionString defaults to empty rather than null, while both
 * dates stay null until set.
 */
using EldeLin.Domain.Entities;

namespace EldeLin.Domain.POSQuavoto.Shifts;
public class PosUserSession
{
    public int Id { get; set; }
    public int UserId { get; set; }
    public int ShiftId { get; set; }
    public int ShiftUserId { get; set; }
    public string ConnectionString { get; set; } = string.Empty;
    public DateTime? StartDate { get; set; }
    public DateTime? EndDate { get; set; }

    public virtual Shift? Shift { get; set; }
    public virtual ShiftUser? ShiftUser { get; set; }
    public virtual ApplicationUserView? User { get; set; }
}
