namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    /// <summary>
    /// How many sales or purchases fell in a product category (the dashboard's top categories).
    /// </summary>
    public class CategoryCountView
    {
        public string CategoryName { get; set; }
        public decimal Count { get; set; }
    }
}
