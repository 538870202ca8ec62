/*
 * A financial year: its id, whether it is closed, and an int called FinancialMonths.
 */
namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    public class FinancialYearsView
    {
        public int FinancialMonths { get; set; }
        public int Id { get; set; }
        public bool IsClosed { get; set; }
    }
}
