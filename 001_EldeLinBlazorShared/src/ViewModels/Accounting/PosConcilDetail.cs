namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    /// <summary>
    /// One payment-type line of a point-of-sale reconciliation.
    /// </summary>
    public class PosConcilDetail
    {
        public string TempKey { get; set; } = Guid.NewGuid().ToString();
        public short? PaymentTypeId { get; set; }
        public string PaymentTypeName { get; set; }
        public double Amount { get; set; }
    }
}
