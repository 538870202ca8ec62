/*
 * Holds a transaction header's identifiers, references, status, discount and totals for display
 * and editing, together with looked-up names such as supplier, locations and currency. The status
 * checks are delegated: IsDeleted and IsPosted pass DocumentStatusId to
 * InventoryTransactionHelperShared, so the rules for deleted or posted are decided there and not
 * in this class. The discount, total and tax properties are virtual, so a derived view can
 * override them to compute these values instead of storing them.
 */
using EldeLin.Application.Shared.Helpers;

namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto
{
    public class TransactionHeaderParentView
    {
        #region Properties

        public virtual ICollection<PaymentTermView> PaymentTerms { get; set; }

        public int Id { get; set; }

        public int? SupplierId { get; set; }

        public short TargetLocationId { get; set; }

        public byte CurrencyId { get; set; }

        public byte DocumentTypeId { get; set; }

        public int? PriceGroupId { get; set; }

        public string ReferenceNumber { get; set; }

        public string DocumentRefNumber { get; set; }

        public string DocumentTerms { get; set; }

        public string Remarks { get; set; }

        /// <summary>
        /// DocumentStatusId starts at 1 and DocumnetStatusName starts at "Draft", but nothing here
        /// keeps the id and the name in step when either one changes.
        /// </summary>
        public byte DocumentStatusId { get; set; } = 1;

        public int? RepresentiveId { get; set; }

        public int? VoucherRefId { get; set; }

        public byte? VoucherStatusId { get; set; }

        public double? DiscountPercent { get; set; }

        public bool? IsDiscountByInvoice { get; set; } = true;

        public byte? TaxType { get; set; } = 2;

        public DateTime? DocumentDate { get; set; }

        public int ItemCounts { get; set; }

        public short SourceLocationId { get; set; }

        public string TargetLocationName { get; set; }

        public string SupplierName { get; set; }

        public byte DecimalPlaces { get; set; }

        public string VoucherRefCode { get; set; }

        public string SourceLocationName { get; set; }

        public string CurrencyName { get; set; } = string.Empty;

        public string DocumnetStatusName { get; set; } = "Draft";

        public virtual double? DiscountAmount { get; set; }

        public virtual double? FxTotalAmount { get; set; }

        public double? TotalAmountForList { get; set; }

        #region Income Statment
        public virtual double? TotalAmount { get; set; }

        public virtual double? SubTotal { get; set; }

        public virtual double? TaxAmount { get; set; }
        public virtual double? ProductsTaxAmount { get; set; }

        public double? ItemsDiscount { get; set; }
        #endregion

        #endregion


        #region Exposed Methods
        /// <summary>
        /// Both checks depend only on DocumentStatusId, so changing that id changes the result of
        /// both.
        /// </summary>
        public bool IsDeleted()
        {
            return InventoryTransactionHelperShared.IsDeleted(DocumentStatusId);
        }

        public bool IsPosted()
        {
            return InventoryTransactionHelperShared.IsPosted(DocumentStatusId);
        }
        #endregion
    }
}
