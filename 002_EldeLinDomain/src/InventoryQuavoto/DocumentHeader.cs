/*
 * Models a document header whose status only its own methods can change, because DocumentStatusId
 * has a private setter. Each action method sets a status from DocumentStatuses and replaces
 * DocuementAudits with a one-item list holding an audit row for the user, a numbered transaction
 * type and DateTime.Now, which is local time rather than UTC. Updated records only an audit, and
 * DraftForDuplicate only resets the status. A second call before saving drops the first call's
 * audit row from the header.
 */
using EldeLin.Domain.InventoryQuavoto.Product;
using EldeLin.Domain.InventoryQuavoto.Transactions;

namespace EldeLin.Domain.InventoryQuavoto;

public class DocumentHeader : DocumentHeaderParent
{
    public byte DocumentStatusId { get; private set; }
    public byte? Frequency { get; set; }
    public byte? PricingTypeId { get; set; }
    public bool? IsPartial { get; set; }
    public DateTime? EndDate { get; set; }
    public DateTime? StartDate { get; set; }
    public byte? PriceRetrieveMethodId { get; set; }

    /// <summary>
    /// Has no initializer, unlike DocumentServiceDetails, so it stays null until it is assigned.
    /// </summary>
    public ICollection<DocumentDetail> DocumentDetails { get; set; }
    public ICollection<DocumentServiceDetail> DocumentServiceDetails { get; set; } = new List<DocumentServiceDetail>();
    public PricingType PricingType { get; set; }
    public virtual ICollection<DocumentHeaderAudit> DocuementAudits { get; private set; }
    public virtual ICollection<PurchaseOrderPivot>? PurchaseOrderPivots { get; set; }
    // For sales Quote Convert into invoice
    public EldeLin.Domain.AccountingQuavoto.Vouchers.VoucherHeaderView? VoucherRef { get; set; }

    /// <summary>
    /// Sets the status to draft and records audit type 1. The header's Id is copied as it stands at
    /// call time, so an Id assigned later does not reach this audit row.
    /// </summary>
    public void Created(int userId)
    {
        DocumentStatusId = DocumentStatuses.DraftId;
        DocuementAudits = new List<DocumentHeaderAudit>
        {
            new DocumentHeaderAudit
            {
                Date = DateTime.Now,
                DocumentHeaderId = Id,
                TransactionTypeId = 1,
                UserId = userId
            }
        };
    }

    /// <summary>
    /// Records audit type 2 and leaves the status alone, so updating an approved document keeps it
    /// approved.
    /// </summary>
    public void Updated(int userId)
    {
        DocuementAudits = new List<DocumentHeaderAudit>
        {
            new DocumentHeaderAudit
            {
                Date = DateTime.Now,
                DocumentHeaderId = Id,
                TransactionTypeId = 2,
                UserId = userId
            }
        };
    }

    /// <summary>
    /// Moves the header to Approved and records audit type 3; the current status is not checked, so
    /// the call goes through from any state.
    /// </summary>
    public void Approve (int userId)
    {
        DocumentStatusId = DocumentStatuses.Approved;
        DocuementAudits = new List<DocumentHeaderAudit>
        {
            new DocumentHeaderAudit
            {
                Date = DateTime.Now,
                DocumentHeaderId = Id,
                TransactionTypeId = 3,
                UserId = userId
            }
        };
    }

    /// <summary>
    /// Returns the status to draft and records audit type 9.
    /// </summary>
    public void UnApprove (int userId)
    {
        DocumentStatusId = DocumentStatuses.DraftId;
        DocuementAudits = new List<DocumentHeaderAudit>
        {
            new DocumentHeaderAudit
            {
                Date = DateTime.Now,
                DocumentHeaderId = Id,
                TransactionTypeId = 9,
                UserId = userId
            }
        };
    }

    /// <summary>
    /// Sets Closed (3) and records audit type 8. Audit type numbers and status ids are separate
    /// scales: 8 here is also the value of DocumentStatuses.Posted.
    /// </summary>
    public void Close(int userId)
    {
        DocumentStatusId = DocumentStatuses.Closed;
        DocuementAudits = new List<DocumentHeaderAudit>
        {
            new DocumentHeaderAudit
            {
                Date = DateTime.Now,
                DocumentHeaderId = Id,
                TransactionTypeId = 8,
                UserId = userId
            }
        };
    }

    /// <summary>
    /// Sets status 21 and records audit type 7; the header itself is not removed, so anything
    /// listing headers has to filter on the status to hide it.
    /// </summary>
    public void Delete(int userId)
    {
        DocumentStatusId = DocumentStatuses.DeletedId;
        DocuementAudits = new List<DocumentHeaderAudit>
        {
            new DocumentHeaderAudit
            {
                Date = DateTime.Now,
                DocumentHeaderId = Id,
                TransactionTypeId = 7,
                UserId = userId
            }
        };
    }

    /// <summary>
    /// Sets the status back to Approved rather than draft and records audit type 12, so after a
    /// reopen the status looks like Approve's and only the audit type tells the two apart.
    /// </summary>
    public void ReOpen(int userId)
    {
        DocumentStatusId = DocumentStatuses.Approved;
        DocuementAudits = new List<DocumentHeaderAudit>
        {
            new DocumentHeaderAudit
            {
                Date = DateTime.Now,
                DocumentHeaderId = Id,
                TransactionTypeId = 12,
                UserId = userId
            }
        };
    }

    /// <summary>
    /// Resets only the status and leaves DocuementAudits as it was, so this call adds no audit row
    /// to a duplicated header.
    /// </summary>
    public void DraftForDuplicate()
    {
        DocumentStatusId = DocumentStatuses.DraftId;
    }
}
