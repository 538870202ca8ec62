namespace EldeLin.Blazor.Shared.ViewModels.Accounting.Payroll
{
    public class PayrollSetupView
    {
        public byte? MonthEnd { get; set; }
        public byte? MonthStart { get; set; }
    }
}
