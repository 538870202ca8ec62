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
    public class ComanySettings
    {
        public string CurrencyName { get; set; }
        public int DecimalPlaces { get; set; }
        public bool? EnableCostCenteres { get; set; }
        public DateTime EndDate { get; set; }
        public string LanguageCode { get; set; }
        public byte MainCurrencyId { get; set; }
        public string PurchaseAccountCode { get; set; }
        public int PurchaseAccountId { get; set; }
        public string PurchaseAccountName { get; set; }
        public decimal? PurchaseTax { get; set; }
        public decimal Rate { get; set; }
        public int SalesAccountId { get; set; }
        public string SalesAccountName { get; set; }
        public decimal? SalesTax { get; set; }
        public DateTime StartDate { get; set; }
        public string VATApplicable { get; set; }
        public string salesAccountCode { get; set; }
    }
}
