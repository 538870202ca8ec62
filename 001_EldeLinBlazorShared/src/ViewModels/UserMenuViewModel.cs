namespace EldeLin.Blazor.Shared.ViewModels
{
    public class UserMenuViewModel
    {
        public string IconCss { get; set; }
        public int Id { get; set; }
        public string MenuName { get; set; }
        public string MenuPath { get; set; }
        public string ModuleCode { get; set; }
        public List<UserMenuViewModel> UserMenus { get; set; }
    }
}
