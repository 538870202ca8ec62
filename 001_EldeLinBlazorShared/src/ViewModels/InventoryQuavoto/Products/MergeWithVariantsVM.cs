/*
 * Groups several merges under one product master with two lists of master ids; all lists start
 * empty, never null.
 */
namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products
{
    public class MergeWithVariantsVM
    {
        public int ProductMasterId { get; set; }
        public List<MergeProductViewModel> ProductsToMerge { get; set; } = new();
        public List<int> VariantsMasters { get; set; } = new();
        public List<int> VariantsToUpdateMaster { get; set; } = new();
    }
}
