using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels;

namespace EldeLin.Blazor.Shared.Services.CRMServices
{
    /// <summary>
    /// Client for api/SupportTicket: tickets, their timeline (status changes and comments) and the
    /// lookups the ticket screens use.
    /// </summary>
    public class SupportTicketService
    {
        // Timeline status ids as the ticket screens read them.
        private const int Assigned = 3;
        private const int Forwarded = 5;
        private const int Closed = 7;

        private readonly HttpClientHelper httpClientHelper;

        public SupportTicketService(HttpClientHelper httpClientHelper)
        {
            this.httpClientHelper = httpClientHelper;
        }

        public async Task<SupportTicketView> GetSupportTicket(int Id)
        {
            return await httpClientHelper.Get<SupportTicketView>($"api/SupportTicket/{Id}", true);
        }

        /// <summary>
        /// Opens a ticket; the reply carries its id and reference number.
        /// </summary>
        public async Task<SupportTicketView> AddSupportTicket(SupportTicketView ticket)
        {
            return await httpClientHelper.Add<SupportTicketView, SupportTicketView>("api/SupportTicket", ticket, true);
        }

        /// <summary>
        /// Adds a timeline record and returns the whole ticket as it now stands.
        /// </summary>
        public async Task<SupportTicketView> AddSupportTicketTimeline(SupportTicketTimelineView timeline)
        {
            return await httpClientHelper.Add<SupportTicketView, SupportTicketTimelineView>("api/SupportTicket/Timeline", timeline, true);
        }

        /// <summary>
        /// Adds a timeline record and returns only that record.
        /// </summary>
        public async Task<SupportTicketTimelineView> AddSupportTicketTimelineV2(SupportTicketTimelineView timeline)
        {
            return await httpClientHelper.Add<SupportTicketTimelineView, SupportTicketTimelineView>("api/SupportTicket/Timeline/V2", timeline, true);
        }

        public async Task<SupportAgentRatingView> AddAgentRating(SupportAgentRatingView rating)
        {
            return await httpClientHelper.Add<SupportAgentRatingView, SupportAgentRatingView>("api/SupportTicket/AgentRating", rating, true);
        }

        public async Task<CrmDashBoardCountView> GetCardsData()
        {
            return await httpClientHelper.Get<CrmDashBoardCountView>("api/SupportTicket/Cards", true);
        }

        public async Task<List<SupportTicketCategoryStatusView>> GetCategoryStatuses()
        {
            return await httpClientHelper.Get<List<SupportTicketCategoryStatusView>>("api/SupportTicket/Categories", true);
        }

        public async Task<List<SupportTicketPriorityStatusView>> GetPriorityStatus()
        {
            return await httpClientHelper.Get<List<SupportTicketPriorityStatusView>>("api/SupportTicket/Priorities", true);
        }

        public async Task<List<SupportTicketTypeView>> GetSupportTicketTypes()
        {
            return await httpClientHelper.Get<List<SupportTicketTypeView>>("api/SupportTicket/Types", true);
        }

        public async Task<List<TimeLineStatusView>> GetTimelineStatuses()
        {
            return await httpClientHelper.Get<List<TimeLineStatusView>>("api/SupportTicket/TimelineStatuses", true);
        }

        /// <summary>
        /// The ticket's state from its latest status record (comments and priority changes leave
        /// it as it was): "Closed", "Forwarded", "Assigned" or "Unassigned", with the inline colour
        /// style it is shown in. Status is the dictionary key of the label.
        /// </summary>
        public TicketStatusView CheckTicketStatus(SupportTicketView ticket)
        {
            var last = ticket?.TimeLine?
                .Where(v => v.TimelineStatusId == Assigned || v.TimelineStatusId == Forwarded || v.TimelineStatusId == Closed)
                .LastOrDefault()?.TimelineStatusId;
            return last switch
            {
                Closed => new TicketStatusView { Status = "Closed", Color = "color: #6c757d;" },
                Forwarded => new TicketStatusView { Status = "Forwarded", Color = "color: #fd7e14;" },
                Assigned => new TicketStatusView { Status = "Assigned", Color = "color: #0d6efd;" },
                _ => new TicketStatusView { Status = "Unassigned", Color = "color: #198754;" },
            };
        }
    }
}
