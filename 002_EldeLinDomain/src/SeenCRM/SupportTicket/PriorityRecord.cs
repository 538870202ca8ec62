/*
 * Records a priority change on a ticket at one timeline entry: the agent, the old priority id and
 * the new one, both stored as bytes.
 */
namespace EldeLin.Domain.SeenCRM.SupportTicket;
public class PriorityRecord
{
    public int Id { get; set; }
    public int AgentId { get; set; }
    public int SupportTicketTimelineId { get; set; }
    public byte OldPriorityId { get; set; }
    public byte NewPriorityId { get; set; }
    public SupportTicketTimeline? PriorityRecordTimeline { get; set; }
    public virtual SupportAgent? Agent { get; set; }
}
