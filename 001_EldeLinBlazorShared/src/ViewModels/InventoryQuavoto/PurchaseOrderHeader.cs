/*
 * A purchase order's header as the client holds it: the supplier, currency and exchange rate,
 * reference and target location, and its product and service lines. Its product totals are not
 * stored but summed from DocumentDetails on each read, and GetReferenceDetail finds a line by its
 * product unit.
 */
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Transaction;
using EldeLin.Domain.InventoryQuavoto;

namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto
{
    public class PurchaseOrderHeader : TransactionHeaderParentView
    {
        public string CurrencyName { get; set; }
        public string DocumentCyCode { get; set; }
        /// <summary>
        /// Starts as an empty list, so the totals below read 0 on a new header.
        /// </summary>
        public List<PurchaseOrderDetail> DocumentDetails { get; set; } = new();

        /// <summary>The order line of the given product unit, as a received document copies it; null when the order has none.</summary>
        public PurchaseOrderDetail GetReferenceDetail(int productUnitId) =>
            DocumentDetails.FirstOrDefault(x => x.ProductUnitId == productUnitId);
        public List<DocumentServiceDetailView> DocumentServiceDetails { get; set; } = new();
        public byte DocumentTypeId { get; set; }
        public double? ExchangeRate { get; set; }
        public byte? Frequency { get; set; }
        /// <summary>
        /// MemberwiseClone is shallow: the copy shares DocumentDetails, DocumentServiceDetails and
        /// PurchaseOrderPivots with the original, so adding or editing a line in one shows in the
        /// other.
        /// </summary>
        public PurchaseOrderHeader GetClone() => (PurchaseOrderHeader)MemberwiseClone();
        public int Id { get; set; }
        public bool? IsPartial { get; set; }
        public byte? PriceRetrieveMethodId { get; set; }
        public List<PurchaseOrderPivotView> PurchaseOrderPivots { get; set; }
        public string ReferenceNumber { get; set; }
        public DateTime? RetrieveDate { get; set; }
        /// <summary>
        /// The service totals are stored values, unlike the product totals below, which are
        /// computed on read.
        /// </summary>
        public double ServiceNetAmount { get; set; }
        public decimal ServiceNetSum { get; set; }
        public double? ServiceSubTotal { get; set; }
        public decimal ServiceTax { get; set; }
        public byte SourceType { get; set; }
        public string SupplierName { get; set; }
        public string? TargetLocationName { get; set; }
        public double? TotalAmountForList { get; set; }

        // The totals the document's footer shows come from its current lines, as a stock document's do.
        public override double? SubTotal { get => DocumentDetails?.Sum(x => x.Amount) ?? 0; set { } }
        /// <summary>
        /// A line with no TaxAmount counts as 0; lines taxed 1.5 and none give 1.5.
        /// </summary>
        public override double? ProductsTaxAmount { get => DocumentDetails?.Sum(x => x.TaxAmount.GetValueOrDefault()) ?? 0; set { } }
        /// <summary>
        /// TotalAmount sums each line's Net, and FxTotalAmount each line's FxNet, in the same way.
        /// </summary>
        public override double? TotalAmount { get => DocumentDetails?.Sum(x => x.Net) ?? 0; set { } }
        public override double? FxTotalAmount { get => DocumentDetails?.Sum(x => x.FxNet) ?? 0; set { } }
    }
}
