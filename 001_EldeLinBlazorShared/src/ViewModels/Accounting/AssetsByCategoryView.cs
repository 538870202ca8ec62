/*
 * One chart row that pairs a category name with an asset quantity and a value.
 */
namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    public class AssetsByCategoryView
    {
        public string CategoryName { get; set; }
        public int Qty { get; set; }
        public double Value { get; set; }
    }
}
