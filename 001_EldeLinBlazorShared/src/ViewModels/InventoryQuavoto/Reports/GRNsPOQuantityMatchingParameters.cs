/*
 * Filter values for matching received quantities against ordered ones: optional dates, location,
 * SKU and supplier, and a list of tag ids.
 */
namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports
{
    /// <summary>The filter of the received-against-ordered quantities report.</summary>
    public class GRNsPOQuantityMatchingParameters
    {
        public DateTime? DateFrom { get; set; }
        public DateTime? DateTo { get; set; }
        public short? LocationId { get; set; }
        public string SKU { get; set; }
        public int? SupplierId { get; set; }
        /// <summary>
        /// Starts empty, never null, so an unfiltered request sends an empty list.
        /// </summary>
        public List<int> TagsId { get; set; } = new List<int>();
    }
}
