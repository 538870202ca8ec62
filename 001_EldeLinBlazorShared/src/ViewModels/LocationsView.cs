/*
 * A location with its short id, active flag, name and type id.
 */
namespace EldeLin.Blazor.Shared.ViewModels
{
    public class LocationsView
    {
        public short Id { get; set; }
        public bool IsActive { get; set; }
        public string LocationName { get; set; }
        public int LocationTypeId { get; set; }
    }
}
