namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto
{
    /// <summary>
    /// A way of filling a detail line's price (last landing cost, average cost, from the
    /// referenced document...), as the transaction header offers them.
    /// </summary>
    public class PriceRetrieveMethod
    {
        public byte Id { get; set; }
        public string Name { get; set; }
    }
}
