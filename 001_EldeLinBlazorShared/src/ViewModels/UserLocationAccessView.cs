/*
 * One location a user may access, with flags for the default location and for inventory, and the
 * location's price group id.
 */
namespace EldeLin.Blazor.Shared.ViewModels
{
    public class UserLocationAccessView
    {
        public int Id { get; set; }
        public bool IsDefault { get; set; }
        public bool IsInventory { get; set; }
        public string LocationCode { get; set; }
        public short LocationId { get; set; }
        public string LocationName { get; set; }
        public int LocationPriceGroupId { get; set; }
        public int UserId { get; set; }
    }
}
