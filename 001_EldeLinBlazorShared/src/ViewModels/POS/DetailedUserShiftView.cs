namespace EldeLin.Blazor.Shared.ViewModels.POS
{
    public class DetailedUserShiftView
    {
        public DateTime? EndingDate { get; set; }
        public IEnumerable<GroupedInvoicePaymentDto> InvoicePayments { get; set; }
        public int NumberOfBills { get; set; }
        public string SequenceName { get; set; }
        public DateTime? StartingDate { get; set; }
    }
}
