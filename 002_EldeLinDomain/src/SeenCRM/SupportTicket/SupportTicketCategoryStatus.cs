/*
 * Names a ticket category with a foreign name, and lists its tickets in a get-only list created
 * empty.
 */
namespace EldeLin.Domain.SeenCRM.SupportTicket;
public class SupportTicketCategoryStatus
{
    public byte Id { get; set; }
    public string? SupportCategoryName { get; set; }
    public string? ForeignSupportCategoryName { get; set; }
    public virtual ICollection<SupportTicket> SupportTickets { get; } = new List<SupportTicket>();
}
