using System.ComponentModel.DataAnnotations.Schema;

namespace EldeLin.Domain.SeenCRM.SupportTicket;
/// <summary>
/// One agent assignment event, attached to a single timeline entry through SupportTicketTimelineId.
/// </summary>
public class AssignmentRecord
{
    /// <summary>
    /// Byte keys cap this table at 255 rows; widen the type before data grows.
    /// </summary>
    public byte Id { get; set; }
    public int AgentId { get; set; }
    public string? AgentName { get; set; }
    public string? AgentEmail { get; set; }
    public bool IsTransferred { get; set; }
    public byte SupportTicketTimelineId { get; set; }
    public SupportTicketTimeline? AssignmentRecordTimeline { get; set; }
    public virtual SupportAgent? Agent { get; set; }
}
