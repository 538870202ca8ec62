namespace EldeLin.Blazor.Shared.ViewModels.POS
{
    /// <summary>
    /// A product's sales and returns in the live shift, by quantity and amount.
    /// </summary>
    public class PosLiveSalesView
    {
        public int Id { get; set; }
        public string bacrode { get; set; }
        public string Description { get; set; }
        public double QtySold { get; set; }
        public double SoldAmount { get; set; }
        public double QtyReturned { get; set; }
        public double ReturnedAmount { get; set; }
    }

    /// <summary>
    /// A product category's sales and returns in the live shift.
    /// </summary>
    public class PosLivesalesView
    {
        public int Id { get; set; }
        public string CategoryName { get; set; }
        public double Sales { get; set; }
        public double Returns { get; set; }
    }
}
