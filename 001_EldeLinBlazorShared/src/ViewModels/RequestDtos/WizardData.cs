namespace EldeLin.Blazor.Shared.ViewModels.RequestDtos
{
    /// <summary>
    /// What the set-up wizard collects: the database, the first user, the company, its locations,
    /// taxes and default accounts.
    /// </summary>
    public class WizardData
    {
        public string ServerName { get; set; }
        public string DbUser { get; set; }
        public string DbPassword { get; set; }
        public string SubDomain { get; set; }
        public string Name { get; set; }
        public string ContactNo { get; set; }
        public string UserName { get; set; }
        public string? Email { get; set; }
        public string Password { get; set; }
        public string CompanyName { get; set; }
        public string FxCompanyName { get; set; }
        public byte? CompanyCountry { get; set; }
        public byte LanguageId { get; set; }
        public byte? BusinessType { get; set; }
        public byte? CurrencyId { get; set; }
        /// <summary>
        /// "1" for a small or medium enterprise, "2" for a large one, as the size radios carry it.
        /// </summary>
        public string SizeId { get; set; }
        public bool EnableCostCenteres { get; set; }
        public bool OrderPaymentsByBankOrCash { get; set; }
        public List<WizardLocation> Locations { get; set; } = new();
        public bool TaxApplicable { get; set; }
        public List<WizardTax> Taxes { get; set; } = new();
        public List<WizardAccount> DefaultAccounts { get; set; } = new();
    }
}
