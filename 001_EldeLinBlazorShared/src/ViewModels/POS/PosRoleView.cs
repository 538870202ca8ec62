namespace EldeLin.Blazor.Shared.ViewModels.POS
{
    /// <summary>
    /// Role shown in a grid together with the users assigned to it.
    /// </summary>
    public class PosRoleView
    {
        /// <summary>
        /// Role Id
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Role Name in Language preference of User/Web
        /// </summary>
        public string RoleName { get; set; }

        /// <summary>
        /// Temp guid used for serial grid records
        /// </summary>
        public Guid TempKey { get; set; } = Guid.NewGuid();

        /// <summary>
        /// Starts empty, never null.
        /// </summary>
        public virtual List<UserView> RoleUsers { get; set; } = new();

        /// <summary>
        /// Shallow copy: the copy shares the same RoleUsers list, so adding or removing users
        /// through either object affects both.
        /// </summary>
        public PosRoleView Clone()
        {
            return (PosRoleView)MemberwiseClone();
        }
    }
    /// <summary>
    /// User row under a role; NewAddition marks a row added on the client.
    /// </summary>
    public class UserView
    {
        public int UserId { get; set; }
        public int RoleId { get; set; }
        public string UserName { get; set; } = string.Empty;
        public bool NewAddition { get; set; } = false;

        /// <summary>
        /// Shallow copy; every member is a value or a string, so the copy is independent.
        /// </summary>
        public UserView Clone()
        {
            return (UserView)MemberwiseClone();
        }
    }
}
