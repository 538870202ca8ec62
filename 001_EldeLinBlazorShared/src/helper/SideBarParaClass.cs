/*
 * Plain data for one sidebar entry: its link, icon class, name, menu and sidebar ids.
 */
namespace EldeLin.Blazor.Shared.helper
{
    public class SideBarParaClass
    {
        public bool AlwaysDisplayInSideBar { get; set; }
        public string Href { get; set; }
        public string IconCss { get; set; }
        public int ModuleMenuId { get; set; }
        public string Name { get; set; }
        public byte SideBarId { get; set; }
    }
}
