namespace EldeLin.Domain.Entities
{
    /// <summary>
    /// Currency of a document or partner.
    /// </summary>
    public class Currency
    {
    }
}
