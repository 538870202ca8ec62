/*
 * Stores one agent rating on a ticket; RatingGiven stays null until given and is read against
 * TotalPossibleRating, so 4 with a total of 5 is four out of five.
 */
namespace EldeLin.Domain.SeenCRM.SupportTicket;
public class SupportAgentRating
{
    public int Id { get; set; }
    public int SupportTicketId { get; set; }
    public int Agentid { get; set; }
    public int? RatingGiven { get; set; }
    public int TotalPossibleRating { get; set; }
    public string? Feedback { get; set; }
    public virtual SupportAgent? Agent { get; set; }
}
