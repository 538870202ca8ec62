namespace EldeLin.Blazor.Shared.ViewModels.POS
{
    /// <summary>
    /// Header of a shift's cash handover report: who printed it and when, with its lines.
    /// </summary>
    public class ReportHeader
    {
        public int Id { get; set; }
        public int ShiftId { get; set; }
        public short LocationId { get; set; }
        public DateTime TransactionDate { get; set; }
        public DateTime EntryDate { get; set; }
        public int PrintedBy { get; set; }
        public string PrintedByUserName { get; set; }
        public List<UserReconciliation> UserReconciliations { get; set; } = new();
    }
}
