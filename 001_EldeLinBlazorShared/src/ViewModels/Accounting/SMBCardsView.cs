namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    /// <summary>
    /// The small-business dashboard's cards: each figure for this period and the one before, in the
    /// company's currency.
    /// </summary>
    public class SMBCardsView
    {
        public string CurrencyName { get; set; }
        public SMBCardAmountView Sales { get; set; } = new SMBCardAmountView();
        public SMBCardAmountView BalanceNotPaid { get; set; } = new SMBCardAmountView();
        public SMBCardAmountView Expenses { get; set; } = new SMBCardAmountView();
        public SMBCardAmountView Profit { get; set; } = new SMBCardAmountView();
    }

    public class SMBCardAmountView
    {
        public double Amount { get; set; }
        public double? AmountBefore { get; set; }
    }
}
