namespace EldeLin.Blazor.Shared.ViewModels.Accounting.Payroll
{
    public class AttendanceTypeView
    {
        public int Id { get; set; }
    }
}
