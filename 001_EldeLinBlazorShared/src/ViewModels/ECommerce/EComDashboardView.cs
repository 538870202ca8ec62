namespace EldeLin.Blazor.Shared.ViewModels.ECommerce
{
    public class EComDashboardView
    {
        public decimal TotalAcceptedInvoices { get; set; }
        public decimal TotalAssignedInvoices { get; set; }
        public decimal TotalCancelledInvoices { get; set; }
        public decimal TotalDeliveredInvoices { get; set; }
        public decimal TotalDrivers { get; set; }
        public decimal TotalInvoices { get; set; }
        public decimal TotalPendingInvoices { get; set; }
        public decimal TotalReturnedInvoices { get; set; }
        public decimal TotalTransitInvoices { get; set; }
    }
}
