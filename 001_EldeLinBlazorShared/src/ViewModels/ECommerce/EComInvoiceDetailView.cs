namespace EldeLin.Blazor.Shared.ViewModels.ECommerce
{
    /// <summary>
    /// A line of a store order; a voided line no longer counts in the order amount.
    /// </summary>
    public class EComInvoiceDetailView
    {
        public int Id { get; set; }
        public string ProductName { get; set; }
        public double Quantity { get; set; }
        public double Amount { get; set; }
        public bool IsVoided { get; set; }
    }
}
