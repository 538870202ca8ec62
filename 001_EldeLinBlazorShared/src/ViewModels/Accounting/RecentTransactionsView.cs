namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    /// <summary>
    /// A row of the accounting dashboard's recent transactions: a bill (TypeId 8) or an invoice.
    /// </summary>
    public class RecentTransactionsView
    {
        public int Id { get; set; }
        public byte TypeId { get; set; }
        public string Type { get; set; }
        public DateTime Date { get; set; }
        public string ReferenceNumber { get; set; }
        public string Party { get; set; }
        public byte StatusId { get; set; }
        public string Status { get; set; }
        public double Total { get; set; }
    }
}
