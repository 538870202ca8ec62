namespace EldeLin.Blazor.Shared.ViewModels.Accounting.Payroll
{
    /// <summary>
    /// The employees of a cost centre to record, and whether they can be recorded (with the reason
    /// when not).
    /// </summary>
    public class RetriveEmployeeResponse
    {
        public bool Status { get; set; }
        public string Message { get; set; }
        public List<EmployeeAttendanceView> EmployeesList { get; set; } = new();
    }
}
