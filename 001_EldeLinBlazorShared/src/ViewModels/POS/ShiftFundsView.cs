namespace EldeLin.Blazor.Shared.ViewModels.POS
{
    /// <summary>
    /// A shift as the cash handover and live sales screens list it: its sequence, start, users,
    /// opening balance and whether it is closed.
    /// </summary>
    public class ShiftFundsView
    {
        public int Id { get; set; }
        public string SequenceName { get; set; }
        public DateTime StartingDate { get; set; }
        /// <summary>The starting date without its time, for grouping by day.</summary>
        public DateTime StartingDateGrouping { get; set; }
        public int CurrUsers { get; set; }
        public double OpeningBalance { get; set; }
        public bool IsClosed { get; set; }
    }
}
