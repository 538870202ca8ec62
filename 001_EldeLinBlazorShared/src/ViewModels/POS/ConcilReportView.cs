namespace EldeLin.Blazor.Shared.ViewModels.POS
{
    public class ConcilReportView
    {
        public string Cash { get; set; }
        public int? Discount { get; set; }
        public string FX { get; set; }
        public double OpeningBalance { get; set; }
        public string Returns { get; set; }
        public int UserId { get; set; }
        public int UserShiftId { get; set; }
    }
}
