namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    public class ServicesAccountsSetupView
    {
        public int? AccountId { get; set; }
        public byte? AccountSetupTypeId { get; set; }
        public byte CompanyId { get; set; }
        public int ServiceTypeId { get; set; }
        public int Id { get; set; }
    }
}
