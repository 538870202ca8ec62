/*
 * Holds an optional byte Id and an optional account name.
 */
namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto
{
    public class AccountsShown
    {
        public byte? Id { get; set; }
        public string? AccountName { get; set; }
    }
}
