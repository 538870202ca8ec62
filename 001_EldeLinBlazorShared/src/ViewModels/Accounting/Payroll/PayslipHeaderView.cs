namespace EldeLin.Blazor.Shared.ViewModels.Accounting.Payroll
{
    public class PayslipHeaderView
    {
        public string AttendanceCode { get; set; }
        public int AttendanceHeaderId { get; set; }
        public string CostCentreName { get; set; }
        public byte? Month { get; set; }
        public List<PayslipView> PayslipBatchDetails { get; set; }
        public string PayslipCode { get; set; }
        public int? StatusId { get; set; }
        public string StatusName { get; set; }
        public short? Year { get; set; }
    }
}
