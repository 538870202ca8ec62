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
    public class LedgerItemVm
    {
        public int? AccountId { get; set; }
        public decimal AccumulatedBalance { get; set; }
        public string CodeAndName { get; set; }
        public int Credit { get; set; }
        public int Debit { get; set; }
        public string DocumentType { get; set; }
        public int Id { get; set; }
        public string Partner { get; set; }
        public DateTime VoucherDate { get; set; }
        public string VoucherDetailsDiscription { get; set; }
        public string VoucherNumber { get; set; }
        public string VoucherReference { get; set; }
        public decimal Balance { get; set; }
    }
}
