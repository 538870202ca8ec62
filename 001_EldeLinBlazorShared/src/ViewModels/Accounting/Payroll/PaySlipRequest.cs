namespace EldeLin.Blazor.Shared.ViewModels.Accounting.Payroll
{
    /// <summary>
    /// What paying a payslip batch sends: the batch, the fund account it is paid from and the date.
    /// </summary>
    public class PaySlipRequest
    {
        public int PaySlipId { get; set; }
        public short? FundAccountId { get; set; }
        public bool IsBank { get; set; }
        public DateTime Date { get; set; } = DateTime.Today;
    }
}
