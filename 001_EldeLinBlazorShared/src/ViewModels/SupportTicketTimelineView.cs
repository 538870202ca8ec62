/*
 * One entry of a support ticket's timeline: its status, date and attachments, with assignment,
 * priority and comment records that may be left null.
 */
namespace EldeLin.Blazor.Shared.ViewModels
{
    public class SupportTicketTimelineView
    {
        public AssignmentRecordView AssignmentRecord { get; set; }
        /// <summary>
        /// Starts as an empty list, so a new entry has no null attachments.
        /// </summary>
        public List<AttachmentView> Attachments { get; set; } = new();
        public SupportTicketCommentView CommentRecord { get; set; }
        public DateTime? CreationDate { get; set; }
        public int Id { get; set; }
        public PriorityRecordView PriorityRecord { get; set; }
        public int SupportTicketid { get; set; }
        public string TimelineStatusForeignName { get; set; }
        public int TimelineStatusId { get; set; }
        public string TimelineStatusName { get; set; }
    }
}
