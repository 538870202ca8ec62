namespace EldeLin.Blazor.Shared.ViewModels
{
    public class CashFundsView
    {
        public string CashFundName { get; set; }
        public int Id { get; set; }
        public string ShortCode { get; set; }
    }
}
