namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    public class AssetCategoryPropertyView
    {
        public int AssetPropertyId { get; set; }
    }
}
