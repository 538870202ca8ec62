/*
 * A transfer's status, given as an id and a display name.
 */
namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    public class BankTransferView
    {
        public byte StatusId { get; set; }
        public string StatusName { get; set; }
    }
}
