/*
 * Fields shared by document headers: company, partner, price group, target location, type, date,
 * tax type, invoice discount, currency, tax and total, status, terms, remarks, representative and
 * voucher reference, with references to the related rows.
 */
using System;
using EldeLin.Domain.Entities;

namespace EldeLin.Domain.InventoryQuavoto
{
    public class TransactionHeader
    {
        public int Id { get; set; }
        public string ReferenceNumber { get; set; }
        public byte CompanyId { get; set; }
        public int PartnerId { get; set; }
        public int? PriceGroupId { get; set; }
        public short TargetLocationId { get; set; }
        /// <summary>
        /// DocumentTypeId defaults to 2, so a new header that never sets it keeps type 2.
        /// </summary>
        public byte DocumentTypeId { get; set; } = 2;
        public DateTime? DocumentDate { get; set; }
        public byte? TaxType { get; set; }
        /// <summary>
        /// DiscountPercent and DiscountAmount are both stored beside the nullable
        /// IsDiscountByInvoice flag, and nothing here computes one from the other.
        /// </summary>
        public bool? IsDiscountByInvoice { get; set; }
        public double? DiscountPercent { get; set; }
        public double? DiscountAmount { get; set; }
        public byte? CurrencyId { get; set; }
        public double? TaxAmount { get; set; }
        public double? TotalAmount { get; set; }
        public byte DocumentStatusId { get; set; }
        public string DocumentTerms { get; set; }
        public string Remarks { get; set; }
        public int? RepresentiveId { get; set; }
        public int? VoucherRefId { get; set; }
        public string DocumentRefNumber { get; set; }
        public DocumentStatus DocumentStatus { get; set; }
        public Location TargetLocation { get; set; }
        public Partner Partner { get; set; }
        public Currency Currency { get; set; }
        public PriceGroup PriceGroup { get; set; }
        public DocumentType DocumentType { get; set; }
    }
}
