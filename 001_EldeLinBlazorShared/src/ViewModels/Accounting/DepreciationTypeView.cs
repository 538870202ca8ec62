/*
 * A depreciation type with an English and an Arabic name and a number of months.
 */
namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    public class DepreciationTypeView
    {
        public byte Id { get; set; }
        public string ArabicTypeName { get; set; }
        public byte Months { get; set; }
        public string TypeName { get; set; }
    }
}
