/*
 * An asset master together with the assets under it. It carries its category and the category's
 * useful life, its depreciation type name in two languages, years and linear flag, the available
 * quantity, and its depreciation, net and salvage values. The purchase tax id is a required int
 * here, whereas the category's tax ids are optional.
 */
namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    public class AssetMasterView
    {
        public string ArabicDepreciationTypeName { get; set; }
        public int AssetCategoryId { get; set; }
        public string AssetCategoryName { get; set; }
        public string? AssetCode { get; set; }
        public string AssetMasterName { get; set; }
        /// <summary>
        /// Starts as an empty list rather than null, so assets can be added to a new master
        /// straight away.
        /// </summary>
        public List<AssetView> Assets { get; set; } = new();
        public double? AvailableQty { get; set; }
        public byte? CategoryUsefulLife { get; set; }
        public double DepreciationAmount { get; set; }
        public byte? DepreciationTypeId { get; set; }
        public string DepreciationTypeName { get; set; }
        public byte? DepreciationYears { get; set; }
        public int Id { get; set; }
        public bool IsGroupWiseDepreciation { get; set; }
        public bool IsLinearDepreciation { get; set; }
        public decimal NetValue { get; set; }
        public int PurchaseTaxId { get; set; }
        public decimal SalvageValue { get; set; }
    }
}
