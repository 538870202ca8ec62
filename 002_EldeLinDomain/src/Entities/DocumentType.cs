namespace EldeLin.Domain.Entities
{
    /// <summary>
    /// Type of a transaction document.
    /// </summary>
    public class DocumentType
    {
    }
}
