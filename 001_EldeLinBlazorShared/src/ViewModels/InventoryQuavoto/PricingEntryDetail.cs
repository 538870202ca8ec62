namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto
{
    /// <summary>
    /// A pricing entry line as the details grid edits it: the product with its units, and the
    /// unit chosen for the price.
    /// </summary>
    public class PricingEntryDetail : TransactionDetailParentView
    {
        public int? ProductUnitId { get; set; }
        public ProductPO Products { get; set; }
    }
}
