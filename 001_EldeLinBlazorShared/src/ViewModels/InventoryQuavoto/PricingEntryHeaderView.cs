namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto
{
    /// <summary>
    /// A pricing entry as its details page edits it: the domain header with its serial number, its
    /// price group as the page lists them, and its lines as the grid edits them.
    /// </summary>
    public class PricingEntryHeaderView : EldeLin.Domain.InventoryQuavoto.PricingEntryHeader
    {
        public int SerialNumber { get; set; }
        public new PriceGroups PriceGroup { get; set; }
        public List<PricingEntryDetail> DocumentDetails { get; set; } = new();
    }
}
