namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    /// <summary>
    /// A fixed asset as the assets list shows it.
    /// </summary>
    public class AssetMasterListView
    {
        public int Id { get; set; }
        public string AssetMasterName { get; set; }
        public string AssetCode { get; set; }
        public string AssetCategoryName { get; set; }
        public string DepreciationTypeName { get; set; }
        public string ArabicDepreciationTypeName { get; set; }
    }
}
