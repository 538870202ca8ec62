/*
 * Status changes for a price list document. Every method below except Updated sets
 * DocumentStatusId, and every method except DraftForDuplicate replaces DocuementAudits with a new
 * list holding one audit row stamped with the user, the action's transaction type and the local
 * time. Because the list is replaced rather than appended to, only the latest action's row stays
 * on the instance: calling Approve then Close before saving leaves status 3 and a single row of
 * type 8. Approve and ReOpen both set status 2, and Created and UnApprove both set status 1.
 */
using System.Collections.Generic;
using System;
using EldeLin.Domain.AccountingQuavoto.Vouchers;
using EldeLin.Domain.Entities;
using EldeLin.Domain.InventoryQuavoto.Product;
namespace EldeLin.Domain.InventoryQuavoto
{
     /// <summary>
     /// Price list document header: the status methods below set the status and record an audit row.
     /// </summary>
     public partial class PricingEntryHeader
     {
          /// <summary>
          /// PricingTypeId is the key behind the PricingType reference below, and both may be null.
          /// </summary>
          public byte? PricingTypeId { get; set; }
          /// <summary>
          /// StartDate and EndDate are both optional, and nothing here checks that the start comes
          /// before the end.
          /// </summary>
          public DateTime? StartDate { get; set; }
          public DateTime? EndDate { get; set; }
          /// <summary>The number of lines, as the document list shows it.</summary>
          public int ItemCounts { get; set; }

          public virtual PricingType? PricingType { get; set; }
          public ICollection<PricingEntryDetail>? PricingEntryDetails { get; set; }
          /// <summary>
          /// The setter is private, so only these methods can replace the list. Each audit row
          /// copies this.Id as it is at the moment of the call.
          /// </summary>
          public virtual ICollection<PricingEntryHeaderAudit> DocuementAudits { get; private set; }
          /// <summary>
          /// Sets status 1 and starts the audit list with a Created row.
          /// </summary>
          public void Created(int userId)
          {
               this.DocumentStatusId = 1;
               this.DocuementAudits = new List<PricingEntryHeaderAudit>
                    {
                         new PricingEntryHeaderAudit()
                         {
                              Date = System.DateTime.Now,
                              PricingEntryHeaderId = this.Id,
                              TransactionTypeId = 1,//Created
                              UserId = userId
                         }
                    };
          }
          /// <summary>
          /// Leaves the status untouched and only replaces the audit list with an Updated row.
          /// </summary>
          public void Updated(int userId)
          {
               this.DocuementAudits = new List<PricingEntryHeaderAudit>
                    {
                         new PricingEntryHeaderAudit()
                         {
                              Date = System.DateTime.Now,
                              PricingEntryHeaderId = this.Id,
                              TransactionTypeId = 2,//Updated
                              UserId = userId
                         }
                    };
          }
          /// <summary>
          /// Sets status 2, the same value that ReOpen sets.
          /// </summary>
          public void Approve(int userId)
          {
               this.DocumentStatusId = 2;
               this.DocuementAudits = new List<PricingEntryHeaderAudit>
                    {
                         new PricingEntryHeaderAudit()
                         {
                              Date = System.DateTime.Now,
                              PricingEntryHeaderId = this.Id,
                              TransactionTypeId = 3,//Approved
                              UserId = userId
                         }
                    };
          }
          /// <summary>
          /// Returns the status to 1, the value Created sets, and records type 9.
          /// </summary>
          public void UnApprove(int userId)
          {
               this.DocumentStatusId = 1;
               this.DocuementAudits = new List<PricingEntryHeaderAudit>
                    {
                         new PricingEntryHeaderAudit()
                         {
                              Date = System.DateTime.Now,
                              PricingEntryHeaderId = this.Id,
                              TransactionTypeId = 9,//UnApproved
                              UserId = userId
                         }
                    };
          }
          /// <summary>
          /// Sets status 3 and records type 8.
          /// </summary>
          public void Close(int userId)
          {
               this.DocumentStatusId = 3;
               this.DocuementAudits = new List<PricingEntryHeaderAudit>
                    {
                         new PricingEntryHeaderAudit()
                         {
                              Date = System.DateTime.Now,
                              PricingEntryHeaderId = this.Id,
                              TransactionTypeId = 8,//Closed
                              UserId = userId
                         }
                    };
          }
          /// <summary>
          /// Sets status 21 rather than removing anything; the header stays, and only its status
          /// and audit list change.
          /// </summary>
          public void Delete(int userId)
          {
               this.DocumentStatusId = 21;
               this.DocuementAudits = new List<PricingEntryHeaderAudit>
                    {
                         new PricingEntryHeaderAudit()
                         {
                              Date = System.DateTime.Now,
                              PricingEntryHeaderId = this.Id,
                              TransactionTypeId = 7,//Deleted
                              UserId = userId
                         }
                    };
          }
          /// <summary>
          /// Sets status 2, the same as Approve, but records type 12 so the audit shows a reopen
          /// rather than an approval.
          /// </summary>
          public void ReOpen(int userId)
          {
               this.DocumentStatusId = 2;
               this.DocuementAudits = new List<PricingEntryHeaderAudit>
                    {
                         new PricingEntryHeaderAudit()
                         {
                              Date = System.DateTime.Now,
                              PricingEntryHeaderId = this.Id,
                              TransactionTypeId = 12,//ReOpen
                              UserId = userId
                         }
                    };
          }
          /// <summary>
          /// Sets status 1 without adding an audit row and leaves DocuementAudits untouched, so
          /// whatever list the instance already holds is kept.
          /// </summary>
          public void DraftForDuplicate()
          {
               this.DocumentStatusId = 1;
          }
     }
}
