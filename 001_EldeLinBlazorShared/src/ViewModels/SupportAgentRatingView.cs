/*
 * One rating of a support agent on a ticket: the score given out of a possible total, with
 * feedback.
 */
namespace EldeLin.Blazor.Shared.ViewModels
{
    public class SupportAgentRatingView
    {
        public int Agentid { get; set; }
        public string AgentName { get; set; }
        public string Feedback { get; set; }
        public int Id { get; set; }
        public int? RatingGiven { get; set; }
        public int SupportTicketId { get; set; }
        public int TotalPossibleRating { get; set; }
        /// <summary>
        /// Every member is a value or a string, so edits to the copy leave the original as it was.
        /// </summary>
        public SupportAgentRatingView Clone() => (SupportAgentRatingView)MemberwiseClone();
    }
}
