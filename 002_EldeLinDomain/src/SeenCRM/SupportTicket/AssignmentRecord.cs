/*
 * Records an agent assigned to a ticket at one timeline entry, copying the agent's name and email
 * as text and carrying an IsTransferred flag.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace EldeLin.Domain.SeenCRM.SupportTicket;
public class AssignmentRecord
{
    public int Id { get; set; }
    public int AgentId { get; set; }
    public string? AgentName { get; set; }
    public string? AgentEmail { get; set; }
    public bool IsTransferred { get; set; }
    public int SupportTicketTimelineId { get; set; }
    public SupportTicketTimeline? AssignmentRecordTimeline { get; set; }
    public virtual SupportAgent? Agent { get; set; }
}
