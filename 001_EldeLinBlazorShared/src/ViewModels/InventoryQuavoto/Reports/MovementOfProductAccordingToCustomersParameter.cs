/*
 * Filter for the movement-by-customer report: a date range, a location that may be left null, and
 * a list of product ids.
 */
namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports
{
    public class MovementOfProductAccordingToCustomersParameter
    {
        public DateTime DateFrom { get; set; }
        public DateTime DateTo { get; set; }
        public short? LocationId { get; set; }
        public List<int> ProductsId { get; set; }
    }
}
