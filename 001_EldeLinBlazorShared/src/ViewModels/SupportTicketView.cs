/*
 * A support ticket with what its screens show: subject and description, the user and company, the
 * assigned agent and their rating, the category, priority and type each by id with two names,
 * escalation, the client's browser and OS, and its timelines and attachments.
 */
namespace EldeLin.Blazor.Shared.ViewModels
{
    public class SupportTicketView
    {
        public int AgentId { get; set; }
        public SupportAgentView AgentInfo { get; set; }
        public SupportAgentRatingView AgentsRating { get; set; }
        /// <summary>
        /// This list, CommentsTimeLine and TimeLine all start empty, so a new ticket has no null
        /// lists.
        /// </summary>
        public List<AttachmentView> Attachments { get; set; } = new List<AttachmentView>();
        public string BrowserName { get; set; }
        public List<SupportTicketTimelineView> CommentsTimeLine { get; set; } = new List<SupportTicketTimelineView>();
        public string CompanyName { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Escalation level as a number, kept apart from the IsEsculated flag.
        /// </summary>
        public int EsculationLevel { get; set; }
        public int Id { get; set; }
        public bool IsEsculated { get; set; }
        public string OsName { get; set; }
        public string ReferenceId { get; set; }
        public string Subject { get; set; }
        public string SupportCategoryForeignName { get; set; }
        public byte SupportCategoryId { get; set; }
        public string SupportCategoryName { get; set; }
        public string SupportpriorityForeignName { get; set; }
        public byte SupportpriorityId { get; set; }
        public string SupportpriorityName { get; set; }
        public string SupportTypeForeignName { get; set; }
        public byte SupportTypeId { get; set; }
        public string SupportTypeName { get; set; }
        public string TenantName { get; set; }
        public List<SupportTicketTimelineView> TimeLine { get; set; } = new List<SupportTicketTimelineView>();
        public string UserEmail { get; set; }
        public int Userid { get; set; }
        public string UserName { get; set; }
    }
}
