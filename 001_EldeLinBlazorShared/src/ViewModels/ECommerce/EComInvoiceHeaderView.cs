using EldeLin.Domain.POSQuavoto.PosCustomers;

namespace EldeLin.Blazor.Shared.ViewModels.ECommerce
{
    /// <summary>
    /// A store order: customer, lines, delivery fee, who delivers it (a courier or a driver) and
    /// its status.
    /// </summary>
    public class EComInvoiceHeaderView
    {
        public int Id { get; set; }
        public string Barcode { get; set; }
        public string? Contact { get; set; }
        public byte? CourierId { get; set; }
        public string CourierName { get; set; }
        public string CustomerName { get; set; }
        public double DeliveryFee { get; set; }
        /// <summary>The driver's name, for sorting and filtering the driver column.</summary>
        public string EmployeeName { get; set; }
        public EmployeeViewModel DriverInfo { get; set; }
        public DateTime InvoiceDate { get; set; }
        public List<EComInvoiceDetailView> InvoiceDetails { get; set; } = new();
        public PosCustomer? PosCustomer { get; set; }
        public int StatusId { get; set; }
        public string StatusName { get; set; }
    }
}
