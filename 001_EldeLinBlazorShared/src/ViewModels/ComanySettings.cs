/*
 * Holds a company's settings: currency and decimal places, period start and end, language, the
 * default sales and purchase accounts, tax rates and whether VAT applies. EnableCostCenteres,
 * PurchaseTax and SalesTax are nullable, so they can be absent rather than false or zero.
 */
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
        /// <summary>
        /// A non-nullable decimal, so it reads 0 when not supplied.
        /// </summary>
        public decimal Rate { get; set; }
        public int SalesAccountId { get; set; }
        public string SalesAccountName { get; set; }
        public decimal? SalesTax { get; set; }
        public DateTime StartDate { get; set; }
        public bool VATApplicable { get; set; }
        public string salesAccountCode { get; set; }
    }
}
