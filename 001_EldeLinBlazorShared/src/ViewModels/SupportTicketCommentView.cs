/*
 * A comment on a support ticket's timeline entry: its title, text and attachments, and the agent
 * who wrote it, if any.
 */
namespace EldeLin.Blazor.Shared.ViewModels
{
    public class SupportTicketCommentView
    {
        public int? AgentId { get; set; }
        public string AgentName { get; set; }
        public List<AttachmentView> Attachments { get; set; }
        /// <summary>
        /// Nullable, so it can be true, false or left unset.
        /// </summary>
        public bool? CommentByAgent { get; set; }
        public string Description { get; set; }
        public bool HasAttachment { get; set; }
        public int Id { get; set; }
        public int SupportTicketTimelineId { get; set; }
        public string Title { get; set; }
    }
}
