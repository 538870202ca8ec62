namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    /// <summary>
    /// What every voucher header has: its Id and its status (draft, posted, reversed...).
    /// </summary>
    public class VoucherHeaderBase
    {
        public int Id { get; set; }
        public byte StatusId { get; set; }
    }
}
