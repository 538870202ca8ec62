namespace EldeLin.Domain.Entities
{
    /// <summary>
    /// Tax applied to products and document lines.
    /// </summary>
    public class Tax
    {
    }
}
