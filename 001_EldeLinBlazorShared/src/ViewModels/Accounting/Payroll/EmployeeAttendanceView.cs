namespace EldeLin.Blazor.Shared.ViewModels.Accounting.Payroll
{
    public class EmployeeAttendanceView
    {
        public int? AbsentByHours { get; set; }
        public int DayWorkHours { get; set; }
        public int? EmployeeId { get; set; }
        public int Salary { get; set; }
        public byte WorkingDays { get; set; }
    }
}
