namespace EldeLin.Blazor.Shared.ViewModels
{
    /// <summary>
    /// A support ticket's timeline row as the conversation shows it: the status and a note made
    /// from the record (assignment, priority change, first response).
    /// </summary>
    public class SupportTicketTimelineV2
    {
        public int Id { get; set; }
        public int TimelineStatusId { get; set; }
        public string TimelineStatusName { get; set; }
        public string TimelineStatusForeignName { get; set; }
        public DateTime? CreationDate { get; set; }
        public string Note { get; set; }
    }
}
