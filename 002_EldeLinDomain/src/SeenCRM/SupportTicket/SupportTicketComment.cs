/*
 * Holds a ticket comment at one timeline entry: title, description, whether an agent wrote it, the
 * agent id and an attachment flag. CommentByAgent is a nullable bool, so it can be true, false or
 * unset.
 */
namespace EldeLin.Domain.SeenCRM.SupportTicket;
public class SupportTicketComment
{
    public int Id { get; set; }
    public string? Title { get; set; }
    public string? Description { get; set; }
    public bool? CommentByAgent { get; set; }
    public int? AgentId { get; set; }
    public int SupportTicketTimelineId { get; set; }
    public bool HasAttachment { get; set; }
    public virtual List<Attachment>? Attachments { get; set; }
    public SupportTicketTimeline? CommentRecordTimeline { get; set; }
    public SupportAgent? AgentInfo { get; set; }
}
