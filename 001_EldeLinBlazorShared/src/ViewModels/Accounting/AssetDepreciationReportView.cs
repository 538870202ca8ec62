/*
 * One line of the asset depreciation report: the asset's value and quantity, its depreciation
 * amount, the depreciation type's name in two languages, whether it is linear, and the first and
 * last depreciation dates.
 */
namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    public class AssetDepreciationReportView
    {
        public double? AssetValue { get; set; }
        public decimal? DepreciationAmount { get; set; }
        public string DepreciationTypeName { get; set; }
        public string DepreciationTypeNameArabic { get; set; }
        public bool IsLinearDepreciation { get; set; }
        public DateTime? LastDepreciationDate { get; set; }
        public double Qty { get; set; }
        public DateTime? StartDepreciationDate { get; set; }
    }
}
