/*
 * Pairs a condition's text with whether it held.
 */
namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products
{
    public class ConditionResult
    {
        public string Condition { get; set; }
        public bool Result { get; set; }
    }
}
