/*
 * A module reduced to its code and name.
 */
namespace EldeLin.Blazor.Shared.ViewModels
{
    public class ModuleView
    {
        public string ModuleCode { get; set; }
        public string ModuleName { get; set; }
    }
}
