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
        /// <summary>
        /// Copies the menu and its sub-menus, so removing entries from the copy leaves this menu as it was.
        /// </summary>
        public UserMenuViewModel Clone()
        {
            var copy = (UserMenuViewModel)MemberwiseClone();
            copy.UserMenus = UserMenus?.Select(v => v.Clone()).ToList();
            return copy;
        }
    }
}
