namespace EldeLin.Domain.Entities
{
    /// <summary>
    /// Country of a manufacturer.
    /// </summary>
    public class Country
    {
    }
}
