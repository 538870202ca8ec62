/*
 * A product category reduced to its id.
 */
namespace EldeLin.Blazor.Shared.ViewModels.POS
{
    public class ProductCategoryView
    {
        public int Id { get; set; }
    }
}
