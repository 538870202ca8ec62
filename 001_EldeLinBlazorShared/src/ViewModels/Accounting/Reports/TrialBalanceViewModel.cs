using EldeLin.Application.Shared;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.ViewModels.Accounting.Payroll;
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

namespace EldeLin.Blazor.Shared.ViewModels.Accounting.Reports
{
    public class TrialBalanceViewModel
    {
        public string ClosingClass { get; set; }
        public decimal ClosingCreditTotal { get; set; }
        public decimal ClosingDebitTotal { get; set; }
        public int ClosingDifference { get; set; }
        public string ClosingStatus { get; set; }
        public decimal CreditCurrentTotal { get; set; }
        public string CurrencyFormat { get; set; }
        public string CurrencyName { get; set; }
        public string CurrentClass { get; set; }
        public int CurrentDifference { get; set; }
        public bool CurrentStatus { get; set; }
        public decimal DebitCurrentTotal { get; set; }
        public IEnumerable<TrialBalanceView> Lines { get; set; }
        public string OpeningClass { get; set; }
        public decimal OpeningCreditTotal { get; set; }
        public decimal OpeningDebitTotal { get; set; }
        public int OpeningDifference { get; set; }
        public string OpeningStatus { get; set; }
        public string pdfBase64 { get; set; }
    }
}
