namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    /// <summary>
    /// A voucher status as the status picker lists it.
    /// </summary>
    public class StatusType
    {
        public byte Id { get; set; }
        public string Name { get; set; }
    }
}
