/*
 * Pairs an optional byte id with an optional account name.
 */
namespace EldeLin.Domain.InventoryQuavoto;
public class AccountsShown
{
    public byte? Id { get; set; }

    public string? AccountName { get; set; }
}
