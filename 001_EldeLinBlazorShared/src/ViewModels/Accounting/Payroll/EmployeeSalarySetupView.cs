namespace EldeLin.Blazor.Shared.ViewModels.Accounting.Payroll
{
    public class EmployeeSalarySetupView
    {
        public int AttendanceTypeId { get; set; }
        public int? EmployeeId { get; set; }
        public int JobId { get; set; }
        public string JobTitle { get; set; }
        public string Salary { get; set; }
    }
}
