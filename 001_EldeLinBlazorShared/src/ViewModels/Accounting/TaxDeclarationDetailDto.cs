/*
 * Holds one tax line of a tax declaration: its name, whether it is sales, and its amounts as
 * doubles.
 */
namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    public class TaxDeclarationDetailDto
    {
        public string TaxName { get; set; }
        public bool IsSales { get; set; }
        public double Amount { get; set; }
        public double AdjustmentAmount { get; set; }
        public double TaxAmount { get; set; }
    }
}
