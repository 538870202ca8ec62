namespace EldeLin.Blazor.Shared.ViewModels.Accounting.Payroll
{
    public class PayslipView
    {
        public string AccountName { get; set; }
        public string AdvancedSalary { get; set; }
        public int AttendanceDetailId { get; set; }
        public string EmployeeName { get; set; }
        public string JobTitle { get; set; }
        public decimal? Loan { get; set; }
        public decimal? NetSalary { get; set; }
        public string? PartnerCode { get; set; }
        public int PayableAccountId { get; set; }
        public string Salary { get; set; }
        public decimal? SalaryDeduction { get; set; }
    }
}
