namespace EldeLin.Domain.Entities
{
    /// <summary>
    /// Stock location (store or warehouse).
    /// </summary>
    public class Location
    {
    }
}
