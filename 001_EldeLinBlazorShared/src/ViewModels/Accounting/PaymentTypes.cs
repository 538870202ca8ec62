namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    /// <summary>
    /// How a payment is made (PaymentTypeId): the Cheque and Transfer choices of a bank payment,
    /// or cash.
    /// </summary>
    public enum PaymentTypes : byte
    {
        Cheque = 1,
        Transfer = 2,
        Cash = 3
    }
}
