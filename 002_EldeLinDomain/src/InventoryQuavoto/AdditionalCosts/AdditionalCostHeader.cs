/*
 * Header of an additional-cost document for one company. It holds the status, type, reference
 * number, date, terms and remarks, together with its cost lines and the documents it refers to.
 */
using System;
using System.Collections.Generic;
namespace EldeLin.Domain.InventoryQuavoto.AdditionalCosts
{
    public class AdditionalCostHeader
    {
        public AdditionalCostHeader()
        {
            // Both collections start empty rather than null, so lines and references can be added
            // to a new header straight away.
            AdditionalCostReferences = new HashSet<AdditionalCostReference>();
            AdditionalCostDetails = new HashSet<AdditionalCostDetail>();
        }

        public int Id { get; set; }
        public byte DocumentStatusId { get; set; }
        public byte DocumentTypeId { get; set; }
        public string ReferenceNumber { get; set; } = string.Empty;
        public DateTime DocumentDate { get; set; }
        public string DocumentTerms { get; set; }
        public string Remarks { get; set; }
        public byte CompanyId { get; set; }
        public virtual DocumentStatus DocumentStatus { get; set; }
        public virtual ICollection<AdditionalCostDetail> AdditionalCostDetails { get; set; }
        public virtual ICollection<AdditionalCostReference> AdditionalCostReferences { get; set; }
    }
}
