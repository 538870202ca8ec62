namespace EldeLin.Blazor.Shared.ViewModels.POS
{
    public class PosPermissionView
    {
        public string ForeignPermName { get; set; }
        public string PermName { get; set; }
        public List<PosRoleView> Roles { get; set; } = new();
    }
}
