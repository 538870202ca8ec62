namespace EldeLin.Blazor.Shared.ViewModels.Accounting.Payroll
{
    /// <summary>
    /// An employee's line of an attendance record, with the payslip figures worked out from it.
    /// </summary>
    public class AttendanceDtailsView
    {
        public int Id { get; set; }
        public int? EmployeeId { get; set; }
        public string PartnerCode { get; set; }
        public string EmployeeName { get; set; }
        public string JobName { get; set; }
        public decimal? Salary { get; set; }
        public int? DayWorkHours { get; set; }
        public short? AbsentByHours { get; set; }
        public byte WorkingDays { get; set; }
        public int PayablesAccountId { get; set; }
        public PayslipView PayslipsView { get; set; } = new();
    }
}
