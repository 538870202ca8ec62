namespace EldeLin.Blazor.Shared.ViewModels.POS
{
    /// <summary>
    /// The total paid with one payment type.
    /// </summary>
    public class GroupedInvoicePaymentDto
    {
        public int TypeId { get; set; }
        public double amount { get; set; }
    }
}
