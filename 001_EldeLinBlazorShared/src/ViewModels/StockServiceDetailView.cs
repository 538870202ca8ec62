using EldeLin;
using EldeLin.Application.Shared;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.ViewModels.Accounting.Payroll;
using EldeLin.Blazor.Shared.ViewModels.Accounting.Reports;
using EldeLin.Blazor.Shared.ViewModels.Assets;
using EldeLin.Blazor.Shared.ViewModels.ECommerce;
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

namespace EldeLin.Blazor.Shared.ViewModels
{
    public class StockServiceDetailView : ServiceDetailParent
    {
        public string Description { get; set; }
        public int DiscountAmount { get; set; }
        public double DiscountPercentage { get; set; }
        public StockServiceDetailView GetClone() => (StockServiceDetailView)MemberwiseClone();
        public int Id { get; set; }
        public double? Price { get; set; }
        public double Qty { get; set; }
        public int ServiceId { get; set; }
        public double? TaxAmount { get; set; }
        public byte? TaxId { get; set; }
        public double TaxPercentage { get; set; }
        public byte? TaxType { get; set; }
        public Guid TempKey { get; set; }
        public double TotalAmount { get; set; }
    }
}
