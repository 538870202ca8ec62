namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    /// <summary>
    /// A bank account or cash fund that a payment can be made from, with its balance; the payment
    /// account picker shows NameAndBalance, formatted with the company's decimal places.
    /// </summary>
    public class BankAndCash
    {
        public short Id { get; set; }
        public string BankAccName { get; set; }
        public decimal Balance { get; set; }
        public bool IsBank { get; set; }
        public byte? AccountTypeId { get; set; }
        public byte CurrencyId { get; set; }
        public string CurrencyName { get; set; }
        public byte DecimalPlaces { get; set; }
        public string FormatSpecifier { get; set; } = string.Empty;
        public string NameAndBalance => $"{BankAccName} {Balance.ToString(FormatSpecifier)}";
    }
}
