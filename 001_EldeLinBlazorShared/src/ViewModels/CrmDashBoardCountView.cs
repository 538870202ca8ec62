namespace EldeLin.Blazor.Shared.ViewModels
{
    /// <summary>
    /// Holds the ticket counts shown on the CRM dashboard.
    /// </summary>
    public class CrmDashBoardCountView
    {
        public int ClosedTickets { get; set; }
        public int OpenTickets { get; set; }
        public int PendingTickets { get; set; }
        public int TotalLevelTicket { get; set; }
    }
}
