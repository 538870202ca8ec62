/*
 * Names a ticket priority with a foreign name, and lists its tickets in a get-only list created
 * empty.
 */
namespace EldeLin.Domain.SeenCRM.SupportTicket;
public class SupportTicketPriorityStatus
{
    public byte Id { get; set; }
    public string? PriorityName { get; set; }
    public string? ForeignPriorityName { get; set; }
    public virtual ICollection<SupportTicket> SupportTickets { get; } = new List<SupportTicket>();

}
