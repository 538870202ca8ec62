/*
 * Holds one assignment of a support ticket to an agent: agent details, the timeline entry, its
 * status and whether it was transferred.
 */
namespace EldeLin.Blazor.Shared.ViewModels
{
    public class AssignmentRecordView
    {
        public string AgentEmail { get; set; }
        public int AgentId { get; set; }
        public string AgentName { get; set; }
        public DateTime CreationDate { get; set; }
        public bool IsTransferred { get; set; }
        public int SupportTicketid { get; set; }
        public int SupportTicketTimelineId { get; set; }
        public int TimelineStatusId { get; set; }
    }
}
