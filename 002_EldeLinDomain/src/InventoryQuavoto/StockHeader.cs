/*
 * A stock document header that extends StockHeaderParent. It adds reason text, an optional
 * reference, shift, partner type and price method, its lines, service lines, additional costs, POS
 * statements, audit rows and purchase-order pivots, a PDT setting and a voucher reference.
 */
using System;
using System.Collections.Generic;
using EldeLin.Domain.AccountingQuavoto.Vouchers;
using EldeLin.Domain.InventoryQuavoto.Transactions;

namespace EldeLin.Domain.InventoryQuavoto
{
    public class StockHeader : StockHeaderParent
    {
        public string Reason { get; set; }
        public int? ReferenceId { get; set; }
        public int? ShiftId { get; set; }
        public byte? DocumentPartnerTypeId { get; set; }
        public byte? PriceRetrieveMethodId { get; set; }
        public bool? SupplierProductsOnly { get; set; }
        public DocumentHeader DocumentHeader { get; set; }
        public ICollection<StockDetail> StockDetails { get; set; }
        /// <summary>
        /// Only StockServiceDetails starts as an empty list. StockDetails and the other collections
        /// start null until they are set or loaded, so code that reads them must check for null.
        /// </summary>
        public virtual ICollection<StockServiceDetail> StockServiceDetails { get; set; } = new List<StockServiceDetail>();
        public virtual ICollection<AdditionalCost> AdditionalCosts { get; set; }
        public virtual ICollection<PosStatement> PosStatements { get; set; }
        public virtual ICollection<StockHeaderAudit> StockHeaderAudits { get; set; }
        public virtual ICollection<PurchaseOrderPivot> PurchaseOrderPivots { get; set; }
        public virtual PdtSetting PdtSetting { get; set; }
        public DateTime? DateCreated { get; set; }
        public VoucherHeaderView VoucherRef { get; set; }
    }
}
