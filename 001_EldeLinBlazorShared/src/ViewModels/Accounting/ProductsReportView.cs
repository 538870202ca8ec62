namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    /// <summary>
    /// A product line of the purchase (bill) or sale (invoice) products report, with its voucher,
    /// partner and amounts; the sale report adds cost, profit and what is paid.
    /// </summary>
    public class ProductsReportView
    {
        public string VoucherCode { get; set; }
        public DateTime VoucherDate { get; set; }
        public string VoucherReference { get; set; }
        public string PartnerName { get; set; }
        public string ProductName { get; set; }
        public decimal Qty { get; set; }
        public string UnitName { get; set; }
        public decimal UnitCost { get; set; }
        public decimal TotalBeforeDiscountAndTax { get; set; }
        public decimal TotalDiscount { get; set; }
        public decimal TotalBeforeTax { get; set; }
        public decimal TotalTax { get; set; }
        public decimal Total { get; set; }
        public decimal Cost { get; set; }
        public decimal Profit { get; set; }
        public decimal ProfitRatio { get; set; }
        public decimal AmountPaid { get; set; }
        public decimal Remaining { get; set; }
        public byte DecimalPlaces { get; set; }
        public byte StatusId { get; set; }
        public string StatusName { get; set; }
        public string CostCentreName { get; set; }
    }
}
