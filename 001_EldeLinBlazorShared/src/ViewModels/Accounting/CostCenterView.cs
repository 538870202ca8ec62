/*
 * A cost centre's name and division, with an Id that may be null.
 */
namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    public class CostCenterView
    {
        public string CostCentreName { get; set; }
        public int DivisionId { get; set; }
        public int? Id { get; set; }
    }
}
