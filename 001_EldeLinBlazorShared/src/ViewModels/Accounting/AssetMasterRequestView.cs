namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    public class AssetMasterRequestView
    {
        public int AssetCategoryId { get; set; }
        public string AssetMasterName { get; set; }
        public int DepreciationTypeId { get; set; }
        public int DepreciationYears { get; set; }
        public bool IsGroupWiseDepreciation { get; set; }
    }
}
