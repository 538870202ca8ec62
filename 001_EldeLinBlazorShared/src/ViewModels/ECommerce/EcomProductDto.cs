namespace EldeLin.Blazor.Shared.ViewModels.ECommerce
{
    /// <summary>
    /// A row of the store's product list: name, price and stock.
    /// </summary>
    public class EcomProductDto
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public double Price { get; set; }
        public double StockQty { get; set; }
    }
}
