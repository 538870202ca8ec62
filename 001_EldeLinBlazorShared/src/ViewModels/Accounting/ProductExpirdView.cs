namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    /// <summary>
    /// A product batch with an expiry date, on the small-business dashboard.
    /// </summary>
    public class ProductExpirdView
    {
        public string ProductName { get; set; }
        public string ProductBarcode { get; set; }
        public decimal Qty { get; set; }
        public DateTime? ExpireDate { get; set; }
    }
}
