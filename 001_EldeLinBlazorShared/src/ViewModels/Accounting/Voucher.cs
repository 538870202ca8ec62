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
    public class Voucher
    {
        public decimal AmountPaid { get; set; }
        public decimal Balance { get; set; }
        public bool? Cost { get; set; }
        public string CurrencyName { get; set; }
        public byte DecimalPlaces { get; set; }
        public double? FxAmount { get; set; }
        public int Id { get; set; }
        public string Profit { get; set; }
        public string ProfitRatio { get; set; }
        public string Remaining { get; set; }
        public int StatusId { get; set; }
        public string StatusName { get; set; }
        public double Tax { get; set; }
        public decimal TaxExcluded { get; set; }
        public double Total { get; set; }
        public decimal TotalBeforeDiscountAndTax { get; set; }
        public decimal TotalBeforeTax { get; set; }
        public double TotalDiscount { get; set; }
        public string VoucherCode { get; set; }
        public DateTime VoucherDate { get; set; }
    }
}
