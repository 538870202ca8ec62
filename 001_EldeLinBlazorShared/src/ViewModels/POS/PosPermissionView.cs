/*
 * A permission with its roles. Clone is shallow, so a copy shares the same Roles list.
 */
namespace EldeLin.Blazor.Shared.ViewModels.POS
{
    public class PosPermissionView
    {
        public PosPermissionView Clone() => (PosPermissionView)MemberwiseClone();
        public string ForeignPermName { get; set; }
        public string PermName { get; set; }
        public List<RoleView> Roles { get; set; } = new();
    }
}
