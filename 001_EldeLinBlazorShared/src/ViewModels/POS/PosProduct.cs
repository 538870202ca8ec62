namespace EldeLin.Blazor.Shared.ViewModels.POS
{
    /// <summary>
    /// A product offered for download to a point of sale, with its selling price.
    /// </summary>
    public class PosProduct
    {
        public int Id { get; set; }
        public string ProductName { get; set; }
        public double Price { get; set; }
    }
}
