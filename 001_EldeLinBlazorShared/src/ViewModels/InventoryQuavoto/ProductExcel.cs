/*
 * Exposes the internal ProductsId list as one comma-joined string, for example 3,7,12.
 */
namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto
{
    public class ProductExcel
    {
        public string Products => String.Join(",", ProductsId ?? new List<int>());

        internal List<int> ProductsId { get; set; } = new();
    }
}
