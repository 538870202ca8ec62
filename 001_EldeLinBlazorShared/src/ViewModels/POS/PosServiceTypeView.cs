/*
 * Holds a service type's id, name and optional foreign name.
 */
namespace EldeLin.Blazor.Shared.ViewModels.POS
{
    public class PosServiceTypeView
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string? ForeignName { get; set; }
    }
}
