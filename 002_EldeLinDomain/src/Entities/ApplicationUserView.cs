namespace EldeLin.Domain.Entities
{
    /// <summary>
    /// Read-only view of an application user.
    /// </summary>
    public class ApplicationUserView
    {
    }
}
