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
    public class CheckedVoucher
    {
        public decimal AmountPaid { get; set; }
        public decimal AmountPaidInLinkedBills { get; set; }
        public decimal Balance { get; set; }
        public bool Checked { get; set; }
        public byte DocumentTypeId { get; set; }
        public double? FxAmount { get; set; }
        public int Id { get; set; }
        public bool IsLinked { get; set; }
        public decimal Rate { get; set; }
        public int StatusId { get; set; }
        public string StatusName { get; set; }
        public double Tax { get; set; }
        public decimal TaxExcluded { get; set; }
        public double Total { get; set; }
        public DateTime VoucherDate { get; set; }
    }
}
