namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    /// <summary>
    /// Document types of the prepayment vouchers a partner payment may settle.
    /// </summary>
    public enum VoucherType : byte
    {
        PurchasePrePayment = 34,
        SalesPrePayment = 35
    }
}
