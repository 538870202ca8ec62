/*
 * A priority change on a support ticket: old and new priority ids, the agent, and the timeline
 * entry and its status.
 */
namespace EldeLin.Blazor.Shared.ViewModels
{
    public class PriorityRecordView
    {
        public int AgentId { get; set; }
        public string AgentName { get; set; }
        public int Id { get; set; }
        public byte NewPriorityId { get; set; }
        public byte OldPriorityId { get; set; }
        public int SupportTicketid { get; set; }
        public int SupportTicketTimelineId { get; set; }
        public int TimelineStatusId { get; set; }
    }
}
