namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    /// <summary>
    /// A stock (or document) line of an advanced voucher, as its stock and asset grids list it.
    /// </summary>
    public class VoucherStockDetailView
    {
        public int ProductId { get; set; }
        public string ProductName { get; set; }
        public decimal Qty { get; set; }
        public string UnitOfMeasureName { get; set; }
        public decimal ActualPriceOfUnit { get; set; }
        public decimal DiscountAmount { get; set; }
        public decimal TaxAmount { get; set; }
        public decimal FxNet { get; set; }
    }
}
