using EldeLin.Application.Shared;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.ViewModels.Accounting.Payroll;
using EldeLin.Blazor.Shared.ViewModels.Accounting.Reports;
using EldeLin.Blazor.Shared.ViewModels.Assets;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.InventoryImports;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products.Pricing;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Setup;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Transaction;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.UOM;
using EldeLin.Blazor.Shared.ViewModels.POS;
using EldeLin.Blazor.Shared.ViewModels.RequestDtos;
using EldeLin.Blazor.Shared.ViewModels.ResponseDtos;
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
