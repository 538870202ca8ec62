namespace EldeLin.Blazor.Shared.ViewModels.POS
{
    /// <summary>
    /// A point-of-sale invoice reference and its amount, as a reconciliation line picks it.
    /// </summary>
    public class PosInvoiceRef
    {
        public int Id { get; set; }
        public string Reference { get; set; }
        public double Amount { get; set; }
    }
}
