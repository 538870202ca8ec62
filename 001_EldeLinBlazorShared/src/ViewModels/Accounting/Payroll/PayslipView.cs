namespace EldeLin.Blazor.Shared.ViewModels.Accounting.Payroll
{
    /// <summary>
    /// An employee's line of a payslip batch: salary, deduction for absence, advance, loan and the
    /// net salary, and the payable account it is booked to.
    /// </summary>
    public class PayslipView
    {
        public int AttendanceDetailId { get; set; }
        public string PartnerCode { get; set; }
        public string EmployeeName { get; set; }
        public string JobTitle { get; set; }
        public decimal? Salary { get; set; }
        public decimal? SalaryDeduction { get; set; }
        public decimal AdvancedSalary { get; set; }
        public decimal Loan { get; set; }
        public decimal? NetSalary { get; set; }
        public int PayableAccountId { get; set; }
        public string AccountName { get; set; }
    }
}
