namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    /// <summary>
    /// A cost centre's share (in percent) of a voucher's amounts when cost centres go by line.
    /// </summary>
    public class VoucherCostCenter
    {
        public int? CostCenterId { get; set; }
        public string CostCenterName { get; set; }
        public decimal Percentage { get; set; }

        public VoucherCostCenter Clone() => (VoucherCostCenter)MemberwiseClone();
    }
}
