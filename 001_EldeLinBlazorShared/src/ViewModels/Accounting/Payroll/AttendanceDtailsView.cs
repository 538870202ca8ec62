namespace EldeLin.Blazor.Shared.ViewModels.Accounting.Payroll
{
    public class AttendanceDtailsView
    {
        public int? AbsentByHours { get; set; }
        public int DayWorkHours { get; set; }
        public int? EmployeeId { get; set; }
        public string EmployeeName { get; set; }
        public int Id { get; set; }
        public int PayablesAccountId { get; set; }
        public string PayslipsView { get; set; }
        public decimal? Salary { get; set; }
        public byte WorkingDays { get; set; }
    }
}
