namespace EldeLin.Blazor.Shared.ViewModels.POS
{
    public class ShiftFundsView
    {
        public bool IsClosed { get; set; }
        public double OpeningBalance { get; set; }
        public string SequenceName { get; set; }
        public DateTime StartingDate { get; set; }
    }
}
