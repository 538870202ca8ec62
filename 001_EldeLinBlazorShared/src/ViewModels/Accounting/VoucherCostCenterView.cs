namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    public class VoucherCostCenterView
    {
        public int? CostCenterId { get; set; }
        public string CostCenterName { get; set; }
        public int Percentage { get; set; }
    }
}
