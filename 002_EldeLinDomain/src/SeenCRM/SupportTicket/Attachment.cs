/*
 * Stores one attachment path for a ticket, optionally tied to a comment by CommentId.
 */
namespace EldeLin.Domain.SeenCRM.SupportTicket;

public class Attachment
{
    public int Id { get; set; }
    public int SupportTicketId { get; set; }
    public int? CommentId { get; set; }
    public string? AttachmentPath { get; set; }
}
