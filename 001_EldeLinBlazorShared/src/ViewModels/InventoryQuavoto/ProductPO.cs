/*
 * A product row with its category and parent category names, a nullable Disabled flag, and its
 * units as ProductUnitPO items.
 */
namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto
{
    public class ProductPO
    {
        public string CategoryName { get; set; }
        public bool? Disabled { get; set; }
        public int Id { get; set; }
        public string ParentCategoryName { get; set; }
        public ICollection<ProductUnitPO> ProductUnits { get; set; }
    }
}
