/*
 * One row of the sales representative report: the representative, country, total sales and number
 * of clients.
 */
namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports
{
    public class SalesRepresentativeReportView
    {
        public int Id { get; set; }
        public string SalesRepresentativeName { get; set; }
        public string Country { get; set; }
        public double TotalSale { get; set; }
        public int NumberOfClient { get; set; }
    }
}
