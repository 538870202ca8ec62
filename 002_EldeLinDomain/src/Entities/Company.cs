namespace EldeLin.Domain.Entities
{
    /// <summary>
    /// Company that owns the records.
    /// </summary>
    public class Company
    {
    }
}
