namespace EldeLin.Blazor.Shared.ViewModels.RequestDtos
{
    public class WizardData
    {
        public string BusinessType { get; set; }
        public int CompanyCountry { get; set; }
        public string CompanyName { get; set; }
        public byte CurrencyId { get; set; }
        public List<WizardAccount> DefaultAccounts { get; set; } = new();
        public string? Email { get; set; }
        public List<WizardLocation> Locations { get; set; } = new();
        public string Password { get; set; }
        public string SubDomain { get; set; }
        public bool TaxApplicable { get; set; }
        public List<WizardTax> Taxes { get; set; } = new();
        public string UserName { get; set; }
    }
}
