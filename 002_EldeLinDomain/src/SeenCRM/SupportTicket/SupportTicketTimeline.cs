/*
 * Marks one event on a ticket with a status id and an optional creation date. At most one
 * assignment record, one priority record and one comment record can hang off each entry, each as a
 * single optional reference.
 */
namespace EldeLin.Domain.SeenCRM.SupportTicket;
public class SupportTicketTimeline
{
    public int Id { get; set; }
    public int SupportTicketid { get; set; }
    public byte TimelineStatusId { get; set; }
    public DateTime? CreationDate { get; set; }
    public virtual TimeLineStatus? TimelineStatus { get; set; }

    public virtual AssignmentRecord? AssignmentRecord { get; set; }
    public virtual PriorityRecord? PriorityRecord { get; set; }
    public virtual SupportTicketComment? CommentRecord { get; set; }
}
