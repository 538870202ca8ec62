/*
 * A goods-received header view model whose money totals are computed from its stock lines
 * (StockDetails), service lines (StockServiceDetails) and additional costs. The overridden total
 * setters have empty bodies, so assigned values are discarded and every read recomputes from the
 * current lines. The quantity helpers convert each line's quantity to base units through
 * InventoryUtilities, using that line's package unit type and ratio. GetReferenceDetail and
 * GetClone hand back copies of lines, so callers can edit what they get without changing this
 * header's own lines.
 */
using EldeLin.Application.Shared.Custom_Exceptions;
using EldeLin.Application.Shared.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto
{
    public class GrnHeader : TransactionHeaderParentView
    {
        public string Reason { get; set; }
        public DateTime? PostingDate { get; set; }
        public byte? ReasonTypeId { get; set; }
        public bool IsPosted { get; set; }
        public string PartnerDocumentRefNumber { get; set; }
        public byte? DocumentPartnerTypeId { get; set; }
        public byte? PriceRetrieveMethodId { get; set; }
        public bool? SupplierProductsOnly { get; set; }
        /// <summary>
        /// The line field the quantity cells edit.
        /// </summary>
        public string QuantityField { get; set; }

        public override double? DiscountAmount
        {
            get
            {
                // Null propagation applies here. If StockServiceDetails is null, the service part
                // counts as 0 and the stock-line total is returned.
                return (StockDetails.Sum(x => x.DiscountAmount) + (StockServiceDetails?.Sum(s => s.DiscountAmount) ?? 0)).GetValueOrDefault();
            }
            set
            {
            }
        }
        /// <summary>
        /// Only stock lines count here, while TaxAmount adds the service-line tax as well.
        /// </summary>
        public override double? ProductsTaxAmount
        {
            get
            {
                return StockDetails.Sum(x => x.TaxAmount.GetValueOrDefault());
            }
            set
            {
            }
        }
        public override double? TaxAmount
        {
            get
            {
                // Null StockServiceDetails counts as 0 for the service part.
                return (StockDetails.Sum(x => x.TaxAmount) + (StockServiceDetails?.Sum(x => x.TaxAmount) ?? 0)).GetValueOrDefault();
            }
            set
            {
            }
        }
        /// <summary>
        /// Sums Net over stock lines only, so service lines and additional costs are not part of
        /// this total.
        /// </summary>
        public override double? TotalAmount
        {
            get
            {
                return StockDetails.Sum(x => x.Net);
            }
            set
            {
            }
        }
        public override double? SubTotal
        {
            get
            {
                return StockDetails?.Sum(x => x.Amount) ?? 0;
            }
            set
            {
            }
        }

        public override double? FxTotalAmount
        {
            get
            {
                return StockDetails.Sum(x => x.FxNet);
            }
            set
            {
            }
        }
        /// <summary>
        /// Null when AdditionalCosts is null and 0 when it is empty.
        /// </summary>
        public double? AdditionalCharges
        {
            get
            {
                return AdditionalCosts?.Sum(x => x.NetAmount);
            }
            set
            {
            }
        }

        public double ServiceSubTotal
        {
            get
            {
                // Gross service amount before discount and tax; for example, lines of 10 × 3 and 5
                // × 2 give 40.
                return StockServiceDetails?.Sum(x => x.Price * x.Qty) ?? 0;
            }
            set
            {
            }
        }
        public double? ServiceNetSum
        {
            get
            {
                // A line's own TaxType overrides the header's TaxType. Tax is subtracted only when
                // that effective type is 2, and the discount is always added back. For example,
                // TotalAmount 110, discount 5 and tax 10 give 105 under type 2 and 115 under any
                // other type.
                return StockServiceDetails?.Sum(x => x.TotalAmount + x.DiscountAmount - ((x.TaxType ?? TaxType) == 2 ? x.TaxAmount : 0));
            }
            set
            {
            }
        }
        public double ServiceSum
        {
            get
            {
                return StockServiceDetails?.Sum(x => x.TotalAmount) ?? 0;
            }
            set
            {
            }
        }
        public double? ServiceTax
        {
            get
            {
                // Read-only, and null when StockServiceDetails is null.
                return StockServiceDetails?.Sum(x => x.TaxAmount);
            }
        }

        public DateTime? DateCreated { get; set; } = DateTime.Now;
        public int? ReferenceId { get; set; } = 0;
        public bool? SourceType { get; set; } = false;
        public List<GrnDetail> StockDetails { get; set; } = new List<GrnDetail>() { };
        public decimal? CurrencyRate { get; set; }
        public virtual List<AdditionalCostView> AdditionalCosts { get; set; } = new List<AdditionalCostView>() { };
        public List<StockServiceDetailView> StockServiceDetails { get; set; } = new List<StockServiceDetailView>() { };
        public virtual ICollection<PosStatementView> PosStatements { get; set; }

        /// <summary>
        /// Adds the base-unit quantity of every line for the product and returns 0 when there are
        /// none. Because the running total is nullable, a single null conversion makes the result
        /// null, whereas GetProductQtyInBase counts that line as 0.
        /// </summary>
        public double? GetProductQty(int productId)
        {
            IEnumerable<GrnDetail> thisProductDetails = StockDetails.Where(x => x.ProductId == productId);
            double? qty = 0;
            foreach (GrnDetail detail in thisProductDetails)
            {
                qty += InventoryUtilities.ConvertQtyFromChoosenUnitToBaseUnit(detail.Qty, detail.PackageUnitTypeId, detail.PackageUnitRatio);
            }
            return qty;
        }
        public GrnDetail GetReferenceDetail(int productId, int productUnitId)
        {
            // First throws when no line has the product, and that failure, like any other in this
            // block, is rethrown as InventoryDetailException tied to the ProductCode field.
            try
            {
                // An exact product-and-unit match, or else any line of the same product, is
                // cloned, so setting OrderedQty leaves the stored line untouched.
                var detail = StockDetails.FirstOrDefault(x => x.ProductId == productId && x.ProductUnitId == productUnitId)?.GetClone() ?? StockDetails.First(x => x.ProductId == productId).GetClone();
                // The returned copy carries the referenced document's quantity as its ordered
                // quantity.
                detail.OrderedQty = detail.Qty;
                return detail;
            }
            catch (Exception)
            {
                throw new InventoryDetailException("The product not found in the referenced document", "ProductCode");
            }
        }
        public GrnHeader GetClone()
        {
            // MemberwiseClone is shallow. Both line lists are therefore rebuilt from cloned lines,
            // while AdditionalCosts and PosStatements stay shared with the source header.
            var clone = (GrnHeader)MemberwiseClone();
            clone.StockDetails = clone.StockDetails.Select(x => x.GetClone()).ToList();
            clone.StockServiceDetails = clone.StockServiceDetails?.Select(x => x.GetClone()).ToList();
            return clone;
        }
    }
    public static class GrnHeaderExtensions
    {
        public static double GetProductQtyInBase(this GrnHeader stockHeader, int productId)
        {
            // Lines whose conversion yields null count as 0, and a product with no lines gives 0.
            return stockHeader.StockDetails.Where(x => x.ProductId == productId).Sum(x => x.GetDetailQtyInBase()); ;
        }
    }
    public static class GrnDetailExtension
    {
        public static double GetDetailQtyInBase(this GrnDetail stockDetail)
        {
            // A null result from the unit conversion becomes 0.
            return InventoryUtilities.ConvertQtyFromChoosenUnitToBaseUnit(stockDetail.Qty, stockDetail.PackageUnitTypeId, stockDetail.PackageUnitRatio).GetValueOrDefault();
        }
    }
}
