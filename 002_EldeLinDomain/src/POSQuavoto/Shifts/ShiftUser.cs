/*
 * Ties one user and machine to a shift with an opening balance, a status, and optional start and
 * end dates, and gathers that user's invoices, archived invoices, sessions and per-denomination
 * opening balance rows.
 */
using EldeLin.Domain.Entities;
using EldeLin.Domain.POSQuavoto.ArchivedInvoices;
using EldeLin.Domain.POSQuavoto.Invoices;
using EldeLin.Domain.POSQuavoto.Machines;

namespace EldeLin.Domain.POSQuavoto.Shifts;
public class ShiftUser
{
    /// <summary>
    /// Fills only the two invoice lists; PosUserSessions stays null on a new instance, while the
    /// opening balance list is created by its own initializer.
    /// </summary>
    public ShiftUser()
    {
        InvoiceHeaders = new List<InvoiceHeader>();
        ArchivedInvoiceHeaders = new List<ArchivedInvoiceHeader>();
    }

    public int Id { get; set; }
    public int ShiftId { get; set; }
    public int UserId { get; set; }
    public int MachineId { get; set; }
    /// <summary>
    /// A single total kept beside the per-denomination rows in OpeningBalaceByDenomination; nothing
    /// here keeps the two equal.
    /// </summary>
    public double OpeningBalance { get; set; }
    public byte StatusId { get; set; }
    public DateTime? StartingDate { get; set; }
    public DateTime? EndingDate { get; set; }

    public virtual ApplicationUserView? User { get; set; }
    public virtual Machine? Machine { get; set; }
    public virtual Shift? Shift { get; set; }
    public virtual ShiftStatus? Status { get; set; }
    public virtual List<InvoiceHeader>? InvoiceHeaders { get; set; }
    public virtual List<ArchivedInvoiceHeader>? ArchivedInvoiceHeaders { get; set; }
    public virtual List<PosUserSession>? PosUserSessions { get; set; }
    public virtual ICollection<ShiftUsersOpeningBalance> OpeningBalaceByDenomination { get; } = new List<ShiftUsersOpeningBalance>();
}
