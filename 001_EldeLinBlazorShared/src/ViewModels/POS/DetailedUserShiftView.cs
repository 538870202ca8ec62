namespace EldeLin.Blazor.Shared.ViewModels.POS
{
    /// <summary>
    /// One cashier's session in a shift: who, when, how many bills and the amounts per payment type.
    /// </summary>
    public class DetailedUserShiftView
    {
        public int ShiftId { get; set; }
        public int? UserId { get; set; }
        public int ShiftUserId { get; set; }
        public string UserName { get; set; }
        public DateTime? EndingDate { get; set; }
        public IEnumerable<GroupedInvoicePaymentDto> InvoicePayments { get; set; } = new List<GroupedInvoicePaymentDto>();
        public int NumberOfBills { get; set; }
        public string SequenceName { get; set; }
        public DateTime? StartingDate { get; set; }
    }
}
