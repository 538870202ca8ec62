/*
 * Names a timeline status by byte Id with a foreign name, and gathers the timeline entries using
 * it in a set the constructor creates empty.
 */
namespace EldeLin.Domain.SeenCRM.SupportTicket;

public class TimeLineStatus
{
    public TimeLineStatus()
    {
        SupportTicketTimelines = new HashSet<SupportTicketTimeline>();
    }
    public byte Id { get; set; }
    public string? TimeLineName { get; set; }
    public string? ForeignTimelineName { get; set; }

    public virtual ICollection<SupportTicketTimeline> SupportTicketTimelines { get; set; }
}
