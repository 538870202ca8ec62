/*
 * A key name in one language, tied to a module menu through ModuleMenuId.
 */
namespace EldeLin.Blazor.Shared.ViewModels
{
    public class ModuleMenuDictionaryViewModel
    {
        public int Id { get; set; }
        public string KeyName { get; set; }
        public string Lang { get; set; }
        public int ModuleMenuId { get; set; }
    }
}
