/*
 * Adds stock fields to TransactionHeader: a posting date, a reason type with its reference, a
 * partner document number and a SourceType flag that defaults to false.
 */
using System;
using EldeLin.Domain.Entities;

namespace EldeLin.Domain.InventoryQuavoto
{
    public class StockHeaderParent : TransactionHeader
    {
        public DateTime? PostingDate { get; set; }
        public byte? ReasonTypeId { get; set; }
        public bool? SourceType { get; set; } = false;
        public string PartnerDocumentRefNumber { get; set; }
        public ReasonType ReasonType { get; set; }
    }
}
