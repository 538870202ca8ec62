namespace EldeLin.Blazor.Shared.ViewModels.POS
{
    /// <summary>
    /// A role granted a POS permission, by id and name.
    /// </summary>
    public class RoleView
    {
        public int Id { get; set; }
        public string RoleName { get; set; }
        public RoleView Clone() => (RoleView)MemberwiseClone();
    }
}
