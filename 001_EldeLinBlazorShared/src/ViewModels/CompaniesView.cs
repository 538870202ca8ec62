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
    public class CompaniesView
    {
        public string CompanyLogo { get; set; }
        public string CompanyLogoBase64 { get; set; }
        public string CompanyName { get; set; }
        public string CurrencyName { get; set; }
        public string DateFormat { get; set; }
        public byte DecimalPlaces { get; set; }
        public bool EnableCostCenteres { get; set; }
        public DateTime EndDate { get; set; }
        public byte? Id { get; set; }
        public string LanguageCode { get; set; }
        public byte LanguageId { get; set; }
        public int? MainCurrencyId { get; set; }
        public decimal MaxTaxAdjustment { get; set; }
        public decimal MinTaxAdjustment { get; set; }
        public byte? PurchaseTaxId { get; set; }
        public double PurchaseTaxPercentage { get; set; }
        public byte? SalesTaxId { get; set; }
        public double SalesTaxPercentage { get; set; }
        public bool ShowSimpleLayout { get; set; }
        public DateTime StartDate { get; set; }
    }
}
