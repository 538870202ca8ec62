/*
 * One pivot cell: a value for one pairing of category and location.
 */
namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    public class PivotTableView
    {
        public string CategoryName { get; set; }
        public string LocationName { get; set; }
        public double Value { get; set; }
    }
}
