/*
 * One line of a POS statement: a type name and its whole-number Amount.
 */
namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto
{
    public class PosStatementView
    {
        public int Amount { get; set; }
        public string TypeName { get; set; }
    }
}
