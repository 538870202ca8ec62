/*
 * A financial month: its id, the financial year it belongs to, and whether it is closed.
 */
namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    public class FinancialMonthsView
    {
        public int FinancialYearId { get; set; }
        public int Id { get; set; }
        public bool IsClosed { get; set; }
    }
}
