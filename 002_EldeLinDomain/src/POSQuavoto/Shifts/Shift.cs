/*
 * Represents a shift opened under a POS profile, with its start date, a closed flag and an
 * optional inventory id, and gathers the shift users, user sessions, live invoices and archived
 * invoices tied to it. Those four collections are get-only and created empty, so code adds to them
 * rather than replacing them.
 */
using EldeLin.Domain.POSQuavoto.ArchivedInvoices;
using EldeLin.Domain.POSQuavoto.Invoices;
using EldeLin.Domain.POSQuavoto.Profiles;

namespace EldeLin.Domain.POSQuavoto.Shifts;
public class Shift
{
    public int Id { get; set; }
    public DateTime StartingDate { get; set; }
    public bool IsClosed { get; set; }
    public short PosProfileId { get; set; }
    public int? PosInventoryId { get; set; }

    public virtual PosProfile? PosProfile { get; set; }
    /// <summary>
    /// Typed as List rather than ICollection, so it also allows index access.
    /// </summary>
    public virtual List<ShiftUser> ShiftUsers { get; } = new();
    public virtual ICollection<PosUserSession> PosUserSessions { get; } = new List<PosUserSession>();
    public virtual ICollection<InvoiceHeader> InvoiceHeaders { get; } = new List<InvoiceHeader>();
    public virtual ICollection<ArchivedInvoiceHeader> ArchivedInvoiceHeaders { get; } = new List<ArchivedInvoiceHeader>();
}
