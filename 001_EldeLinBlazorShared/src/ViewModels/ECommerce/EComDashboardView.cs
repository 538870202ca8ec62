namespace EldeLin.Blazor.Shared.ViewModels.ECommerce
{
    /// <summary>
    /// Counts shown on the store dashboard: drivers and invoices by status.
    /// </summary>
    public class EComDashboardView
    {
        public int TotalAcceptedInvoices { get; set; }
        public int TotalAssignedInvoices { get; set; }
        public int TotalCancelledInvoices { get; set; }
        public int TotalDeliveredInvoices { get; set; }
        public int TotalDrivers { get; set; }
        public int TotalInvoices { get; set; }
        public int TotalPendingInvoices { get; set; }
        public int TotalReturnedInvoices { get; set; }
        public int TotalTransitInvoices { get; set; }
    }
}
