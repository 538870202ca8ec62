namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    /// <summary>
    /// A property an asset category asks of its assets, and whether it must be filled.
    /// </summary>
    public class AssetCategoryPropertyVM
    {
        public int AssetCategoryId { get; set; }
        public int AssetPropertyId { get; set; }
        public bool IsRequired { get; set; }
    }
}
