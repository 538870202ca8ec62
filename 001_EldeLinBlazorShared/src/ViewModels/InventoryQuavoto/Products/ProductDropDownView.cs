namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products
{
    /// <summary>A product as the product pickers of the report filters list it.</summary>
    public class ProductDropDownView
    {
        public int Id { get; set; }
        public string ProductName { get; set; }
    }
}
