/*
 * Holds a support ticket: the raising user and company with copied names, category, type and
 * priority ids, an optional agent, subject and description, browser and OS names, closure and
 * escalation flags, and a tenant name. It links to its lookups, timeline entries, attachments,
 * agent and rating.
 */
using System.ComponentModel.DataAnnotations.Schema;
using EldeLin.Domain.Entities;

namespace EldeLin.Domain.SeenCRM.SupportTicket;
public class SupportTicket
{

    public int Id { get; set; }
    public int Userid { get; set; }
    public string? UserName { get; set; }
    public string? UserEmail { get; set; }
    public byte CompanyId { get; set; }
    public string? CompanyName { get; set; }
    public byte SupportCategoryId { get; set; }
    public byte SupportTypeId { get; set; }
    public byte SupportpriorityId { get; set; }
    public int? AgentId { get; set; }
    public string? Subject { get; set; }
    public string? Description { get; set; }
    public string? ReferenceId { get; set; }
    public string? BrowserName { get; set; }
    public string? OsName { get; set; }
    public bool IsClosedByAgent { get; set; }
    public bool IsEsculated { get; set; }
    /// <summary>
    /// An int kept apart from IsEsculated; nothing here keeps the two consistent.
    /// </summary>
    public int EsculationLevel { get; set; }
    public string TenantName { get; set; } = string.Empty;


    /// <summary>
    /// Category, Priority and Type are non-nullable in type but have no initializer, so they are
    /// null on a new ticket until set or loaded.
    /// </summary>
    public virtual SupportTicketCategoryStatus Category { get; set; }
    public virtual SupportTicketPriorityStatus Priority { get; set; }
    public virtual SupportTicketType Type { get; set; }
    public virtual ApplicationUserView? User { get; set; }
    /// <summary>
    /// TimeLine and Attachments also start null, so code must create each list before adding the
    /// first entry.
    /// </summary>
    public virtual List<SupportTicketTimeline> TimeLine { get; set; }
    public virtual List<Attachment> Attachments { get; set; }
    public virtual SupportAgent? Agent { get; set; }
    public virtual SupportAgentRating? AgentsRating { get; set; }
}
