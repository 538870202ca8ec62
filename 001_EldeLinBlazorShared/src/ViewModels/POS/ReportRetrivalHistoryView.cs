/*
 * Holds one record of a report being retrieved: report, user, optional reason and reason type,
 * shift association and optional associated user.
 */
namespace EldeLin.Blazor.Shared.ViewModels.POS
{
    public class ReportRetrivalHistoryView
    {
        public int Id { get; set; }
        public int ReportTypeid { get; set; }
        public string ReportName { get; set; }
        public int UserId { get; set; }
        public string UserName { get; set; }
        public string? Reason { get; set; }
        public int? ReasonTypeid { get; set; }
        public string? ReasonTypeName { get; set; }
        /// <summary>
        /// RetrivalDate defaults to the local time at which the object is created.
        /// </summary>
        public DateTime RetrivalDate { get; set; } = DateTime.Now;
        public int ShiftAssocationId { get; set; }
        public int? UserAssociationId { get; set; }
        public string? UserAssociationName { get; set; }
    }
}
