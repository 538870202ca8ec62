/*
 * The fields for an asset master request: category, name, optional depreciation type and years,
 * and the group-wise depreciation flag.
 */
namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    public class AssetMasterRequestView
    {
        public int AssetCategoryId { get; set; }
        public string AssetMasterName { get; set; }
        public byte? DepreciationTypeId { get; set; }
        public byte? DepreciationYears { get; set; }
        public bool IsGroupWiseDepreciation { get; set; }
    }
}
