namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    /// <summary>
    /// A product whose quantity runs low, on the small-business dashboard.
    /// </summary>
    public class ProductOutOfStockView
    {
        public string ProductName { get; set; }
        public string ProductBarcode { get; set; }
        public decimal Qty { get; set; }
    }
}
