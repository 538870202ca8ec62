namespace EldeLin.Blazor.Shared.ViewModels.Accounting.Payroll
{
    public class PayrollAccountSetupView
    {
        public int? AccountId { get; set; }
        public byte? AccountSetupTypeId { get; set; }
        public byte CompanyId { get; set; }
        public int Id { get; set; }
    }
}
