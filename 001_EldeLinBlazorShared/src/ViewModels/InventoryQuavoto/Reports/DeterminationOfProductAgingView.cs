namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports
{
    /// <summary>A product's stock at a location split by age: the quantity and cost received in each of five periods, and the totals.</summary>
    public class DeterminationOfProductAgingView
    {
        public string LocationName { get; set; }
        public string ProductName { get; set; }
        public double FirstPeriod { get; set; }
        public double FirstCost { get; set; }
        public double SecondPeriod { get; set; }
        public double SecondCost { get; set; }
        public double ThirdPeriod { get; set; }
        public double ThirdCost { get; set; }
        public double FourthPeriod { get; set; }
        public double FourthCost { get; set; }
        public double FifthPeriod { get; set; }
        public double FifthCost { get; set; }
        public double TotalQty { get; set; }
        public double TotalCost { get; set; }
        public string SKU { get; set; }
    }
}
