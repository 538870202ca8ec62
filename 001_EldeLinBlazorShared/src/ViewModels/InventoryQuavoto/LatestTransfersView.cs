/*
 * Holds one transfer summary row with reference, location, date and a raw byte status; strings
 * start empty.
 */
namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto
{
    public class LatestTransfersView
    {
        public string ReferenceNumber { get; set; } = string.Empty;
        public string LocationName { get; set; } = string.Empty;
        public DateTime Date { get; set; }
        public byte StatusId { get; set; }
    }
}
