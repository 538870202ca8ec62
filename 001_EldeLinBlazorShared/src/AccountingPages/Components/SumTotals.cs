/*
 * Holds the posted, unposted and overall decimal totals for grid footers.
 */
namespace EldeLin.Blazor.Shared.AccountingPages.Components
{
    public class SumTotals
    {
        public decimal sumPosted { get; set; }
        public decimal sumUnPosted { get; set; }
        public decimal sumTotal { get; set; } 
    }
}
