using EldeLin.Application.Shared;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.ViewModels;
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

namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    public class PaymentHeader
    {
        public string CostCentreName { get; set; }
        public byte CurrencyId { get; set; }
        public string CurrencyName { get; set; }
        public byte DocumentTypeId { get; set; }
        public string ExternalCode { get; set; }
        public string FundAccName { get; set; }
        public bool IsDeleted { get; set; }
        public string PartnerName { get; set; }
        public byte? PaymentTypeId { get; set; }
        public int StatusId { get; set; }
        public string StatusName { get; set; }
        public double Total { get; set; }
        public string VoucherCode { get; set; }
        public string VoucherDescription { get; set; }
        public List<Accounting.VoucherDetail> VoucherDetails { get; set; }
    }
}
