namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports
{
    /// <summary>A product's sales and their cost over the report period, with the profit and its percentages.</summary>
    public class ProductEarningReportView
    {
        public int ProductId { get; set; }
        public string SKU { get; set; }
        public string ProductName { get; set; }
        public string Unit { get; set; }
        public double Qty { get; set; }
        public double Sales { get; set; }
        public double CostOfSales { get; set; }
        public double Profit { get; set; }
        public double CostProfitPercentage { get; set; }
        public double SaleProfitPercentage { get; set; }
        public double TotalProfitPercantage { get; set; }
        public double Tax { get; set; }
        public double ProductMovementPercantage { get; set; }
    }
}
