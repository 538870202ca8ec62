using EldeLin.Application.Shared;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.ViewModels;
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
using EldeLin.Blazor.Shared.ViewModels.RequestDtos;
using EldeLin.Blazor.Shared.ViewModels.ResponseDtos;
using EldeLin.Domain.POSQuavoto.PosCustomers;

namespace EldeLin.Blazor.Shared.ViewModels.POS
{
    public class PosCustomerView
    {
        public string Barcode { get; set; }
        public string Contact { get; set; }
        public string? Email { get; set; }
        public int Id { get; set; }
        public string Name { get; set; }
        public ICollection<PosCustomerPts>? PosCustomersPts { get; set; }
        public DateTime RegistrationDate { get; set; }
        public short? RegistrationLocation { get; set; }
        public int RegistrationType { get; set; }
        public string RegistrationTypeName { get; set; }
        public int TotalRoyaltyPts { get; set; }
    }
}
