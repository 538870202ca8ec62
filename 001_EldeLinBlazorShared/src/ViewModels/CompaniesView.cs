/*
 * Holds a company's profile and display settings: name, logo, language, date format, currency and
 * decimal places, the fiscal period, cost centre use, and the default sales and purchase tax with
 * their percentages. MaxTaxAdjustment and MinTaxAdjustment give the range of tax adjustments as
 * doubles.
 */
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
        public byte Id { get; set; }
        public string LanguageCode { get; set; }
        public byte LanguageId { get; set; }
        /// <summary>
        /// Nullable here, while ComanySettings holds a non-nullable MainCurrencyId.
        /// </summary>
        public byte? MainCurrencyId { get; set; }
        public double MaxTaxAdjustment { get; set; }
        public double MinTaxAdjustment { get; set; }
        public byte? PurchaseTaxId { get; set; }
        public double PurchaseTaxPercentage { get; set; }
        public byte? SalesTaxId { get; set; }
        public double SalesTaxPercentage { get; set; }
        public bool ShowSimpleLayout { get; set; }
        public DateTime StartDate { get; set; }
    }
}
