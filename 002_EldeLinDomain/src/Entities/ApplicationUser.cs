namespace EldeLin.Domain.Entities
{
    /// <summary>
    /// Application user that created or changed a record.
    /// </summary>
    public class ApplicationUser
    {
    }
}
