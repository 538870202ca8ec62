namespace EldeLin.Blazor.Shared.ViewModels.POS
{
    public class PosLiveSalesView
    {
        public decimal ReturnedAmount { get; set; }
        public decimal SoldAmount { get; set; }
    }

    public class PosLivesalesView
    {
        public string Returns { get; set; }
        public string Sales { get; set; }
    }
}
