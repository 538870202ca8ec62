/*
 * Names a ticket type with a foreign name, and lists its tickets in a get-only list created empty.
 */
namespace EldeLin.Domain.SeenCRM.SupportTicket;
public class SupportTicketType
{
    public byte Id { get; set; }
    public string? TicketTypeName { get; set; }
    public string? ForeignTicketTypeName { get; set; }
    public virtual ICollection<SupportTicket> SupportTickets { get; } = new List<SupportTicket>();
}
