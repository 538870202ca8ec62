using EldeLin.Domain.POSQuavoto.PosCustomers;

namespace EldeLin.Blazor.Shared.ViewModels.ECommerce
{
    public class EComInvoiceHeaderView
    {
        public string Barcode { get; set; }
        public string? Contact { get; set; }
        public byte? CourierId { get; set; }
        public string CourierName { get; set; }
        public string CustomerName { get; set; }
        public string DeliveryFee { get; set; }
        public string DriverInfo { get; set; }
        public DateTime InvoiceDate { get; set; }
        public List<EComInvoiceDetailView> InvoiceDetails { get; set; } = new();
        public PosCustomer? PosCustomer { get; set; }
        public int StatusId { get; set; }
        public string StatusName { get; set; }
    }
}
