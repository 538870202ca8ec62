/*
 * A module with its code, its name and its list of menu entries.
 */
namespace EldeLin.Blazor.Shared.ViewModels
{
    public class ModuleViewModel
    {
        public string ModuleCode { get; set; }
        public List<ModuleMenuViewModel> ModuleMenus { get; set; }
        public string ModuleName { get; set; }
    }
}
