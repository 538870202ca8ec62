namespace EldeLin.Blazor.Shared.ViewModels.Accounting.Payroll
{
    public class AttendanceHeaderView
    {
        public string AttendanceCode { get; set; }
        public List<AttendanceDtailsView> AttendanceDetails { get; set; }
        public int? CostCentreId { get; set; }
        public string CostCentreName { get; set; }
        public DateTime Date { get; set; }
        public int Id { get; set; }
        public byte? Month { get; set; }
        public string Notes { get; set; }
        public byte? StatusId { get; set; }
        public string StatusName { get; set; }
        public short? Year { get; set; }
    }
}
