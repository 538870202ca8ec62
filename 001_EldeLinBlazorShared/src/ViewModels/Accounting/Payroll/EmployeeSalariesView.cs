namespace EldeLin.Blazor.Shared.ViewModels.Accounting.Payroll
{
    public class EmployeeSalariesView
    {
        public int AttendanceTypeId { get; set; }
        public int JobId { get; set; }
    }
}
